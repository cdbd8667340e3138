/*
 * Tracks an enemy's health and drives its attacks and hit reactions. Hits arrive in two ways.
 * Projectile hits come through OnCollisionEnter, and tagged triggers come through OnTriggerEnter.
 * Both become TakeDamage calls with hit markers and physics knockback, and Death runs once health
 * drops below 1. Update runs attack patterns chosen by Inspector flags (flamethrower, bird egg,
 * bird rocket, vomit, big lava cycle), with isAttacking as a shared cooldown that short coroutines
 * clear later. Knockback makes the Rigidbody non-kinematic for 0.25 s, and then a coroutine makes
 * it kinematic again.
 */
using System.Collections;
using UnityEngine;

public class EnemyHealth : MonoBehaviour
{
    public float sinkSpeed = 2.5f;
    public int scoreValue = 100;
    /// <summary>
    /// Set in the Inspector and lowered by TakeDamage. Every attack branch in Update, and the chase
    /// in EnemyMovement, requires it to stay at 1 or above.
    /// </summary>
    public int currentHealth;
    /// <summary>
    /// Its forward axis sets the knockback direction, and its rotation orients rockets, eggs and
    /// shockwaves, so it must be assigned for those paths.
    /// </summary>
    public Transform enemy;
    public AudioClip deadClip;
    public GameObject bullethole;
    public GameObject bloodsplash;
    public GameObject pent;
    public GameObject hp1;
    public GameObject hp2;
    public Collider Cap;
    public Collider Box;
    public Rigidbody rb;
    public AudioClip kickhit;
    public AudioClip Attacksound;



    public GameObject Flamethrowergun;
    public Rigidbody Flamedamage;
    public GameObject FlamethrowerPSGO;
    public float ProjectileSpeed = 50;


    public Rigidbody Egg;
    public GameObject eggpoint;

    public GameObject vomit;
    public GameObject vomitpoint;

    public Rigidbody rocket;
    public GameObject rocketpoint;

    public GameObject shockwave;
    public GameObject shockwavebig;

    public GameObject shockpoint;

    Transform player;                                // Reference to the player's position.
    Animator anim;                             // Reference to the animator.
    public AudioSource enemyAudio;                    // Reference to the audio source.
    public AudioSource walkAudio;
    public AudioSource attackAudio;
    public AudioSource idleAudio;

    NavMeshAgent nav;
    SphereCollider SphereCollider;
    /// <summary>
    /// Set by Death. Afterwards TakeDamage returns at once, so later hits neither lower health nor
    /// spawn effects.
    /// </summary>
    public bool isDead;
    bool Attackplay;
    /// <summary>
    /// Blocks a new flame effect for 4 s after one starts; flame() clears it.
    /// </summary>
    bool flameon;
    /// <summary>
    /// Shared cooldown for every Update attack branch except the lava cycle. It is set when an
    /// attack starts and cleared by Wait (1 s) or Wait3sec (3 s).
    /// </summary>
    bool isAttacking;
    /// <summary>
    /// True while an "Attack"-tagged trigger overlaps this enemy; it gates the flamethrower and
    /// vomit attacks.
    /// </summary>
    bool triggerstay;


    public bool isbird;
    public bool isbird3;
    /// <summary>
    /// Switches the trigger-driven attack from flamethrower to vomit with a 3 s cooldown, and also
    /// blocks the bird attacks.
    /// </summary>
    public bool attack3sec;
    /// <summary>
    /// When set, Death leaves the body in the scene instead of destroying it after 10 s.
    /// </summary>
    public bool isnabstory3end;

    public bool islavamonsterbig;
    /// <summary>
    /// True for the whole lavabig coroutine, which keeps Update from starting a second copy.
    /// </summary>
    public bool islavabigattacking;

    /// <summary>
    /// While true, TakeDamage ignores all damage, and most hit handlers skip their hit marker;
    /// lavabig sets it during its cover phase.
    /// </summary>
    public bool isinvincible;



    /// <summary>
    /// Caches components. rb is reassigned from GetComponent here, replacing any Inspector value.
    /// The Player lookup is dereferenced directly, so a Player-tagged object must exist when this
    /// enemy awakes.
    /// </summary>
    void Awake()
    {
        anim = GetComponent<Animator>();
        SphereCollider = GetComponent<SphereCollider>();
        rb = GetComponent<Rigidbody>();
        nav = GetComponent<NavMeshAgent>();
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }
    /// <summary>
    /// Example: at 300 health, a 250 hit leaves 50, so Gethit fires and the blood and pent effects
    /// spawn for 1 s. A second 250 hit leaves -200 and calls Death, yet the splash effects still
    /// spawn on that killing hit.
    /// </summary>
    public void TakeDamage(int amount)
    {

        if (isinvincible == false)
        {

            {


                // If the enemy is dead...
                if (isDead)
                    // ... no need to take damage so exit the function.
                    return;

                // Reduce the current health by the amount of damage sustained.
                currentHealth -= amount;

                // The hurt sound plays only if health stays above 100 after the hit. For example,
                // 150 hit for 25 leaves 125 and plays it, while 150 hit for 150 leaves 0 and does
                // not.
                if (currentHealth > 100)
                {
                    if (enemyAudio != null)
                    {
                        enemyAudio.enabled = true;
                        enemyAudio.Play();
                    }
                }
                // Health is an int, so below 1 means 0 or less; overkill such as an explosion's
                // 500 just drives it negative.
                if (currentHealth < 1)
                {
                    Death();

                }
                // Skipped for the big lava monster and on the killing hit, so only living ordinary
                // enemies play Gethit.
                if (currentHealth > 0 && islavamonsterbig == false)
                {
                    if (anim != null)
                    {
                        anim.SetTrigger("Gethit");
                        // Random.Range with int arguments excludes the maximum, so Gethitblend
                        // receives 0 or 1.
                        int randomNumberr = Random.Range(0, 2);
                        anim.SetFloat("Gethitblend", randomNumberr);
                    }
                }
                if (bloodsplash != null)
                {
                    GameObject bloods = Instantiate(bloodsplash, transform.position, Quaternion.identity) as GameObject;
                    Destroy(bloods.gameObject, 1.0f);
                }
                if (pent != null)
                {
                    GameObject pents = Instantiate(pent, transform.position, Quaternion.identity) as GameObject;

                    Destroy(pents.gameObject, 1.0f);
                }
            }

        }
    }

    /// <summary>
    /// Started by a kick. After 0.25 s of free physics, the Rigidbody is made kinematic again,
    /// ending the kick's push.
    /// </summary>
    IEnumerator Kinikick()
    {
        yield return new WaitForSeconds(0.25f);

        if (rb != null)
        {
            rb.isKinematic = true;
        }
    }


    /// <summary>
    /// Ends the 1 s cooldown used by the flamethrower, egg and rocket branches.
    /// </summary>
    IEnumerator Wait()
    {
        // suspend the coroutine execution for the given amount of seconds using new WaitForSeconds(...)
        yield return new WaitForSeconds(1f);
        isAttacking = false;
    }

    /// <summary>
    /// Ends the 3 s cooldown of the vomit attack.
    /// </summary>
    IEnumerator Wait3sec()
    {
        // suspend the coroutine execution for the given amount of seconds using new WaitForSeconds(...)
        yield return new WaitForSeconds(3f);
        isAttacking = false;
    }

    /// <summary>
    /// Re-arms the flame effect 4 s after it spawned. Each effect lives 5 s, so back-to-back flames
    /// can overlap by about a second.
    /// </summary>
    IEnumerator flame()
    {
        // suspend the coroutine execution for the given amount of seconds using new WaitForSeconds(...)
        yield return new WaitForSeconds(4f);
        flameon = false;
    }
    /// <summary>
    /// One full cycle for the big lava monster: three rounds of Attack trigger and sound, each
    /// followed 2 s later by a big shockwave at shockpoint (each destroyed after 5 s). After 1 s
    /// more comes a Cover phase, where the agent stops and damage is ignored for 5 s. The cycle
    /// takes 2+2+2+1+5 = 12 s.
    /// </summary>
    IEnumerator lavabig()
    {
        islavabigattacking = true;
        if (anim != null)
        {
            anim.SetTrigger("Attack");
        }


        // Only Attacksound is null-checked here, so attackAudio must be assigned whenever
        // Attacksound is.
        if (Attacksound != null)
        {
            attackAudio.enabled = true;
            attackAudio.PlayOneShot(Attacksound, 1);
        }

        yield return new WaitForSeconds(2f);

        if (shockwavebig != null && shockpoint != null && enemy != null)
        {
            GameObject wave = Instantiate(shockwavebig, shockpoint.transform.position, enemy.transform.rotation) as GameObject;
            if (wave != null)
            {
                Destroy(wave, 5f);
            }

        }

        if (anim != null)
        {
            anim.SetTrigger("Attack");
        }


        if (Attacksound != null)
        {
            attackAudio.enabled = true;
            attackAudio.PlayOneShot(Attacksound, 1);
        }

        yield return new WaitForSeconds(2f);

        if (shockwavebig != null && shockpoint != null && enemy != null)
        {
            GameObject wave = Instantiate(shockwavebig, shockpoint.transform.position, enemy.transform.rotation) as GameObject;
            if (wave != null)
            {
                Destroy(wave, 5f);
            }

        }

        if (anim != null)
        {
            anim.SetTrigger("Attack");
        }


        if (Attacksound != null)
        {
            attackAudio.enabled = true;
            attackAudio.PlayOneShot(Attacksound, 1);
        }

        yield return new WaitForSeconds(2f);

        if (shockwavebig != null && shockpoint != null && enemy != null)
        {
            GameObject wave = Instantiate(shockwavebig, shockpoint.transform.position, enemy.transform.rotation) as GameObject;
            if (wave != null)
            {
                Destroy(wave, 5f);
            }
        }
        yield return new WaitForSeconds(1f);

        if (anim != null)
        {
            anim.SetTrigger("Cover");
        }
        // Speed 0 holds the monster in place while it covers and is invincible; afterwards speed
        // is set to 1.
        if (nav != null)
        {
            nav.speed = 0;
        }



        isinvincible = true;

        yield return new WaitForSeconds(5f);
        if (nav != null)
        {
            nav.speed = 1;
        }


        // Clearing islavabigattacking last means Update can start the next cycle only after
        // invincibility is off.
        isinvincible = false;
        islavabigattacking = false;

    }

    /// <summary>
    /// Each attack branch starts only when isAttacking is false. It sets isAttacking, fires its
    /// effects, and starts the coroutine that clears it again. The lava branch ignores isAttacking
    /// and uses islavabigattacking instead.
    /// </summary>
    void Update()
    {
        // Default attack: enemies without bird, vomit or lava flags attack while an Attack-tagged
        // object is inside their trigger.
        if ((triggerstay) && (!isAttacking) && (currentHealth >= 1) && (!attack3sec) && (!islavamonsterbig) && (!isbird) && (!isbird3))
        {
            isAttacking = true;
            if (anim != null)
            {
                anim.SetTrigger("Attack");
            }
            if (FlamethrowerPSGO != null)
            {
                if (flameon == false)
                {
                    flameon = true;
                    // Parented to the gun so the flame follows it for its 5 s lifetime.
                    GameObject FlameATK = Instantiate(FlamethrowerPSGO, Flamethrowergun.transform.position, Flamethrowergun.transform.rotation) as GameObject;
                    FlameATK.transform.SetParent(Flamethrowergun.gameObject.transform);
                    Destroy(FlameATK, 5.0f);
                    StartCoroutine(flame());
                }
            }


            // A damage projectile fires on every attack, so about once a second while the trigger
            // holds, even while the flame effect is locked out.
            if (Flamedamage != null)
            {
                Vector3 spawnPos = (Flamethrowergun.transform.position);
                Rigidbody Flamedamages = Instantiate(Flamedamage, spawnPos, transform.rotation) as Rigidbody;
                // Velocity is ProjectileSpeed along the enemy's local forward axis. With the
                // default 50, and removal after 2 s, the projectile travels at most about 100
                // units.
                Flamedamages.velocity = transform.TransformDirection(new Vector3(0, 0, ProjectileSpeed));
                Destroy(Flamedamages.gameObject, 2.0f);
            }



            if (Attacksound != null)
            {
                attackAudio.enabled = true;
                attackAudio.PlayOneShot(Attacksound, 1);
            }
            StartCoroutine(Wait());
        }



        // The bird attack repeats every second with no trigger needed. It throws an egg only when
        // the player is within 30 units, but the animation and sound play either way.
        if ((isbird) && (!isAttacking) && (currentHealth >= 1) && (!attack3sec))
        {
            isAttacking = true;
            if (anim != null)
            {
                anim.SetTrigger("Attack");
            }
            if (Egg != null)
            {
                if (Vector3.Distance(player.position, this.transform.position) < 30)
                {
                    StartCoroutine(ThrowEgg());
                }
            }


            if (Attacksound != null)
            {
                attackAudio.enabled = true;
                attackAudio.PlayOneShot(Attacksound, 1);
            }
            StartCoroutine(Wait());
        }


        if ((isbird3) && (!isAttacking) && (currentHealth >= 1) && (!attack3sec))
        {
            isAttacking = true;
            if (anim != null)
            {
                anim.SetTrigger("Attack");
            }
            if (rocket != null && rocketpoint != null)
            {
                if (Vector3.Distance(player.position, this.transform.position) < 30)
                {
                    Rigidbody rockets = Instantiate(rocket, rocketpoint.transform.position, enemy.transform.rotation) as Rigidbody;
                    // Local velocity (-1, 1.5, ProjectileSpeed) is mostly forward with a slight
                    // sideways and upward drift. With speed 50 its magnitude is sqrt(1 + 2.25 +
                    // 2500), about 50.03.
                    rockets.velocity = transform.TransformDirection(new Vector3(-1, 1.5f, ProjectileSpeed));

                    if (rockets != null)
                    {
                        Destroy(rockets.gameObject, 3.0f);
                    }
                }
            }


            if (Attacksound != null)
            {
                attackAudio.enabled = true;
                attackAudio.PlayOneShot(Attacksound, 1);
            }
            StartCoroutine(Wait());
        }




        // Vomit attack for attack3sec enemies. Like the default attack it needs the Attack
        // trigger, and Wait3sec spaces the spawns 3 s apart.
        if ((triggerstay) && (!isAttacking) && (currentHealth >= 1) && (attack3sec))
        {
            isAttacking = true;
            if (anim != null)
            {
                anim.SetTrigger("Attack");
            }

            if (Attacksound != null)
            {
                attackAudio.enabled = true;
                attackAudio.PlayOneShot(Attacksound, 1);
            }
            if (vomit != null && vomitpoint != null)
            {

                GameObject vomits = Instantiate(vomit, vomitpoint.transform.position, vomitpoint.transform.rotation) as GameObject;
                // Parented to vomitpoint so the vomit moves with it for its 5 s lifetime.
                vomits.transform.SetParent(vomitpoint.gameObject.transform);
                Destroy(vomits, 5.0f);

            }
            StartCoroutine(Wait3sec());
        }

        // Starts a lava cycle whenever none is running. This ignores triggerstay and isAttacking,
        // so a living monster cycles continuously.
        if ((islavamonsterbig) && (islavabigattacking == false) && (currentHealth >= 1))
        {
            StartCoroutine(lavabig());
        }
    }

    /// <summary>
    /// Each frame t is the elapsed time, so Lerp moves the egg a growing fraction of the remaining
    /// gap to the player: about 10% at 0.1 s and half at 0.5 s. Vector3.Lerp clamps t to 1, so from
    /// 1 s the egg sits on the player until the 2 s loop ends and the egg is destroyed.
    /// </summary>
    IEnumerator ThrowEgg()
    {

        if (Egg != null && eggpoint != null)
        {
            Rigidbody eggs = Instantiate(Egg, eggpoint.transform.position, enemy.transform.rotation) as Rigidbody;
            var currentTime = 0f;
            while (currentTime < 2f)
            {
                currentTime += Time.deltaTime;

                if (eggs != null)
                {
                    eggs.transform.position = Vector3.Lerp(eggs.transform.position, player.gameObject.transform.position, currentTime);
                    yield return null;
                }
            }


            if (eggs != null)
            {
                Destroy(eggs.gameObject, 0f);
            }

            yield return null;


        }

    }

    /// <summary>
    /// Ends a bullet knockback: 0.25 s after the impulse, the Rigidbody is made kinematic again,
    /// stopping the push.
    /// </summary>
    IEnumerator Knockbackk()
    {
        yield return new WaitForSeconds(0.25f);

        if (rb != null)
        {
            rb.isKinematic = true;
        }
    }

    /// <summary>
    /// The tags are checked independently. Attack sets triggerstay, Legs applies a kick,
    /// Explosiondmg deals 500, and Bulletrifle deals 250 with a marker and knockback.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Attack")
        {
            triggerstay = true;
        }

        if (other.gameObject.tag == "Legs")
        {
            if (rb != null)
            {
                rb.isKinematic = false;
                // ForceMode.Impulse applies the 600-unit push at once, along the negative of the
                // kicker's right axis, scaled by this Rigidbody's mass.
                rb.AddForce(-1 * 600 * other.transform.right, ForceMode.Impulse);

            }

            StartCoroutine(Kinikick());
            if (enemyAudio != null && kickhit != null)
            {
                enemyAudio.PlayOneShot(kickhit, 0.15f);
            }

        }

        if (other.gameObject.tag == "Explosiondmg")
        {
            TakeDamage(500);
        }

        if (other.gameObject.tag == "Bulletrifle")
        {
            TakeDamage(250);

            // No marker while invincible, so rifle hits during the lava cover phase show nothing.
            if(hp2 != null && isinvincible == false)
            {
                GameObject hpshotobj = Instantiate(hp2, other.transform.position, other.transform.rotation) as GameObject;
                Destroy(hpshotobj, 10.0f);
            }

            if (rb != null)
            {
                rb.isKinematic = false;
                // Pushes the enemy backward relative to its own facing with 1000 impulse units,
                // whatever direction the bullet came from.
                rb.AddForce(-1 * 1000 * enemy.transform.forward, ForceMode.Impulse);

            }

            StartCoroutine(Knockbackk());

        }
    }

    /// <summary>
    /// Leaving an Attack-tagged trigger clears triggerstay whatever the attack or health state,
    /// which stops the trigger-driven attacks from restarting.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Attack" && (!isAttacking) && (currentHealth >= 1))
        {
            {

                triggerstay = false;
            }

        }

        if (other.gameObject.tag == "Attack")
        {
            {

                triggerstay = false;

            }

        }

    }
    /// <summary>
    /// Projectiles are matched by exact object name. Unity appends "(Clone)" to instantiated
    /// copies, so renaming a prefab stops its damage. Damage and knockback: teen 25/750, sword
    /// 200/none, bullet 200/750, auto 150/500, both shotguns 250/2000, lightning ball 300/2000.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {

        Collider other = collision.collider;

        if ((other.gameObject).name == "bulletteen(Clone)")
        {
            TakeDamage(25);
            if (hp1 != null)
            {
                GameObject hpshotobj = Instantiate(hp1, other.transform.position, other.transform.rotation) as GameObject;
                Destroy(hpshotobj, 10.0f);
            }
            if (rb != null)
            {
                rb.isKinematic = false;
                rb.AddForce(-1 * 750 * enemy.transform.forward, ForceMode.Impulse);

            }

            StartCoroutine(Knockbackk());
        }

        // The sword projectile deals damage but applies no knockback and starts no kinematic
        // reset.
        if ((other.gameObject).name == "bulletsword(Clone)")
        {
            TakeDamage(200);
            if (hp1 != null && isinvincible == false)
            {
                GameObject hpshotobj = Instantiate(hp1, other.transform.position, other.transform.rotation) as GameObject;
                Destroy(hpshotobj, 10.0f);
            }


            
        }
        if ((other.gameObject).name == "bullet(Clone)")
        {
            TakeDamage(200);
            if (hp1 != null && isinvincible == false)
            {
                GameObject hpshotobj = Instantiate(hp1, other.transform.position, other.transform.rotation) as GameObject;
                Destroy(hpshotobj, 10.0f);
            }
            if (rb != null)
            {
                rb.isKinematic = false;
                rb.AddForce(-1 * 750 * enemy.transform.forward, ForceMode.Impulse);

            }

            StartCoroutine(Knockbackk());
        }
        if ((other.gameObject).name == "bulletauto(Clone)")
        {
            TakeDamage(150);
            if (hp2 != null && isinvincible == false)
            {
                GameObject hpshotobj = Instantiate(hp2, other.transform.position, other.transform.rotation) as GameObject;
                Destroy(hpshotobj, 10.0f);
            }
            if (rb != null)
            {
                rb.isKinematic = false;
                rb.AddForce(-1 * 500 * enemy.transform.forward, ForceMode.Impulse);

            }

            StartCoroutine(Knockbackk());
        }
        if ((other.gameObject).name == "bulletshotgun(Clone)")
        {
            TakeDamage(250);
            if (hp2 != null && isinvincible == false)
            {
                GameObject hpshotobj = Instantiate(hp2, other.transform.position, other.transform.rotation) as GameObject;
                Destroy(hpshotobj, 10.0f);
            }
            if (rb != null)
            {
                rb.isKinematic = false;
                rb.AddForce(-1 * 2000 * enemy.transform.forward, ForceMode.Impulse);

            }

            StartCoroutine(Knockbackk());
        }
        if ((other.gameObject).name == "bulletshotgunnodoor(Clone)")
        {
            TakeDamage(250);
            if (hp2 != null && isinvincible == false)
            {
                GameObject hpshotobj = Instantiate(hp2, other.transform.position, other.transform.rotation) as GameObject;
                Destroy(hpshotobj, 10.0f);
            }
            if (rb != null)
            {
                rb.isKinematic = false;
                rb.AddForce(-1 * 2000 * enemy.transform.forward, ForceMode.Impulse);

            }

            StartCoroutine(Knockbackk());
        }
        if ((other.gameObject).name == "LightningBall(Clone)")
        {
            TakeDamage(300);
            if (hp2 != null && isinvincible == false)
            {
                GameObject hpshotobj = Instantiate(hp2, other.transform.position, other.transform.rotation) as GameObject;
                Destroy(hpshotobj, 10.0f);
            }
            if (rb != null)
            {
                rb.isKinematic = false;
                rb.AddForce(-1 * 2000 * enemy.transform.forward, ForceMode.Impulse);

            }

            StartCoroutine(Knockbackk());
        }
    }

    /// <summary>
    /// Sets isDead first, so TakeDamage ignores later hits. It then freezes the agent, picks a
    /// Deadblend value from 0 to 5 (int Random.Range excludes 6), and plays the death clip on
    /// attackAudio. It also silences the other sources, swaps the Cap collider for Box, and, unless
    /// isnabstory3end is set, destroys the object 10 s later.
    /// </summary>
    public void Death()
    {
        // The enemy is dead.
        isDead = true;

        if (nav != null)
        {
            nav.speed = 0;
            nav.acceleration = 0;
            nav.velocity = Vector3.zero;
            // Zeroing baseOffset removes the agent's vertical offset, so the body sits at the
            // agent's own height.
            nav.baseOffset = 0;
        }

        // Tell the animator that the enemy is dead.
        if  (anim != null)
        {
            anim.SetTrigger("Dead");
            int randomNumber = Random.Range(0, 6);
            anim.SetFloat("Deadblend", randomNumber);
        }
      

        // Set the audiosource to play the death clip and play it.
        if (deadClip != null && attackAudio != null)
        {
            attackAudio.enabled = true;
            attackAudio.PlayOneShot(deadClip, 0.9f);


        }
        if (Box != null)
        {
            Box.enabled = true;
        }
        if (enemyAudio != null)
        {
            enemyAudio.Stop();
        }
        if (walkAudio != null)
        {
            walkAudio.Stop();
        }
        if (idleAudio != null)
        {
            idleAudio.Stop();
        }
       
        if (Cap != null)
        {
            Cap.enabled = false;
        }


        if (!isnabstory3end)
        {
            {

                Destroy(gameObject, 10f);
            }
        }
    }
   


}
