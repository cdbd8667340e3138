/*
 * Runs a two-round magazine weapon that fires three parallel pellets per press of the fire key.
 * Update first writes the clip and reserve text. While canFire is set, it fires and accepts the
 * reload key. After that it blocks firing on an empty clip and starts an automatic reload if the
 * static ammo3 reserve has rounds. The Reload coroutine waits one second, then moves rounds from
 * ammo3 into the static clip, and isreloading stops a second Reload from starting meanwhile. Shoot
 * handles the sound, muzzle flash, particles and recoil animation.
 */
using UnityEngine;
using System.Collections;


public class PlayerShooting3 : MonoBehaviour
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

    public TMPro.TextMeshProUGUI AmmoText3;
    public GameObject Gun3;
    public static int ammo3;
    public bool canFire;
    public GameObject mc;
    public static int clipsize = 2;
    public AudioClip reload;
    public static int clip;
    public Rigidbody projectile1;
    public Rigidbody projectile2;
    public Rigidbody projectile3;
    public GameObject bullet;
    private Rigidbody bulletRB;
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
        if (AmmoText3 != null)
        {
            AmmoText3.gameObject.SetActive(true);
        }
        if (Gun3 != null)
        {
            Gun3.gameObject.SetActive(true);
        }
        
    }
    
    void Start()
    {
        canFire = true;
    }

    void OnDisable()
    {
        if (Gun3 != null)
        {
            Gun3.gameObject.SetActive(false);
        }
    
    }

    void Update ()
    {
        // Shows the clip then the reserve, for example 1/6. It runs every frame, and AmmoText3 is
        // used without a null check, so it has to be assigned.
        AmmoText3.text = clip + "/" + ammo3;
        
        //shooting
        if (canFire)
        {


					// One set of pellets per press. With timeBetweenBullets 0.8, a shot at t = 4
					// blocks further shots until after t = 4.8.
					if (Input.GetKeyDown (InputManager.Fire) && Time.time > nextFire && clip > 0) {
							clip = clip - 1;
							StartCoroutine (shakeoff ());
							nextFire = Time.time + timeBetweenBullets;
							Shoot ();

						    //Spawn Pellet 1
						Vector3 spawnPosition = transform.position + transform.forward * 0f; // this will retrieve the forward position of the player so the bullets shoot straight forward
						// Centre pellet. Because of forward * 0, all three pellets spawn level
						// with this transform rather than ahead of it.
						Rigidbody bullet1 = Instantiate (this.projectile1, spawnPosition, transform.rotation) as Rigidbody;
						bullet1.velocity = transform.TransformDirection (new Vector3 (0, 0, speed)); // this will push forward the bullet
						Destroy (bullet1.gameObject, 0.5f); //despawn the bullet after half a second

						    //Spawn Pellet 2
						Vector3 spawnPosition2 = transform.position + transform.right * 0.25f + transform.forward * 0f; // this will retrieve the forward position of the player so the bullets shoot straight forward
						Rigidbody bullet2 = Instantiate (this.projectile2, spawnPosition2, transform.rotation) as Rigidbody;
						bullet2.velocity = transform.TransformDirection (new Vector3 (0, 0, speed)); // this will push forward the bullet
						Destroy (bullet2.gameObject, 0.5f); //despawn the bullet after half a second
						
						    //Spawn Pellet 3
						Vector3 spawnPosition3 = transform.position + transform.right * -0.25f + transform.forward * 0f; // this will retrieve the forward position of the player so the bullets shoot straight forward
						Rigidbody bullet3 = Instantiate (this.projectile3, spawnPosition3, transform.rotation) as Rigidbody;
						bullet3.velocity = transform.TransformDirection (new Vector3 (0, 0, speed)); // this will push forward the bullet
						Destroy (bullet3.gameObject, 0.5f); //despawn the bullet after half a second
					}

            // This check is inside the canFire block, so a manual reload is accepted only while
            // firing is allowed. With clipsize 2 it needs clip at 0 or 1 and at least one reserve
            // round.
            if (Input.GetKeyDown(InputManager.Reload) && clip <= clipsize-1 && ammo3 >=1 && isreloading == false)
            {
                StartCoroutine(Reload());
            }

        }

        if(clip <= 0 ) { canFire = false; }

        // The automatic reload needs reserve rounds and no Reload already running; without
        // isreloading, a new one would start every frame of the one-second wait.
        if(clip <= 0 && ammo3 > 0 && isreloading == false)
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
            mc.transform.localPosition = new Vector3(0f, 0.9f, 0f);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Touching an object named ammo3 with an empty clip starts a reload, which still takes its
        // rounds from ammo3.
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
        // Every shot uses the same Fire trigger, with no alternation.
        anim.SetTrigger("Fire");

    }

    IEnumerator Reload()
    {
        isreloading = true;
		canFire = false;
        anim.SetTrigger("Reload");
        gunAudio.PlayOneShot(reload, 1f);

        yield return new WaitForSeconds(1f);
		// With clip 0 and ammo3 7, min(2, 7) = 2, leaving clip 2 and ammo3 5. With clip 1 and
		// ammo3 0, nothing is added.
		int ammoToAdd = Mathf.Min(clipsize-clip,ammo3);
		clip = clip + ammoToAdd;
		ammo3 = ammo3 - ammoToAdd;
		isreloading = false;
        canFire = true;
    }
}
