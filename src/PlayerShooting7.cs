/*
 * Fires rigidbody projectiles straight ahead while the fire key is held, at most one every
 * timeBetweenBullets seconds, each shot spending one round of clip. clip and ammo7 are static, so
 * every instance shares one magazine and one reserve, and Update shows them as "clip/ammo7" each
 * frame. The Reload coroutine blocks firing for one second, then moves up to clipsize-clip rounds
 * from the reserve into the clip; it starts on the reload key or by itself once the clip is empty
 * and reserve remains.
 */
using UnityEngine;
using System.Collections;


public class PlayerShooting7 : MonoBehaviour
{
    public float timeBetweenBullets;
    public float speed = 100f;
    private float nextFire;
    private Animator anim;
    private AudioSource gunAudio;

    public TMPro.TextMeshProUGUI AmmoText7;
    public static int ammo7;
    public bool canFire;
    public static int clipsize = 10;
    public AudioClip reload;
    public static int clip;
    private bool isreloading = false;
    public Rigidbody projectile;

    void Awake()
    {
        canFire = true;
        isreloading = false;
        anim = GetComponent<Animator> ();
        gunAudio = GetComponent<AudioSource>();
    }

    /// <summary>
    /// Resets both flags on re-enable, because deactivating the object mid-reload stops the
    /// coroutine before it clears them.
    /// </summary>
    void OnEnable()
    {
        canFire = true;
        isreloading = false;
    }

    void Update ()
    {
        AmmoText7.text = clip + "/" + ammo7;

        //shooting
        if (canFire)
        {
            if (Input.GetKey(InputManager.Fire) && Time.time > nextFire && clip > 0)
            {
                clip = clip - 1;
                nextFire = Time.time + timeBetweenBullets;
                gunAudio.Play();
                anim.SetTrigger("Fire");

                //Fire the lightning ball
                Vector3 spawnPosition = transform.position + transform.forward; // this will retrieve the forward position of the player so the bullets shoot straight forward
                Rigidbody bullet = Instantiate(this.projectile, spawnPosition, transform.rotation) as Rigidbody;
                bullet.velocity = transform.TransformDirection(new Vector3(0, 0, speed)); // this will push forward the bullet
                Destroy(bullet.gameObject, 1f); //despawn the bullet after 1 second
            }
        }

        if (Input.GetKeyDown(InputManager.Reload) && clip <= clipsize-1 && ammo7 >=1 && isreloading == false)
        {
            StartCoroutine(Reload());
        }

        // Firing stays off until a reload finishes or the component is enabled again.
        if (clip <= 0) { canFire = false; }

        if(clip <= 0 && ammo7 > 0 && isreloading == false)
        {
            StartCoroutine(Reload());
        }
    }

    IEnumerator Reload()
    {
        isreloading = true;
        canFire = false;
        anim.SetTrigger("Reload");
        gunAudio.PlayOneShot(reload, 1f);

        yield return new WaitForSeconds(1f);
        // With clipsize 10, clip 3 and ammo7 4: Min(7, 4) is 4, leaving clip 7 and ammo7 0.
        int ammoToAdd = Mathf.Min(clipsize-clip,ammo7);
        clip = clip + ammoToAdd;
        ammo7 = ammo7 - ammoToAdd;
        isreloading = false;
        canFire = true;
    }
}
