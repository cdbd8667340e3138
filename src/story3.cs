/*
 * Runs a scripted level from the player's object. Trigger volumes the player enters switch music,
 * play voice lines, unlock Steam achievements, and turn on enemy spawn groups and lava-boss
 * platforms. Update checks scene references every frame for destroyed objects, and uses them to
 * advance a chain of stones, force fields and bosses. Awake hides every staged object first, so
 * progress depends on triggers activating them and on Update seeing them destroyed. The nabdieclip
 * trigger starts the ending: katieon, Dissolvestart, Dissolvereverse, dissolveenum and hello are
 * coroutines chained on fixed delays that take control away from the player and finish on the
 * credits.
 */
using UnityEngine;
using System.Collections;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using BeautifulDissolves;


/// <summary>
/// Unity calls OnTriggerEnter and OnTriggerExit only when one of the two colliders is a trigger and
/// at least one object has a Rigidbody, so the player object must meet that setup for any of this
/// class to react.
/// </summary>
public class story3 : MonoBehaviour
{

    public Transform player;
    public PlayerHealth playerhealth;
    public AudioSource playerAudio;
    public AudioSource audio2d;
    public AudioSource music;
    public AudioSource oldmanaudio;
    public AudioClip oldmanclip;
    public AudioClip player31;
    public AudioClip screams;
    public AudioClip playercantbegood;
    public AudioClip nabwelcome;
    public AudioClip nabdieclip;
    public AudioClip chainbreak;
    public AudioClip katiescream;
    public AudioClip playerkatie;
    public AudioClip playerfatmf;
    public AudioClip playerprettyred;

    public weaponswap ws;
    EnemyHealth eh;

    /// <summary>
    /// stonepos sets this to true for its whole two-second cycle, so Update does not start a second
    /// overlapping cycle on the same stone.
    /// </summary>
    bool stoneismoving;

    public TextMeshProUGUI checkpointhud;
    /// <summary>
    /// The six stones form an ordered chain: Update activates each stone when the one before it is
    /// destroyed, and destroying start2stone3 enables the boss health trigger.
    /// </summary>
    public GameObject start1stone1;
    public GameObject start1stone2;
    public GameObject start1stone3;
    public GameObject start2stone1;
    public GameObject start2stone2;
    public GameObject start2stone3;
    /// <summary>
    /// The start1 trigger turns field1 off. Update then turns fields 2 to 5 on and off as the
    /// stones are destroyed.
    /// </summary>
    public GameObject field1;
    public GameObject field2;
    public GameObject field3;
    public GameObject field4;
    public GameObject field5;
    public GameObject start1;
    public GameObject platcollider1end;
    public GameObject platcollider2end;
    public GameObject platcollider3end;
    public GameObject platcollider1start;
    public GameObject platcollider2start;
    public GameObject platcollider3start;
    public GameObject firespin1;
    public GameObject firespin2;
    public GameObject firespin3;
    public GameObject firespin4;

    /// <summary>
    /// These are the four points that stonepos teleports start2stone3 through, in order, half a
    /// second apart.
    /// </summary>
    public GameObject stonepos1;
    public GameObject stonepos2;
    public GameObject stonepos3;
    public GameObject stonepos4;

    public GameObject stonelightning;
    public GameObject nabstory3;

    /// <summary>
    /// Every spawn group starts inactive. Named triggers turn most of them on; spawns11 follows the
    /// first stone's destruction and spawns5 follows plat3start.
    /// </summary>
    public GameObject spawns1;
    public GameObject spawns11;
    public GameObject spawns2;
    public GameObject spawns3;
    public GameObject spawns4;
    public GameObject spawns41;
    public GameObject spawns42;
    public GameObject spawns5;

    public NavMeshAgent nabnav;
    public Animator nabanim;
    public EnemyHealth nabeh;
    public GameObject nabhealthtrigger;
    public nabstory3 ns3;
    public AudioSource nabaudio;
    public Rigidbody nabrb;
    public NPClookat nablookat;
    public GameObject nabdieobject;
    public GameObject nabgibs;

    public GameObject katies3;
    public AudioSource katies3audio;
    public NavMeshAgent katies3nav;
    public Rigidbody katierb;
    public GameObject nabstart;
    public katiestory3 ks3;
    public GameObject katieendpoint;

    /// <summary>
    /// Start overwrites this with the handler found on the object named "Manager". When it is null,
    /// achievement triggers are still consumed without unlocking anything.
    /// </summary>
    [Header("Steam Achievement")] 
    [SerializeField] private SteamHandler _steamHandler;

    public GameObject c21;
    public GameObject c22;
    public GameObject c23;
    public GameObject c24;
    public GameObject c25;

    public AudioClip hellokatie;
    public AudioClip cp21clip;
    public AudioClip cp22clip;
    public AudioClip cp23clip;
    public AudioClip cp24clip;
    public AudioClip cp25clip;
    public AudioClip endsong;
    public AudioClip dissolveclip;

    public GameObject lavaboss1;
    public GameObject lavaboss2;
    public GameObject lavaboss3;
    public GameObject lavaboss4;
    public GameObject lavaboss5;
    public GameObject playermodelS3;
    public GameObject playermodelS3DISSOLVE;
    public GameObject nabmodelS3DISSOLVE;

    public GameObject endcam;
    public GameObject mc;
    public FirstPersonController FPC;
    public CharacterController cc;
    public AudioSource endaudio;
    public AudioClip playersomethingshappening;
    public GameObject endlight;
    public GameObject hud;
    public AudioListener al;
    public GameObject credits;

    /// <summary>
    /// The ending fires these forward on the player dissolve model, and fires the nab set in
    /// reverse on the nab dissolve model.
    /// </summary>
    public Dissolve playerdissolve1;
    public Dissolve playerdissolve2;
    public Dissolve playerdissolve3;
    public Dissolve playerdissolve4;

    public Dissolve nabdissolve1;
    public Dissolve nabdissolve2;
    public Dissolve nabdissolve3;
    public Dissolve nabdissolve4;
    public Dissolve nabdissolve5;
    public GameObject soldierlegs;

    /// <summary>
    /// Deactivating an object does not make its reference compare equal to null, so Update's
    /// destruction checks stay false until something destroys these objects. A field left
    /// unassigned is null from the start, so Update treats it as already destroyed.
    /// </summary>
    void Awake ()
    {
        if (start1stone1 != null) { start1stone1.SetActive(false); }
        if (start1stone2 != null) { start1stone2.SetActive(false); }
        if (start1stone3 != null) { start1stone3.SetActive(false); }
        if (start2stone1 != null) { start2stone1.SetActive(false); }
        if (start2stone2 != null) { start2stone2.SetActive(false); }
        if (start2stone3 != null) { start2stone3.SetActive(false); }
        if (field2 != null) { field2.SetActive(false); }
        if (field3 != null) { field3.SetActive(false); }
        if (field4 != null) { field4.SetActive(false); }
        if (field5 != null) { field5.SetActive(false); }
        if (firespin1 != null) { firespin1.SetActive(false); }
        if (firespin2 != null) { firespin2.SetActive(false); }
        if (firespin3 != null) { firespin3.SetActive(false); }
        if (nabhealthtrigger != null) { nabhealthtrigger.SetActive(false); }
        if (nabdieobject != null) { nabdieobject.SetActive(false); }
        if (katies3 != null) { katies3.SetActive(false); }
        if (firespin4 != null) { firespin4.SetActive(false); }
        if (stonelightning != null) { stonelightning.SetActive(false); }
        if (nabstory3 != null) { nabstory3.SetActive(false); }
        if (spawns1 != null) { spawns1.SetActive(false); }
        if (spawns11 != null) { spawns11.SetActive(false); }
        if (spawns2 != null) { spawns2.SetActive(false); }
        if (spawns3 != null) { spawns3.SetActive(false); }
        if (spawns4 != null) { spawns4.SetActive(false); }
        if (spawns41 != null) { spawns41.SetActive(false); }
        if (spawns42 != null) { spawns42.SetActive(false); }
        if (spawns5 != null) { spawns5.SetActive(false); }
        if (platcollider1start != null) { platcollider1start.SetActive(false); }
        if (platcollider2start != null) { platcollider2start.SetActive(false); }
        if (platcollider3start != null) { platcollider3start.SetActive(false); }
        if (lavaboss1 != null) { lavaboss1.SetActive(false); }
        if (lavaboss2 != null) { lavaboss2.SetActive(false); }
        if (lavaboss3 != null) { lavaboss3.SetActive(false); }
        if (lavaboss4 != null) { lavaboss4.SetActive(false); }
        if (lavaboss5 != null) { lavaboss5.SetActive(false); }
        if (endcam != null) { endcam.SetActive(false); }
        if (endlight != null) { endlight.SetActive(false); }
        if (katieendpoint != null) { katieendpoint.SetActive(false); }
        if (playermodelS3 != null) { playermodelS3.SetActive(false); }
        if (playermodelS3DISSOLVE != null) { playermodelS3DISSOLVE.SetActive(false); }
        if (nabmodelS3DISSOLVE != null) { nabmodelS3DISSOLVE.SetActive(false); }
        if (credits != null) { credits.SetActive(false); }
    }

    void Start ()
    {
        // This runs after Awake and before the first Update, and replaces any handler assigned in
        // the inspector.
        _steamHandler = GameObject.Find("Manager").GetComponent<SteamHandler>();
    }

    /// <summary>
    /// Each name is tested with its own if rather than else-if, so a single collider could match
    /// more than one case. Most one-shot triggers destroy the collider they were entered through so
    /// they cannot fire a second time.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Checkpoint")
        {
            // The text stays until a cp coroutine, started when the player leaves a checkpoint,
            // clears it five seconds later.
            if (checkpointhud != null) { checkpointhud.text = "Checkpoint"; }
        }

        // Checkpoint triggers are not destroyed, so entering one again only re-activates a group
        // that is already active.
        if(other.gameObject.name == "checkpoint21") { if (spawns1 != null) {spawns1.SetActive(true);} }
        if(other.gameObject.name == "checkpoint22") { if (spawns2 != null) {spawns2.SetActive(true);} }
        if(other.gameObject.name == "checkpoint23") { if (spawns3 != null) {spawns3.SetActive(true);} }
        if(other.gameObject.name == "checkpoint24") { if (spawns4 != null) {spawns4.SetActive(true);} }

        // Calling Stop before swapping the clip makes the new track start from its beginning. The
        // trigger is destroyed even when music or the clip is unset, so the change is tried only
        // once.
        if (other.gameObject.name == "cpmusic21") 
        {
			if(music != null && cp21clip != null)
    			{
    				music.Stop();
			    	music.clip = cp21clip;
    				music.Play();
    			}
            Destroy(other.gameObject, 0);
        }

        if (other.gameObject.name == "cpmusic22") 
        {
			if(music != null && cp22clip != null)
    			{
    				music.Stop();
			    	music.clip = cp22clip;
    				music.Play();
    			}
            Destroy(other.gameObject, 0);
        }

        if (other.gameObject.name == "cpmusic23") 
        {
			if(music != null && cp23clip != null)
    			{
    				music.Stop();
			    	music.clip = cp23clip;
    				music.Play();
    			}
            Destroy(other.gameObject, 0);
        }

        if (other.gameObject.name == "cpmusic24") 
        {
			if(music != null && cp24clip != null)
    			{
    				music.Stop();
			    	music.clip = cp24clip;
    				music.Play();
    			}
            Destroy(other.gameObject, 0);
        }

        if (other.gameObject.name == "cpmusic25") 
        {
            if(music != null && cp25clip != null)
    			{
    				music.Stop();
			    	music.clip = cp25clip;
    				music.Play();
    			}
            Destroy(other.gameObject, 0);
        }

        // Each achievement trigger is destroyed whether or not a handler exists, so a missed
        // unlock is not retried in this run.
        if (other.gameObject.name == "a30")
        {
            if (_steamHandler != null)
            {
                _steamHandler.UnlockAchievement(SteamHandler.Achievements.a30);
            }
            
            Destroy(other.gameObject, 0);
        }

        if (other.gameObject.name == "a31")
        {
            if (_steamHandler != null)
            {
                _steamHandler.UnlockAchievement(SteamHandler.Achievements.a31);
            }

            if(playerAudio != null && playerfatmf != null) { playerAudio.PlayOneShot(playerfatmf, 1f); }
            Destroy(other.gameObject, 0);
        }

        if (other.gameObject.name == "a32")
        {
            if (_steamHandler != null)
            {
                _steamHandler.UnlockAchievement(SteamHandler.Achievements.a32);
            }
            
            Destroy(other.gameObject, 0);
        }

        if (other.gameObject.name == "a33")
        {
            if (_steamHandler != null)
            {
                _steamHandler.UnlockAchievement(SteamHandler.Achievements.a33);
            }
            
            Destroy(other.gameObject, 0);
        }

        if (other.gameObject.name == "a34")
        {
            if (_steamHandler != null)
            {
                _steamHandler.UnlockAchievement(SteamHandler.Achievements.a34);
            }
            
            Destroy(other.gameObject, 0);
        }

        if (other.gameObject.name == "a35")
        {
            if (_steamHandler != null)
            {
                _steamHandler.UnlockAchievement(SteamHandler.Achievements.a35);
            }
            
            Destroy(other.gameObject, 0);
        }

        if (other.gameObject.name == "a36")
        {
            if (_steamHandler != null)
            {
                _steamHandler.UnlockAchievement(SteamHandler.Achievements.a36);
            }
            
            Destroy(other.gameObject, 0);
        }

        if (other.gameObject.name == "a37")
        {
            if (_steamHandler != null)
            {
                _steamHandler.UnlockAchievement(SteamHandler.Achievements.a37);
            }
            
            Destroy(other.gameObject, 0);
        }

        // The ammo counts are assigned, not added, so any carried amount is replaced: for example,
        // 40 in ammo2 becomes 150. These are static fields, so the new values are shared by every
        // instance of those shooting classes.
        if(other.gameObject.name == "cantbegood") 
        {
            if(playerAudio != null && playercantbegood != null) { playerAudio.PlayOneShot(playercantbegood, 1f); }
            if(audio2d != null && screams != null) { audio2d.PlayOneShot(screams, 1f); }

            if (_steamHandler != null)
            {
                _steamHandler.UnlockAchievement(SteamHandler.Achievements.a29);
            }

            PlayerShooting2.ammo2 = 150;
            PlayerShooting3.ammo3 = 150;
            PlayerShooting4.ammo4 = 10;
            PlayerShooting5.ammo5 = 200;
            PlayerShooting6.ammo6 = 100;
            Destroy(other.gameObject, 0);
        }
        

        if(other.gameObject.name == "prettyred") 
        {
            if(playerAudio != null && playerprettyred != null) { playerAudio.PlayOneShot(playerprettyred, 1f); }
            Destroy(other.gameObject, 0);
        }

        if(other.gameObject.name == "spawns41start") {if (spawns41 != null) { spawns41.SetActive(true);}}
        if(other.gameObject.name == "spawns42start") {if (spawns42 != null) { spawns42.SetActive(true);}}

        // This starts the opening. oldmanwait runs alongside it and swaps the weapons 42 seconds
        // later, while the first stone appears and field2 replaces field1. The trigger collider is
        // not destroyed here; only the start1 object is deactivated.
        if (other.gameObject.name == "start1")
        {
            if (oldmanaudio != null && oldmanclip != null) { oldmanaudio.PlayOneShot(oldmanclip, 1f); }
            StartCoroutine(oldmanwait());
            if (start1 != null) { start1.SetActive(false);}
            if (start1stone1 != null) { start1stone1.SetActive(true);}
            if(playerAudio != null && player31 != null) { playerAudio.PlayOneShot(player31, 1f); }
            if (field1 != null) { field1.SetActive(false);}
            if (field2 != null) { field2.SetActive(true);}
            if (spawns1 != null) { spawns1.SetActive(true);}
        }

        // Destroy removes the object held in the nabstart field rather than other.gameObject. Once
        // it is gone, Update's nabstart block runs on later frames and starts the stone cycle and
        // the boss attacks.
        if(other.gameObject.name == "nabstart")
        {
            StartCoroutine(playkatie());
            Destroy(nabstart, 0);
        }

        if (other.gameObject.name == "a38")
        {
            if (_steamHandler != null)
            {
                _steamHandler.UnlockAchievement(SteamHandler.Achievements.a38);
            }
            Destroy(other.gameObject, 0);
        }

        // Update enables this trigger after start2stone3 is destroyed. Health is set to 25000 only
        // when both references exist; otherwise the trigger survives and is checked again on every
        // later entry.
        if (other.gameObject.name == "nabhealthtrigger")
        {
            if (nabstory3 != null && nabeh != null) 
            {
                nabeh.currentHealth = 25000;
                Destroy(other.gameObject, 0);
            }
        }

        // Playing the clip and starting katieon in the same step begins the ending while the death
        // line is heard.
        if(other.gameObject.name == "nabdieclip") 
        {
            if(nabaudio != null && nabdieclip != null) {nabaudio.PlayOneShot(nabdieclip, 1f);}
            StartCoroutine(katieon());
            Destroy(other.gameObject, 0);
        }

        // Each platform's bosses and fire spinner come on here. Update removes the matching end
        // collider and spinner only after all of that platform's bosses are destroyed.
        if (other.gameObject.name == "plat1start")
        {
            if (lavaboss1 != null) { lavaboss1.SetActive(true);}
            if (firespin1 != null) { firespin1.SetActive(true);}
            if (platcollider1start != null) { platcollider1start.SetActive(true);}
            Destroy(other.gameObject, 0);
        }

        if (other.gameObject.name == "plat2start")
        {
            if (lavaboss2 != null) { lavaboss2.SetActive(true);}
            if (lavaboss3 != null) { lavaboss3.SetActive(true);}
            if (firespin2 != null) { firespin2.SetActive(true);}
            if (platcollider2start != null) { platcollider2start.SetActive(true);}
            Destroy(other.gameObject, 0);
        }

        if (other.gameObject.name == "plat3start")
        {
            if (lavaboss4 != null) { lavaboss4.SetActive(true);}
            if (lavaboss5 != null) { lavaboss5.SetActive(true);}
            if (firespin3 != null) { firespin3.SetActive(true);}
            if (platcollider3start != null) { platcollider3start.SetActive(true);}
            if (spawns5 != null) {spawns5.SetActive(true);}
            Destroy(other.gameObject, 0);
        }
    }

    
    /// <summary>
    /// Worked timeline measured from this call: at 0 s the music switches and the player's view and
    /// control are removed; at 8 s the chains break; at 10 s Katie walks to the endpoint and
    /// Dissolvestart begins. At 16 s a voice line plays, at 20.5 s the music stops, at 21 s the
    /// player dissolves, at 26 s nab reverse-dissolves, at 35 s the greeting plays, and at 39.5 s
    /// the credits appear.
    /// </summary>
    IEnumerator katieon()
    {
        if (music != null && endsong != null)
        {
            music.Stop();
            music.clip = endsong;
            music.Play();
        }

        // Removing the listener, HUD and main camera object and disabling the controllers leaves
        // endcam as the active view. Destroy with zero delay takes effect at the end of the frame,
        // so the order of these calls within the frame does not matter.
        if (al !=null) {Destroy(al, 0f);}
        if (ws != null) {ws.enabled = false;}
        if (hud != null){ Destroy(hud, 0f);}
        if (endlight != null){ endlight.SetActive(true);}
        if (playermodelS3 != null) { playermodelS3.SetActive(true); }
        if (mc != null) {Destroy(mc, 0);}
        if (endcam != null) {endcam.SetActive(true);}
        if (FPC != null) {FPC.enabled = false;}
        if (cc != null) {cc.enabled = false;}
        if (soldierlegs != null) {Destroy(soldierlegs, 0f);}

        yield return new WaitForSeconds(8);

        if (katies3audio != null && chainbreak != null) {katies3audio.PlayOneShot(chainbreak, 1f);}
        // The rigidbody is released to physics when the chains break, then made kinematic again
        // once the NavMeshAgent takes over the movement.
        if (katies3 != null && katierb != null) {katierb.isKinematic = false;}
        if (katieendpoint != null){katieendpoint.SetActive(true);}

        yield return new WaitForSeconds(2);

        if (katies3 != null && katies3nav != null) {katies3nav.enabled = true; katies3nav.SetDestination(katieendpoint.gameObject.transform.position);}
        if (katies3 != null && ks3 != null) {ks3.katieanim.SetTrigger("Move");}
        if (katies3 != null && katierb != null) {katierb.isKinematic = true;}

        StartCoroutine(Dissolvestart());
    }

    /// <summary>
    /// Dissolvestart starts this at 16 s into the ending. It stops the music 4.5 s later, at 20.5
    /// s, half a second before the player dissolve begins.
    /// </summary>
    IEnumerator dissolveenum()
    {
            yield return new WaitForSeconds(4.5f);
            if (music != null){music.Stop();}
            if(endaudio != null) {endaudio.PlayOneShot(dissolveclip, 1f);}
    }
    
    /// <summary>
    /// Dissolvestart runs 10 s after katieon begins. Its own 6 s and 5 s waits place the voice line
    /// at 16 s and the swap to the dissolve model at 21 s.
    /// </summary>
    public IEnumerator Dissolvestart()
    {
            yield return new WaitForSeconds(6);
            if(endaudio != null) {endaudio.PlayOneShot(playersomethingshappening, 1f);}
            StartCoroutine(dissolveenum());
            yield return new WaitForSeconds(5);
            // The plain model is hidden before the dissolve copy is shown, so the two never appear
            // together.
            if (playermodelS3 != null) { playermodelS3.SetActive(false); }
            
            if (playermodelS3DISSOLVE != null) { playermodelS3DISSOLVE.SetActive(true); }

            playerdissolve1.TriggerDissolve();
            playerdissolve2.TriggerDissolve();
            playerdissolve3.TriggerDissolve();
            playerdissolve4.TriggerDissolve();
            StartCoroutine(Dissolvereverse());
    }

    /// <summary>
    /// Dissolvereverse starts this at 26 s into the ending, so the greeting plays at 35 s.
    /// </summary>
    IEnumerator hello() 
    {
        yield return new WaitForSeconds(9);
        if(endaudio != null && hellokatie != null) {endaudio.PlayOneShot(hellokatie, 1f);}
    }

    /// <summary>
    /// The nab dissolve model appears at 26 s. The camera and model are removed, and the credits
    /// shown, 13.5 s later at 39.5 s.
    /// </summary>
    public IEnumerator Dissolvereverse()
    {
            yield return new WaitForSeconds(5);
            if (nabmodelS3DISSOLVE != null) { nabmodelS3DISSOLVE.SetActive(true); }
            StartCoroutine(hello());
            nabdissolve1.TriggerReverseDissolve();
            nabdissolve2.TriggerReverseDissolve();
            nabdissolve3.TriggerReverseDissolve();
            nabdissolve4.TriggerReverseDissolve();
            nabdissolve5.TriggerReverseDissolve();

            yield return new WaitForSeconds(13.5f);

            if(endcam != null) {Destroy(endcam, 0f);}
            if(credits != null) {credits.SetActive(true);}
            if(nabmodelS3DISSOLVE != null) {Destroy(nabmodelS3DISSOLVE, 0f);}
    }
    

    /// <summary>
    /// The three voice lines are staggered: the welcome at 0 s, the scream at 3 s and the player's
    /// reply at 5 s, counted from entering nabstart.
    /// </summary>
    IEnumerator playkatie()
    {
        if(nabstory3 != null) {nabstory3.SetActive(true);}
        if(nabaudio != null && nabwelcome != null) {nabaudio.PlayOneShot(nabwelcome, 1f);}
        yield return new WaitForSeconds(3);
        if(katies3audio != null && katiescream != null) {katies3audio.PlayOneShot(katiescream, 1f);}
        yield return new WaitForSeconds(2);
        if(playerAudio != null && playerkatie != null) {playerAudio.PlayOneShot(playerkatie, 1f);}
    }

    /// <summary>
    /// After 42 s this hides weapon slots 1 to 6 and shows weapon7 and weapons7. ammo7 is added to
    /// rather than set, so 20 rounds become 320.
    /// </summary>
    IEnumerator oldmanwait()
    {
        yield return new WaitForSeconds(42);
        if (ws != null && ws.weapons1 != null) {ws.weapons1.SetActive(false);}
        if (ws != null && ws.weapons2 != null) {ws.weapons2.SetActive(false);}
        if (ws != null && ws.weapons3 != null) {ws.weapons3.SetActive(false);}
        if (ws != null && ws.weapons4 != null) {ws.weapons4.SetActive(false);}
        if (ws != null && ws.weapons5 != null) {ws.weapons5.SetActive(false);}
        if (ws != null && ws.weapons6 != null) {ws.weapons6.SetActive(false);}
        if (ws != null && ws.weapon7 != null) {ws.weapon7.SetActive(true);}
        if (ws != null && ws.weapons7 != null) {ws.weapons7.SetActive(true);}
        PlayerShooting7.ammo7 += 300;
    }

    /// <summary>
    /// Each exit starts its own cp coroutine. Leaving two checkpoints within five seconds schedules
    /// two clears, and the earlier clear can blank text set by the later entry.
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

        if (checkpointhud != null) {checkpointhud.text = string.Empty;}
        
    }

    /// <summary>
    /// None of these blocks use else-if, and their conditions stay true once an object is
    /// destroyed, so their SetActive calls repeat every frame. Order matters: once stones 1 and 2
    /// are both destroyed, the first block turns field3 on and the second turns it off in the same
    /// frame, leaving it off.
    /// </summary>
    void Update()
    {
        if (start1stone1 == null)
        {
                if(field2 != null) {field2.SetActive(false);}
                if(field3 != null) {field3.SetActive(true);}
                if(start1stone2 != null) {start1stone2.SetActive(true);}
                if (spawns11 != null) {spawns11.SetActive(true);}
        }

        if (start1stone2 == null)
        {
                if(field3 != null) {field3.SetActive(false);}
                if(field4 != null) {field4.SetActive(true);}
                if(start1stone3 != null) {start1stone3.SetActive(true);}
        }

        if (start1stone3 == null)
        {
               if(field4 != null){field4.SetActive(false);}
               if(field5 != null){field5.SetActive(true);}
               if(start2stone1 != null){start2stone1.SetActive(true);}
        }

        // Nothing here reacts to start2stone2 being destroyed. start2stone3 is activated instead
        // by the nabstart block below.
        if (start2stone1 == null)
        {
                if(field5 != null) {field5.SetActive(false);}
                if(start2stone2 != null) {start2stone2.SetActive(true);}
        }

        // This runs while start2stone3 is destroyed. It also enables nabhealthtrigger, which
        // raises nab's health when the player enters it.
        if (start2stone3 == null)
        {
            if (stonelightning != null) {Destroy(stonelightning, 0f);}
            if (nabhealthtrigger != null) {nabhealthtrigger.SetActive(true);}
        }

        // This block runs on every frame after nabstart is destroyed. A new stone cycle starts as
        // soon as the previous one clears stoneismoving, and each attack coroutine starts on any
        // frame where its ns3 flag reads false and nab still has health.
        if (nabstart == null)
        {
            if(start2stone3 != null && !stoneismoving) {start2stone3.SetActive(true); StartCoroutine(stonepos());}
            if(nabstory3 != null && ns3 != null && nabeh.currentHealth > 0 && !ns3.isthrowing1) {StartCoroutine(ns3.nabattack1());}
            if(nabstory3 != null && ns3 != null && nabeh.currentHealth > 0 && !ns3.isthrowing2) {StartCoroutine(ns3.nabattack2());}
            if (katies3 != null) {katies3.SetActive(true);}
            if (stonelightning != null) {stonelightning.SetActive(true);}
            if (firespin4 != null) {firespin4.SetActive(true);}
        }

        // Platforms 2 and 3 each wait for both of their bosses. If only one of lavaboss2 and
        // lavaboss3 is destroyed, the end collider and spinner stay.
        if (lavaboss1 == null)
        {
            if (platcollider1end != null) {Destroy(platcollider1end, 0f);}
            if (firespin1 != null) {Destroy(firespin1, 0f);}
        }

        if (lavaboss2 == null && lavaboss3 == null)
        {
            if (platcollider2end != null) {Destroy(platcollider2end, 0f);}
            if (firespin2 != null) {Destroy(firespin2, 0f);}
        }

        if (lavaboss4 == null && lavaboss5 == null)
        {
             if (platcollider3end != null) {Destroy(platcollider3end, 0f);}
             if (firespin3 != null) {Destroy(firespin3, 0f);}
        }

        // Nab's rigidbody is handed to physics with its rotation frozen, and its look-at is
        // disabled, so the body stops tracking the player before nabblowup removes it.
        if (nabeh != null && nabeh.currentHealth <= 0)
        {
            if (nabrb != null) {nabrb.freezeRotation = true; nabrb.isKinematic = false;}
            if (nablookat != null) {nablookat.enabled = false;}
            if (nabdieobject != null){nabdieobject.SetActive(true);}
            StartCoroutine(nabblowup());
        }
    }

    /// <summary>
    /// After 4 s, gibs are spawned at nab's position and rotation before nab is destroyed. The fire
    /// spinner is then cleared and the achievement unlocked.
    /// </summary>
    public IEnumerator nabblowup()
    {
        yield return new WaitForSeconds(4);
        
        if (nabstory3 != null && nabgibs != null)
        {
            GameObject gibs = (GameObject)Instantiate(nabgibs, nabstory3.transform.position, nabstory3.transform.rotation);
            Destroy(nabstory3, 0f);
        }
        
        if (firespin4 != null) {Destroy(firespin4, 0f);}

        if (_steamHandler != null)
        {
            _steamHandler.UnlockAchievement(SteamHandler.Achievements.a39);
        }
    }

    /// <summary>
    /// One cycle takes two seconds: the stone jumps to stonepos1 at 0.5 s, stonepos2 at 1.0 s,
    /// stonepos3 at 1.5 s and stonepos4 at 2.0 s. The flag is then cleared, so Update can start the
    /// next cycle on the following frame.
    /// </summary>
    IEnumerator stonepos()
    {
        stoneismoving = true;
        yield return new WaitForSeconds(0.5f);
        if (start2stone3 != null && stonepos1 != null) {start2stone3.transform.position = stonepos1.transform.position;}
        yield return new WaitForSeconds(0.5f);
        if (start2stone3 != null && stonepos2 != null) {start2stone3.transform.position = stonepos2.transform.position;}
        yield return new WaitForSeconds(0.5f);
        if (start2stone3 != null && stonepos3 != null) {start2stone3.transform.position = stonepos3.transform.position;}
        yield return new WaitForSeconds(0.5f);
        if (start2stone3 != null && stonepos4 != null) {start2stone3.transform.position = stonepos4.transform.position;}
        stoneismoving = false;
    }
}
