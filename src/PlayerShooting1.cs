/*
 * Fires one projectile per press of the fire key, limited by timeBetweenBullets, with no ammo
 * count. Update checks the key and the cooldown, then Shoot plays the sound and alternates between
 * two animation triggers, shakeoff briefly jolts the mc object, and a rigidbody projectile is
 * spawned one unit ahead and pushed forward. OnEnable and OnDisable show and hide Gun1 along with
 * this component.
 */
using UnityEngine;
using System.Collections;


public class PlayerShooting1 : MonoBehaviour
{
    public GameObject weaponoff;
    public float timeBetweenBullets;
    public float range = 5f;
    public float speed = 100f;
    private float nextFire;
    private Animator anim;
    private AudioSource gunAudio;
    private Light gunLight;
    public TMPro.TextMeshProUGUI AmmoText1;
    public GameObject Gun1;
    public static int ammo2;
    public GameObject mc;
    public bool shot;
    public Rigidbody projectile;

    void Awake()
    {

        if (weaponoff != null) { weaponoff.SetActive(true); }
        anim = GetComponent<Animator> ();
        gunAudio = GetComponent<AudioSource>();
        gunLight = GetComponent<Light>();
    }

    void OnEnable()
    {
        if (Gun1 != null)
        {
            Gun1.gameObject.SetActive(true);
        }


    }
    
    void OnDisable()
    {
        if (Gun1 != null)
        {
            Gun1.gameObject.SetActive(false);
        }

    }

    void Update ()
    {
        // Cooldown: a shot at t = 2.0 with timeBetweenBullets 0.5 sets nextFire to 2.5, so presses
        // before then are ignored. GetKeyDown gives one shot per press, not automatic fire.
        if (Input.GetKeyDown(InputManager.Fire) && Time.time > nextFire)
        {
            nextFire = Time.time + timeBetweenBullets;
            Shoot();
            StartCoroutine(shakeoff());

                Vector3 spawnPosition = transform.position + transform.forward ; // this will retrieve the forward position of the player so the bullets shoot straight forward
                Rigidbody bullet = Instantiate(this.projectile, spawnPosition, transform.rotation) as Rigidbody;
                // TransformDirection turns local +Z into world space, so the velocity equals
                // transform.forward * speed (100 by default).
                bullet.velocity = transform.TransformDirection(new Vector3(0, 0, speed)); // this will push forward the bullet

                Destroy(bullet.gameObject, 0.03f); //despawn the bullet after a short moment
        }
    }

    IEnumerator shakeoff()
    {
        // Each axis gets a value between -0.05 and 0.05; the order of the two bounds does not
        // change that range.
        float randNrX = Random.Range(0.05f, -0.05f);
        float randNrY = Random.Range(0.05f, -0.05f);
        float randNrZ = Random.Range(0.05f, -0.05f);

        if (mc != null)
        {
            mc.transform.position += new Vector3(randNrX, randNrY, randNrZ);
        }

        yield return new WaitForSeconds(0.025f);

        if (mc != null)
        {
            // Snaps to a fixed local position instead of subtracting the offset, so shakes that
            // overlap still end at the same rest point.
            mc.transform.localPosition = new Vector3(0f, 0.9f, 0f);
        }
    }

    public void DisableEffects()
    {
        gunLight.enabled = false;
    }

    void Shoot()
    {

        gunAudio.Play();
        // Because shot flips after every call, successive shots use Fire1, Fire2, Fire1 and so on.
        if (!shot)
        {
            anim.SetTrigger("Fire1");

        }
        else
        {
            anim.SetTrigger("Fire2");
        }
        shot=!shot;

    }
}
