/*
 * Runs an automatic weapon with a rotating drum. Holding the fire key spends one round from the
 * static clip per timeBetweenBullets, and when a projectile prefab is set, fires it and turns the
 * drum. Update shows the clip and reserve, fires, handles the reload key, blocks firing on an
 * empty clip, and starts an automatic reload when the static ammo6 reserve has rounds. Reload
 * waits one second before moving rounds into the clip, and isreloading stops a second one from
 * starting meanwhile.
 */
using UnityEngine;
using System.Collections;


public class PlayerShooting6 : MonoBehaviour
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

    public TMPro.TextMeshProUGUI AmmoText6;
    public GameObject Gun6;
    public static int ammo6;
    public bool canFire;
    public GameObject mc;
    public static int clipsize = 15;
    public AudioClip reload;
    public static int clip;
    private bool isreloading = false;
	public Rigidbody bulletriflefire;
	
	public Transform drum;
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
        if (AmmoText6 != null)
        {
            AmmoText6.gameObject.SetActive(true);
        }
        if (Gun6 != null)
        {
            Gun6.gameObject.SetActive(true);
        }
        
        
    }
    
    void Start()
    {
        canFire = true;
    }

    void OnDisable()
    {
        if (Gun6 != null)
        {
            Gun6.gameObject.SetActive(false);
        }
        
    }

    void Update ()
    {

        AmmoText6.text = clip + "/" + ammo6;
        //shooting
        if (canFire)
        {
            // GetKey repeats while the key is held, so the fire rate comes only from the nextFire
            // cooldown.
            if (Input.GetKey(InputManager.Fire) && Time.time > nextFire && clip > 0)
            {
                    clip = clip - 1;
                    StartCoroutine(shakeoff());
                    nextFire = Time.time + timeBetweenBullets;
                    Shoot();
				// The round, sound, shake and animation are spent even when no projectile prefab
				// is set; only the projectile and the drum turn are skipped.
				if (bulletriflefire != null)
        			{
						//Fire Projectile
                		Vector3 spawnPosition = transform.position + transform.forward; // this will retrieve the forward position of the player so the bullets shoot straight forward
                		Rigidbody bullet = Instantiate(this.bulletriflefire, spawnPosition, transform.rotation) as Rigidbody;
                		bullet.velocity = transform.TransformDirection(new Vector3(0, 0, speed)); // this will push forward the bullet


						//After pull the trigger Fire the bullet and rotate the drum
                		Destroy(bullet.gameObject, 1f); //despawn the bullet after 1 second
						// Turns the drum 40 degrees about its own Z axis per shot, so nine shots
						// make a full turn. drum is used without a null check, so it has to be
						// assigned.
						drum.Rotate(0,0,40);
					}
            }
        }

        // Checked outside canFire, so the key works while firing is blocked. With clipsize 15 it
        // needs clip at 14 or less and a reserve round.
        if (Input.GetKeyDown(InputManager.Reload) && clip <= clipsize-1 && ammo6 >=1 && isreloading == false)
        {
            StartCoroutine(Reload());
        }

        if (clip <= 0) { canFire = false; }

        
        // The isreloading check stops a new Reload from starting on each frame of the one-second
        // wait.
        if(clip <= 0 && ammo6 > 0 && isreloading == false)
        {
            StartCoroutine(Reload());
        }
    }

    IEnumerator shakeoff()
    {
        float randNrX = Random.Range(0f, -0f);
        // Vertical-only jolt between -0.2 and 0.2; the X and Z ranges are both zero.
        float randNrY = Random.Range(0.2f, -0.2f);
        float randNrZ = Random.Range(0f, -0f);

        if (mc != null)
        {
            mc.transform.position += new Vector3(randNrX, randNrY, randNrZ);
        }

        yield return new WaitForSeconds(0.025f);

        if (mc != null)
        {
            // Snaps back to a fixed local position rather than undoing the offset, so overlapping
            // shakes still settle at the same point.
            mc.transform.localPosition = new Vector3(0f, 0.9f, 0f);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Touching an object named ammo6 with an empty clip starts a reload, which draws on the
        // ammo6 reserve.
        if (other.gameObject.name == "ammo6" && clip <= 0)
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
		// With clip 5 and ammo6 4, min(10, 4) = 4, leaving 9 and 0. With the reserve at 0, the
		// clip is left unchanged.
		int ammoToAdd = Mathf.Min(clipsize-clip,ammo6);
		clip = clip + ammoToAdd;
		ammo6 = ammo6 - ammoToAdd;
		isreloading = false;
        canFire = true;
    }
}
