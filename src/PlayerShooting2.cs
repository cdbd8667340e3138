/*
 * Runs a magazine-fed weapon: each press of the fire key spends one round from the static clip and
 * launches a projectile. The Reload coroutine moves rounds from the static ammo2 reserve into the
 * clip. Update handles firing, a manual reload key, and an automatic reload once the clip is
 * empty. The isreloading flag keeps a second Reload from starting, and canFire blocks shots while
 * a reload waits. Because clip and ammo2 are static, every instance shares them and they keep
 * their values while the component is disabled.
 */
using UnityEngine;
using System.Collections;


public class PlayerShooting2 : MonoBehaviour
{
    public float timeBetweenBullets;
    public GameObject Gunlight;
    public float range = 100f;
    public float speed = 100f;
    private float nextFire;
    private Animator anim;
    private ParticleSystem ps1;
    public ParticleSystem ps2left;
    public ParticleSystem ps2right;
    private AudioSource gunAudio;
    public TMPro.TextMeshProUGUI AmmoText2;
    public GameObject Gun2;
    public static int ammo2;
    public bool canFire;
    public GameObject mc;
    public static int clipsize = 12;
    public AudioClip reload;
    public static int clip;
    private bool isreloading = false;
	public bool shot;
    public Rigidbody projectile;
    void Awake()
    {
		canFire = true;
        anim = GetComponent<Animator> ();
        ps1 = GetComponentInChildren<ParticleSystem>();
        gunAudio = GetComponent<AudioSource>();
        isreloading = false;
    }

    void OnEnable()
    {
        
        // Clearing both flags on enable lets the weapon start ready to fire and to reload, even if
        // a Reload was cut off before it could reset them.
        canFire = true;
        isreloading = false;
        if (AmmoText2 != null)
        {
            AmmoText2.gameObject.SetActive(true);
        }
        if (Gun2 != null)
        {
            Gun2.gameObject.SetActive(true);
        }
        
        
    }
    
    void Start()
    {
        canFire = true;
        shot = false;
    }

    void OnDisable()
    {
        if (Gun2 != null)
        {
            Gun2.gameObject.SetActive(false);
        }
        
    }

    void Update ()
    {
        //shooting
        if (canFire)
        {
            if (Input.GetKeyDown(InputManager.Fire) && Time.time > nextFire && clip > 0)
            {
                clip = clip - 1;
                StartCoroutine(shakeoff());
                nextFire = Time.time + timeBetweenBullets;
                Shoot();
                Vector3 spawnPosition = transform.position + transform.forward ; // this will retrieve the forward position of the player so the bullets shoot straight forward
                Rigidbody bullet = Instantiate(this.projectile, spawnPosition, transform.rotation) as Rigidbody;
                bullet.velocity = transform.TransformDirection(new Vector3(0, 0, speed)); // this will push forward the bullet



                Destroy(bullet.gameObject, 1f); //despawn the bullet after 1 second
            }
        }

        // A manual reload runs only when the clip is not full (clip 11 or less with the default
        // size) and the reserve has a round. The check sits outside the canFire block, so it works
        // even while firing is blocked.
        if (Input.GetKeyDown(InputManager.Reload) && clip <= clipsize - 1 && ammo2 >= 1 && isreloading == false)
        {
            StartCoroutine(Reload());
        }

        // An empty clip blocks firing until Reload finishes and sets canFire back.
        if (clip <= 0) { canFire = false; }

        
        // Automatic reload on empty. Without the isreloading check, a new Reload would start on
        // every frame of the one-second wait.
        if(clip <= 0 && ammo2 > 0 && isreloading == false)
        {
            StartCoroutine(Reload());
        }
    }

    IEnumerator shakeoff()
    {
        // Only Y gets an offset, between -0.15 and 0.15; the X and Z ranges are both zero.
        float randNrX = Random.Range(0f, -0f);
        float randNrY = Random.Range(0.15f, -0.15f);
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
        // Touching an object named ammo2 with an empty clip starts a reload. It adds nothing by
        // itself, so the rounds still come from the ammo2 reserve.
        if (other.gameObject.name == "ammo2" && clip <= 0)
        {
            
            StartCoroutine(Reload());
        }
    }

    void Shoot()
    {
        gunAudio.Play();
        // The flash spawns 0.6 ahead of and 0.05 below this transform, with world-aligned
        // rotation, and is removed after 0.1 seconds.
        GameObject Flash = (GameObject)Instantiate(Gunlight, transform.position + transform.forward * 0.6f + transform.up * -.05f, Quaternion.identity);
        Destroy(Flash, 0.1f);
        if (ps1 != null)
        {
            // Stop then Play restarts the burst from the beginning, even if the previous shot's
            // burst is still running.
            ps1.Stop();
            ps1.Play();
        }
        if (shot == false)
        {
            anim.SetTrigger("Fire1");
            // The Fire1 shot plays the right-hand particles and the Fire2 shot plays the left-hand
            // ones, so the two sides alternate with shot.
            if (ps2right != null)
            {
                ps2right.Stop();
                ps2right.Play();

            }
        }
        else
        {
            anim.SetTrigger("Fire2");
            if (ps2left != null)
            {
                ps2left.Stop();
                ps2left.Play();
            }
        }
        shot = !shot;

    }

    IEnumerator Reload()
    {
        isreloading = true;
        canFire = false;
        anim.SetTrigger("Reload");
        gunAudio.PlayOneShot(reload, 1f);

        yield return new WaitForSeconds(1f);
        // Reload takes only what the clip lacks, capped by the reserve. With clip 3 and ammo2 20
        // it adds 9, leaving 12 and 11; with clip 0 and ammo2 5 it adds 5, leaving 5 and 0. With
        // an empty reserve it adds nothing, and the next Update turns canFire off again.
        int ammoToAdd = Mathf.Min(clipsize-clip,ammo2);
        clip = clip + ammoToAdd;
        ammo2 = ammo2 - ammoToAdd;
        isreloading = false;
        canFire = true;
    }
}
