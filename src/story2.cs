/*
 * Runs a staged level script from the player's trigger contacts and per-frame checks. Awake hides
 * every later-stage object. OnTriggerEnter matches trigger colliders by name or tag to play voice
 * and music, enable the next props and spawn groups, and usually destroys the trigger so it fires
 * once. Update treats a stone field that reads null (destroyed) as cleared, which opens that
 * stage's wall and enables the next stage, ending in a boss that respawns until its health reaches
 * zero. Coroutines handle delayed cleanup, the boss respawn gate and clearing the checkpoint HUD.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using TMPro;

public class story2 : MonoBehaviour 
{
    /// <summary>
    /// Its position is copied onto the s-objects in Update, and it is the source of the weaponswap
    /// and PlayerHealth lookups in Awake.
    /// </summary>
    public GameObject player;
    /// <summary>
    /// The boss is moved here each time it is re-enabled in Update.
    /// </summary>
    public GameObject nabtrigger;
    PlayerHealth playerhealth;
    EnemyHealth eh;
    weaponswap ws;
    /// <summary>
    /// Gates the boss respawn in Update. It is set true when the boss is enabled and reset by
    /// nabwait five seconds later.
    /// </summary>
    bool nabbool;
    public AudioSource music;
    public AudioSource nabNPCaudio;
    public AudioClip bass1;
    public AudioClip cp10;
    public AudioClip cp11;
    public AudioClip cp12;
    public AudioClip cp13start;
    public AudioClip cp13end;
    public AudioClip nab1clip;
    public AudioClip nab2clip;
    public AudioClip nab7clip;
    public AudioClip nab7endclip;
    public AudioClip playerchicken;
    public AudioClip playerkatieimcomin;
    public AudioClip playerfeast;
    public TextMeshProUGUI checkpointhud;
    public AudioSource playerAudio;
    public GameObject spawns10;
    public GameObject spawns11;
    public GameObject spawns12;
    public GameObject spawns13;
    public GameObject start1;
    public GameObject nabparticles1;
    public GameObject npcnaberius1;
    public GameObject katiestart1;
    public AudioSource katiestart1audio;
    public GameObject start2;
    public GameObject nabparticles2;
    public GameObject npcnaberius2;
    public GameObject katiestart2;
    public AudioClip katiescreamclip;
    public GameObject start3;
    public GameObject npcnaberiusattack3;
    public GameObject nabparticles3;
    public GameObject start3stone1;
    public GameObject start3wall;
    public GameObject start4stone1;
    public GameObject start4stone2;
    public GameObject start4stone3;
    public GameObject start4wall;
    public GameObject start5stone1;
    public GameObject start5stone2;
    public GameObject start5stone3;
    public GameObject start5wall;
    public GameObject start6;
    public GameObject npcnaberiusattack6;
    public GameObject nabparticles6;
    public GameObject start7;
    public GameObject naberiusstory2;
    public AudioClip nabcomego;
    public GameObject hellportal;
    public AudioSource nabaudio;
    public GameObject nabparticles7;
    public GameObject start7wall1;
    public GameObject start7wall2;
    public GameObject start7wall3;
    public GameObject start7wall4;

    /// <summary>
    /// The s-objects are hidden in Awake. They are moved onto the player once their matching stone
    /// is gone, so OnTriggerEnter hits them, plays bass1 and destroys them.
    /// </summary>
    public GameObject s31o;
    public GameObject s41o;
    public GameObject s42o;
    public GameObject s43o;
    public GameObject s51o;
    public GameObject s52o;
    public GameObject s53o;
    
    SteamHandler _steamHandler;

    /// <summary>
    /// Hides every staged object before any frame runs, so later stages stay unreachable until a
    /// trigger or a cleared stone enables them. start1, start2, npcnaberius1 and katiestart1 are
    /// not hidden here and remain the entry points. A field left unassigned is skipped by its null
    /// check.
    /// </summary>
    private void Awake()
    {
        ws = player.GetComponent<weaponswap>();

        if (player != null) 
        {
            playerhealth = player.GetComponent<PlayerHealth>();
        }

        if (spawns10 != null)
        {
            spawns10.SetActive(false);
        }

        if (spawns11 != null)
        {
            spawns11.SetActive(false);
        }

        if (spawns12 != null)
        {
            spawns12.SetActive(false);
        }

        if (spawns13 != null)
        {
            spawns13.SetActive(false);
        }

        if (nabparticles1 != null)
        {
            nabparticles1.SetActive(false);
        }

        if (nabparticles2 != null)
        {
            nabparticles2.SetActive(false);
        }

        if (npcnaberius2 != null)
        {
            npcnaberius2.SetActive(false);
        }

        if (katiestart2 != null)
        {
            katiestart2.SetActive(false);
        }

        if (start3 != null)
        {
            start3.SetActive(false);
        }

        if (npcnaberiusattack3 != null)
        {
            npcnaberiusattack3.SetActive(false);
        }

        if (nabparticles3 != null)
        {
            nabparticles3.SetActive(false);
        }

        if (start3stone1 != null)
        {
            start3stone1.SetActive(false);
        }

        if (start3wall != null)
        {
            start3wall.SetActive(false);
        }

        if (start4wall != null)
        {
            start4wall.SetActive(false);
        }

        if (start4stone1 != null)
        {
            start4stone1.SetActive(false);
        }

        if (start4stone2 != null)
        {
            start4stone2.SetActive(false);
        }

        if (start4stone3 != null)
        {
            start4stone3.SetActive(false);
        }

        if (start4wall != null)
        {
            start4wall.SetActive(false);
        }

        if (start5stone1 != null)
        {
            start5stone1.SetActive(false);
        }

        if (start5stone2 != null)
        {
            start5stone2.SetActive(false);
        }

        if (start5stone3 != null)
        {
            start5stone3.SetActive(false);
        }

        if (start5wall != null)
        {
            start5wall.SetActive(false);
        }

        if (start6 != null)
        {
            start6.SetActive(false);
        }

        if (npcnaberiusattack6 != null)
        {
            npcnaberiusattack6.SetActive(false);
        }

        if (nabparticles6 != null)
        {
            nabparticles6.SetActive(false);
        }

        if (start7 != null)
        {
            start7.SetActive(false);
        }

        if (naberiusstory2 != null)
        {
            naberiusstory2.SetActive(false);
        }

        if (hellportal != null)
        {
            hellportal.SetActive(false);
        }

        if (start7wall1 != null)
        {
            start7wall1.SetActive(false);
        }

        if (start7wall2 != null)
        {
            start7wall2.SetActive(false);
        }

        if (start7wall3 != null)
        {
            start7wall3.SetActive(false);
        }

        if (start7wall4 != null)
        {
            start7wall4.SetActive(false);
        }
        if (s31o != null)
        {
            s31o.SetActive(false);
        }
        if (s41o != null)
        {
            s41o.SetActive(false);
        }
        if (s42o != null)
        {
            s42o.SetActive(false);
        }
        if (s43o != null)
        {
            s43o.SetActive(false);
        }
        if (s51o != null)
        {
            s51o.SetActive(false);
        }
        if (s52o != null)
        {
            s52o.SetActive(false);
        }
        if (s53o != null)
        {
            s53o.SetActive(false);
        }

    }

    /// <summary>
    /// A GameObject named "Manager" must exist, or the chained GetComponent call throws. The
    /// handler itself may still be null, which is why every achievement call checks it.
    /// </summary>
    private void Start() 
    {
        _steamHandler = GameObject.Find("Manager").GetComponent<SteamHandler>();
    }

    /// <summary>
    /// Each block tests the same collider independently, so one collider can match several blocks.
    /// Destroy with delay 0 removes the object at the end of the frame, so later checks in this
    /// call still see its name and tag.
    /// </summary>
    void OnTriggerEnter (Collider other)
    {       
        // Entering the story start unlocks an achievement, plays the player's line and sets the
        // static ammo fields of five PlayerShooting classes to fixed amounts.
        if (other.gameObject.name == "startstory2")
        {
            if (_steamHandler != null)
            {
                _steamHandler.UnlockAchievement(SteamHandler.Achievements.a23);
            }
            
            if (playerAudio != null && playerkatieimcomin != null)
            {
                playerAudio.PlayOneShot(playerkatieimcomin, 1f);
            }
            PlayerShooting2.ammo2 = 150;
            PlayerShooting3.ammo3 = 150;
            PlayerShooting4.ammo4 = 10;
            PlayerShooting5.ammo5 = 200;
            PlayerShooting6.ammo6 = 100;

            Destroy (other.gameObject, 0);
        }
        // Bass1-tagged triggers and the s-objects below all play the same bass1 stinger.
        // PlayOneShot layers it over the current music clip without replacing it.
        if (other.gameObject.tag == "Bass1")
        {
            if (music != null && bass1 != null)
            {
                music.PlayOneShot(bass1, 1f);
            }
            Destroy (other.gameObject, 0);
        }
        if (other.gameObject.name == "s31o")
        {
            if (music != null && bass1 != null)
            {
                music.PlayOneShot(bass1, 1f);
            }
            Destroy (other.gameObject, 0);
        }
        if (other.gameObject.name == "s41o")
        {
            if (music != null && bass1 != null)
            {
                music.PlayOneShot(bass1, 1f);
            }
            Destroy (other.gameObject, 0);
        }
        if (other.gameObject.name == "s42o")
        {
            if (music != null && bass1 != null)
            {
                music.PlayOneShot(bass1, 1f);
            }
            Destroy (other.gameObject, 0);
        }
        if (other.gameObject.name == "s43o")
        {
            if (music != null && bass1 != null)
            {
                music.PlayOneShot(bass1, 1f);
            }
            Destroy (other.gameObject, 0);
        }
        if (other.gameObject.name == "s51o")
        {
            if (music != null && bass1 != null)
            {
                music.PlayOneShot(bass1, 1f);
            }
            Destroy (other.gameObject, 0);
        }
        if (other.gameObject.name == "s52o")
        {
            if (music != null && bass1 != null)
            {
                music.PlayOneShot(bass1, 1f);
            }
            Destroy (other.gameObject, 0);
        }
        if (other.gameObject.name == "s53o")
        {
            if (music != null && bass1 != null)
            {
                music.PlayOneShot(bass1, 1f);
            }
            Destroy (other.gameObject, 0);
        }

        //music transistions
        if (other.gameObject.name == "cp10music")
        {
            if (music != null && cp10 != null)
            {
                music.Stop();
                music.clip = cp10;
                music.Play();
            }
            Destroy (other.gameObject, 0);
        }
        if (other.gameObject.name == "cp11music")
        {
            if (music != null && cp11 != null)
            {
                music.Stop();
                music.clip = cp11;
                music.Play();
            }
            Destroy (other.gameObject, 0);
        }
        if (other.gameObject.name == "cp12music")
        {
            if (music != null && cp12 != null)
            {
                music.Stop();
                music.clip = cp12;
                music.Play();
            }
            Destroy (other.gameObject, 0);
        }
        if (other.gameObject.name == "cp13music")
        {
            if (music != null && cp13start != null)
            {
                music.Stop();
                music.clip = cp13start;
                music.Play();
            }
            Destroy (other.gameObject, 0);
        }

        // Any Checkpoint-tagged collider shows the label. OnTriggerExit clears it five seconds
        // after leaving.
        if (other.gameObject.tag == "Checkpoint" && checkpointhud != null)
        {
            checkpointhud.text = "Checkpoint";
        }

        // This trigger is deactivated rather than destroyed. It stops firing, but the object still
        // exists and stays named the same.
        if (other.gameObject.name == "playerchicken" && playerAudio != null && playerchicken != null)
        {
            playerAudio.PlayOneShot(playerchicken, 1f);
            other.gameObject.SetActive(false);
        }

        // Opens the first scene by playing three voice lines at once. The cutscene objects are
        // swapped out after five seconds by start1wait, which then enables the second-stage pair
        // that start2 removes.
        if (other.gameObject.name == "start1")
        {
            if (nabNPCaudio != null && nab1clip != null)
            {
                nabNPCaudio.PlayOneShot(nab1clip, 1f);
            }

            // katiestart1 is checked only as a presence guard. The scream plays through the
            // separate katiestart1audio source.
            if (katiestart1 != null && katiestart1audio != null && katiescreamclip != null)
            {
                katiestart1audio.PlayOneShot(katiescreamclip, 1f);
            }

            if (playerAudio != null && playerfeast != null)
            {
                playerAudio.PlayOneShot(playerfeast, 1f);
            }
            
            StartCoroutine(start1wait());  
            
            if (_steamHandler != null)
            {
                _steamHandler.UnlockAchievement(SteamHandler.Achievements.a24);
            }

            Destroy(other.gameObject, 0);
        }

        if (other.gameObject.name == "start7clip")
        {
            if (nabNPCaudio != null && nab7clip != null)
            {
                nabNPCaudio.PlayOneShot(nab7clip, 1f);
            }
            Destroy(other.gameObject, 0);
        }

        if (other.gameObject.name == "start7endclip")
        {
            if (nabNPCaudio != null && nab7endclip != null)
            {
                nabNPCaudio.PlayOneShot(nab7endclip, 1f);
            }
            Destroy(other.gameObject, 0);
        }

        // spawns11 and spawns13 are not enabled here. Update enables them when start3stone1, and
        // then all three stage-5 stones, read null.
        if (other.gameObject.name == "start10spawns")
        {
            if (spawns10 != null)
            {
                spawns10.SetActive(true);
            }
            Destroy (other.gameObject, 0);
        }

        if (other.gameObject.name == "start12spawns")
        {
            if (spawns12 != null)
            {
                spawns12.SetActive(true);
            }
            Destroy (other.gameObject, 0);
        }

        // Replaces the stage-2 pair with a particle burst that lives 20 seconds. It then enables
        // start3, its stone and its wall, which begins the stone-clearing chain that Update
        // watches.
        if (other.gameObject.name == "start2")
        {
            if (nabNPCaudio != null && nab2clip != null)
            {
                nabNPCaudio.PlayOneShot(nab2clip, 1f);
            }

            if (npcnaberius2 != null)
            {
                Destroy(npcnaberius2, 0);
            }
            if (katiestart2 != null)
            {
                Destroy(katiestart2, 0);
            }

            if (nabparticles2 != null)
            {
                nabparticles2.SetActive (true);
                Destroy(nabparticles2, 20);
            }
            
            if (start3 != null)
            {
                start3.SetActive(true);
            }

            if (start3stone1 != null)
            {
                start3stone1.SetActive(true);
            }

            if (start3wall != null)
            {
                start3wall.SetActive(true);
            }
            Destroy (other.gameObject, 0);
        }

        // The attack object and its particles are enabled and given timed lifetimes of 5 and 20
        // seconds. The caller does not wait for either.
        if (other.gameObject.name == "start3")
        {
            if (npcnaberiusattack3 != null)
            {
                npcnaberiusattack3.SetActive(true);
                Destroy(npcnaberiusattack3, 5);
            }

            if (nabparticles3 != null)
            {
                nabparticles3.SetActive (true);
                Destroy(nabparticles3, 20);
            }
            Destroy (other.gameObject, 0);
        }

        // Enables start7. Touching start7 destroys it, and its null state is what switches Update
        // into the boss phase.
        if (other.gameObject.name == "start6")
        {
            if (npcnaberiusattack6 != null)
            {
                npcnaberiusattack6.SetActive(true);
                Destroy(npcnaberiusattack6, 5);
            }

            if (nabparticles6 != null)
            {
                nabparticles6.SetActive (true);
                Destroy(nabparticles6, 20);
            }

            if (start7 != null)
            {
                start7.SetActive(true);
            }
            Destroy (other.gameObject, 0);
        }

        // Switches the music to cp13end and destroys start7. From the next frame, start7 reads
        // null and the boss block in Update runs every frame.
        if (other.gameObject.name == "start7")
        {
            if (music != null && cp13end != null)
            {
                music.Stop();
                music.clip = cp13end;
                music.Play();
            }
            Destroy (other.gameObject, 0);
        }        
    }

    /// <summary>
    /// Progress is derived each frame from which fields read null, using Unity's overloaded
    /// equality for destroyed objects. An unassigned field also counts as cleared. None of these
    /// blocks latch, so enabling, repositioning and achievement calls repeat every frame while
    /// their condition holds.
    /// </summary>
    void Update()
    {  
        // Until s31o is destroyed by touching the player, it is moved onto the player every frame.
        // After it is destroyed it reads null and this stops.
        if (start3stone1 == null)
        {
            if (s31o != null)
            {
                s31o.SetActive(true);
                s31o.transform.position = player.transform.position;
            }
            if (_steamHandler != null)
            {
                _steamHandler.UnlockAchievement(SteamHandler.Achievements.a25);
            }
        }
        
        if (start4stone1 == null)
        {
            if (s41o != null)
            {
                s41o.SetActive(true);
                s41o.transform.position = player.transform.position;
            }
        }
        if (start4stone2 == null)
        {
            if (s42o != null)
            {
                s42o.SetActive(true);
                s42o.transform.position = player.transform.position;
            }
        }
        if (start4stone3 == null)
        {
            if (s43o != null)
            {
                s43o.SetActive(true);
                s43o.transform.position = player.transform.position;
            }
        }
        if (start5stone1 == null)
        {
            if (s51o != null)
            {
                s51o.SetActive(true);
                s51o.transform.position = player.transform.position;
            }
        }
        if (start5stone2 == null)
        {
            if (s52o != null)
            {
                s52o.SetActive(true);
                s52o.transform.position = player.transform.position;
            }
        }
        if (start5stone3 == null)
        {
            if (s53o != null)
            {
                s53o.SetActive(true);
                s53o.transform.position = player.transform.position;
            }
        }

        // Clearing the single stage-3 stone removes its wall and enables spawns11 plus the three
        // stage-4 stones and wall. Enabling already active objects each later frame changes
        // nothing.
        if (start3stone1 == null)
        {
            //checkpoint wall remove
            if (start3wall != null)
            {
                Destroy (start3wall, 0);
            }
            
            if (spawns11 != null)
            {
                spawns11.SetActive(true);
            }

            if (start4stone1 != null)
            {
                start4stone1.SetActive(true);
            }

            if (start4stone2 != null)
            {
                start4stone2.SetActive(true);
            }

            if (start4stone3 != null)
            {
                start4stone3.SetActive(true);
            }

            if (start4wall != null)
            {
                start4wall.SetActive(true);
            }
        }

        // All three stones must be gone. For example, with stone1 and stone3 destroyed and stone2
        // alive, the wall stays and stage 5 stays hidden.
        if (start4stone1 == null && start4stone2 == null && start4stone3 == null)
        {
            //checkpoint wall remove
            if (start4wall != null)
            {
                // Destroying start4wall makes it read null, so later frames skip this call.
                // SetActive(true) in the stage-3 block is also skipped, so the wall does not come
                // back.
                Destroy (start4wall, 0);
            }
            
            if (start5stone1 != null)
            {
                start5stone1.SetActive(true);
            }

            if (start5stone2 != null)
            {
                start5stone2.SetActive(true);
            }

            if (start5stone3 != null)
            {
                start5stone3.SetActive(true);
            }

            if (start5wall != null)
            {
                start5wall.SetActive(true);
            }

            if (_steamHandler != null)
            {
                _steamHandler.UnlockAchievement(SteamHandler.Achievements.a26);
            }
        }
        // The last stone gate opens start6 and spawns13. Touching start6 then enables start7
        // through OnTriggerEnter.
        if (start5stone1 == null && start5stone2 == null && start5stone3 == null)
        {
            //checkpoint wall remove
            if (start5wall != null)
            {
                Destroy (start5wall, 0);
            }
            
            if (start6 != null)
            {
                start6.SetActive(true);
            }

            if (spawns13 != null)
            {
                spawns13.SetActive(true);
            }
            if (_steamHandler != null)
            {
                _steamHandler.UnlockAchievement(SteamHandler.Achievements.a27);
            }
        }

        if (start7 == null && naberiusstory2 != null)
        {
            // Fetched every frame because naberiusstory2 can be destroyed by portal. After that
            // the outer null check stops this block.
            eh = naberiusstory2.GetComponent<EnemyHealth>();
            
            // The arena walls are enabled only when all four are assigned. If any one is missing,
            // none of them appear.
            if (start7wall1 != null && start7wall2 != null && start7wall3 != null && start7wall4 != null)
            {
                start7wall1.SetActive(true);
                start7wall2.SetActive(true);
                start7wall3.SetActive(true);
                start7wall4.SetActive(true);
            }
            
            // Runs when the gate is open and the boss is alive. For example, it spawns at t=0,
            // nabwait reopens the gate at t=5, and on the next frame the boss is re-enabled, moved
            // back to nabtrigger and announced again.
            if (naberiusstory2 != null && !nabbool && eh != null && eh.currentHealth > 0)
            {
                nabbool = true;
                naberiusstory2.SetActive(true);
                naberiusstory2.transform.position = nabtrigger.transform.position;

                if (nabparticles7 != null)
                {
                   // The particles are a fresh instance at the boss position, not the field
                   // itself. This lets the spawn effect repeat on every respawn.
                   GameObject nabspawn = (GameObject)Instantiate(nabparticles7, naberiusstory2.transform.position, naberiusstory2.transform.rotation);
                   Destroy(nabspawn, 20);  
                }

                if (nabaudio != null && nabcomego != null)
                {
                    nabaudio.PlayOneShot(nabcomego, 1f);
                }
                StartCoroutine(nabwait());

            }

            // Once health is at or below zero, a portal coroutine starts every frame. This
            // continues until naberiusstory2 is destroyed about a second later and reads null.
            if (naberiusstory2 != null && eh.currentHealth <= 0)
            {
                StartCoroutine(portal());
            }

            // Called every frame during the boss phase, from the frame start7 is gone, regardless
            // of the boss's health.
            if (_steamHandler != null)
            {
                _steamHandler.UnlockAchievement(SteamHandler.Achievements.a28);
            }
        }
    }

    /// <summary>
    /// Each exit starts its own five-second clear. Re-entering within that window still has the
    /// label wiped by the earlier coroutine.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Checkpoint")
        {
            StartCoroutine(cp());
        }
    }

    IEnumerator cp()
    {
        yield return new WaitForSeconds(5);
        if (checkpointhud != null)
        {
            checkpointhud.text = string.Empty;
        }        
    }

    /// <summary>
    /// Reopens the respawn gate after five seconds. Update respawns the boss on the next frame only
    /// if its health is still above zero.
    /// </summary>
    IEnumerator nabwait()
    {
        yield return new WaitForSeconds(5);
        nabbool = false;
    }

    /// <summary>
    /// A zero wait still defers the body until a later frame. Each call enables the portal and
    /// schedules the boss's destruction one second later, so overlapping calls repeat the same
    /// outcome.
    /// </summary>
    IEnumerator portal()
    {
        yield return new WaitForSeconds(0);
        if (hellportal != null && naberiusstory2 != null)
        {
            hellportal.SetActive(true);
            Destroy(naberiusstory2, 1);
        }
    }

    /// <summary>
    /// Runs five seconds after start1. It removes the first cutscene pair, plays its particles for
    /// 20 seconds and reveals the second pair, which the start2 trigger later destroys.
    /// </summary>
    IEnumerator start1wait()
    {
        yield return new WaitForSeconds(5);
        
        if (npcnaberius1 != null)
        {
            Destroy(npcnaberius1, 0);
        }

        if (katiestart1 != null)
        {
            Destroy(katiestart1, 0);
        }

        if (nabparticles1 != null)
        {
            nabparticles1.SetActive (true);
            Destroy(nabparticles1, 20);
        }

        if (npcnaberius2 != null)
        {
            npcnaberius2.SetActive(true);
        }
        if (katiestart2 != null)
        {
            katiestart2.SetActive(true);
        }
    }
}
