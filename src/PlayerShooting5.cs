/*
 * Runs an automatic weapon: holding the fire key shoots once per timeBetweenBullets while the
 * static clip has rounds. Each shot launches a projectile and ejects a spent casing. Update shows
 * the clip and reserve, fires, takes the reload key, blocks firing on an empty clip, and starts an
 * automatic reload when the static ammo5 reserve has rounds. Reload waits one second before moving
 * rounds into the clip, and isreloading keeps a second one from starting meanwhile.
 */
using UnityEngine;
using System.Collections;


public class PlayerShooting5 : MonoBehaviour
{
    public float timeBetweenBullets;
    public GameObject Gunlight;
    public float range = 100f;
    public float speed = 100f;
    private float nextFire;
    private Animator anim;
    private ParticleSystem ps1;
    public ParticleSystem ps2;
    private AudioSource gunAudio;

    public TMPro.TextMeshProUGUI AmmoText5;
    public GameObject Gun5;
    public static int ammo5;
    public bool canFire;
    public GameObject mc;
    public static int clipsize = 30;
    public AudioClip reload;
    public static int clip;
    public Rigidbody projectile1;
    public GameObject bullet;
    private Rigidbody bulletRB;
    public GameObject cartridge;
    private bool isreloading = false;

    void Awake()
    {
		canFire = true;
		isreloading = false;
        anim = GetComponent<Animator> ();
        ps1 = GetComponentInChildren<ParticleSystem>();
        gunAudio = GetComponent<AudioSource>();
    }

    void OnEnable()
    {
		canFire = true;
		isreloading = false;
        if (AmmoText5 != null)
        {
            AmmoText5.gameObject.SetActive(true);
        }
        if (Gun5 != null)
        {
            Gun5.gameObject.SetActive(true);
        }
        
    }
    
    void Start()
    {
        canFire = true;
    }

    void OnDisable()
    {
        if (Gun5 != null)
        {
            Gun5.gameObject.SetActive(false);
        }
        
    }

    void Update ()
    {
        AmmoText5.text = clip + "/" + ammo5;

        //shooting
        if (canFire)
        {


					// GetKey is true on every frame the key is held, so only the cooldown limits
					// the rate. With timeBetweenBullets 0.1, holding for one second fires about
					// ten rounds, or fewer if the clip runs out.
					if (Input.GetKey (InputManager.Fire) && Time.time > nextFire && clip > 0) {
							clip = clip - 1;
							StartCoroutine (shakeoff ());
							nextFire = Time.time + timeBetweenBullets;
							Shoot ();

						    //Fire the bullet
						Rigidbody bullet = Instantiate (projectile1, transform.position, transform.rotation) as Rigidbody;
						bullet.velocity = transform.TransformDirection (new Vector3 (0, 0, speed)); // this will push forward the bullet
						Destroy (bullet.gameObject, 0.5f); //despawn the bullet after half a second

						//Throw the empty shell
						GameObject EmptyBullet = (GameObject)Instantiate (this.bullet, cartridge.transform.position, cartridge.transform.rotation);
						bulletRB = EmptyBullet.GetComponent<Rigidbody> ();
						if (bulletRB != null) {
								// An impulse of 3 up, 2 to the left and 3 forward, relative to
								// this transform; the casing is removed after one second.
								bulletRB.AddForce (transform.up * 3 + transform.right * -2 + transform.forward * 3, ForceMode.Impulse);
						}
						Destroy (EmptyBullet, 1);
					}

        }

		// Checked outside canFire, so the reload key works while firing is blocked. With the
		// default size it needs clip below 30 and a reserve round.
		if (Input.GetKeyDown(InputManager.Reload) && clip <= clipsize-1 && ammo5 >=1 && isreloading == false)
        {
            StartCoroutine(Reload());
        }

        if(clip <= 0 ) { canFire = false; }

        if(clip <= 0 && ammo5 > 0 && isreloading == false)
        {
            StartCoroutine(Reload());
        }
    }

    IEnumerator shakeoff()
    {
        float randNrX = Random.Range(0f, -0f);
        float randNrY = Random.Range(0.1f, -0.1f);
        float randNrZ = Random.Range(0f, -0f);

        if (mc != null)
        {
            mc.transform.position += new Vector3(randNrX, randNrY, randNrZ);
        }

        yield return new WaitForSeconds(0.025f);

        if (mc != null)
        {
            mc.transform.localPosition = new Vector3(0f, 0.9f, 0f);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Matches objects named ammo3, and only with an empty clip; the rounds still come from
        // ammo5.
        if (other.gameObject.name == "ammo3" && clip <= 0)
        {
            StartCoroutine(Reload());
        }
    }

    void Shoot()
    {

        gunAudio.Play();
        GameObject Flash = (GameObject)Instantiate(Gunlight, transform.position + transform.forward * 0.7f + transform.up * - 0.04f, Quaternion.identity);
        Destroy(Flash, 0.1f);
        if (ps1 != null)
        {
            ps1.Stop();
            ps1.Play();
        }
        if (ps2 != null)
        {
            ps2.Stop();
            ps2.Play();
        }
        anim.SetTrigger("Fire");
    }

    IEnumerator Reload()
    {
        isreloading = true;
        canFire = false;
        anim.SetTrigger("Reload");
        gunAudio.PlayOneShot(reload, 1f);

        yield return new WaitForSeconds(1f);
		// With clip 12 and ammo5 100, min(18, 100) = 18, leaving 30 and 82. With ammo5 at 4, only
		// 4 are added.
		int ammoToAdd = Mathf.Min(clipsize-clip,ammo5);
		clip = clip + ammoToAdd;
		ammo5 = ammo5 - ammoToAdd;
		isreloading = false;
        canFire = true;
    }
}
