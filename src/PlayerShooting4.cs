/*
 * Throws dynamite: each throw spends one round from the static ammo4 count and launches the
 * projectile 0.5 units ahead at speed, with no clip or reload step. Throws come either from the
 * fire key in Update or from a call to ThrowDynamite. Both paths check and set the same nextFire
 * and ammo4, so the cooldown and the count hold across them. Shoot only plays the sound and the
 * Dynamite animation trigger.
 */
using UnityEngine;


public class PlayerShooting4 : MonoBehaviour
{
    public float timeBetweenBullets;
    public float range = 100f;
    public float speed = 10f;
    private float nextFire;
    private Animator anim;
    private AudioSource gunAudio;
    private Light gunLight;
    public TMPro.TextMeshProUGUI AmmoText4;
    public GameObject Gun4;
    public static int ammo4;
    public bool canFire;
    public static int clipsize = 80;
    public AudioClip reload;
    public static int clip;
    public Rigidbody projectile;
    void Awake()
    {
		canFire = true;
        anim = GetComponent<Animator> ();
        gunAudio = GetComponent<AudioSource>();
        gunLight = GetComponent<Light>();
    }

    void OnEnable()
    {
		canFire = true;
        if (AmmoText4 != null)
        {
            AmmoText4.gameObject.SetActive(true);
        }
        if (Gun4 != null)
        {
            Gun4.gameObject.SetActive(true);
        }
        
        
    }
    
    void Start()
    {
        canFire = true;
    }

    void OnDisable()
    {
        if (Gun4 != null)
        {
            Gun4.gameObject.SetActive(false);
        }
        
    }

    /// <summary>
    /// Same steps as the key path in Update but without a key check. It does nothing when canFire
    /// is false, the cooldown is still running or ammo4 is 0.
    /// </summary>
    public void ThrowDynamite()
    {
        //shooting
        if (canFire && Time.time > nextFire && ammo4 > 0)
        {
            ammo4 = ammo4 - 1;
            nextFire = Time.time + timeBetweenBullets;
            Shoot();
            //Shoot the dynamite
            Vector3 spawnPosition = transform.position + transform.forward * 0.5f; // this will retrieve the forward position of the player so the bullets shoot straight forward
            Rigidbody bullet = Instantiate(this.projectile, spawnPosition, transform.rotation) as Rigidbody;
            // Unlike the other weapons, the thrown projectile is not given a timed Destroy here.
            bullet.velocity = transform.TransformDirection(new Vector3(0, 0, speed)); // this will push forward the bullet
        }
    }
    void Update ()
    {
        // Shows only the remaining count; AmmoText4 is used without a null check, so it has to be
        // assigned.
        AmmoText4.text = ammo4.ToString();
         //shooting
        if (canFire && Input.GetKeyDown(InputManager.Fire) && Time.time > nextFire && ammo4 > 0)
        {
            // A single press throws once, and the count drops before the throw: with ammo4 at 1
            // this throw leaves 0, blocking both paths.
            ammo4 = ammo4 - 1;
            nextFire = Time.time + timeBetweenBullets;
            Shoot();
            //Shoot the dynamite
            Vector3 spawnPosition = transform.position + transform.forward * 0.5f; // this will retrieve the forward position of the player so the bullets shoot straight forward
            Rigidbody bullet = Instantiate(this.projectile, spawnPosition, transform.rotation) as Rigidbody;
            bullet.velocity = transform.TransformDirection(new Vector3(0, 0, speed)); // this will push forward the bullet
        }
    }

    public void DisableEffects()
    {
        // gunLight is the Light on this same object, fetched in Awake; nothing in this class turns
        // it back on.
        gunLight.enabled = false;
    }

    void Shoot()
    {
        gunAudio.Play();
        anim.SetTrigger("Dynamite");
    }

}
