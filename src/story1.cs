/*
 * Runs a level's story sequence as a chain of stages. Awake hides every stage object,
 * OnTriggerEnter reacts to trigger volumes by their name or tag, and FixedUpdate watches stage
 * fields that turn null to switch on the next stage. Destruction is the handoff: a trigger branch
 * destroys its own volume, Unity then makes that field compare equal to null, and the matching
 * FixedUpdate block activates the next objects, spawns a door-open prefab at a lock and destroys
 * the lock. Coroutines add delayed dialogue, weapon grants and HUD clearing, Update turns katie
 * toward the player, and the last volume loads Scene2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class story1 : MonoBehaviour
{
    /// <summary>
    /// Cached from player in Awake. The weapon-grant branches and the npc1wait and npc4wait
    /// coroutines switch its weapon and weapons objects directly, so player has to carry a
    /// weaponswap component with all of them assigned.
    /// </summary>
    private weaponswap ws;  
    public GameObject player;
    public GameObject npc1s;
    public GameObject npc4s;
    public GameObject npc5naberiusattack;
    public GameObject npc9s;
    public GameObject npc9naberiusattack;
    public GameObject npc12s;
    public GameObject npc12naberiusattack;
    public GameObject npc15naberiusattack;
    public GameObject npc16naberiusattack;
    private PlayerHealth playerhealth;
    private CharacterController playercontrol;
    public GameObject katie;
    private Animator katieanim;
    /// <summary>
    /// Only stoppingDistance is changed, at the end of Hello2, once katie stops being turned by
    /// Update.
    /// </summary>
    private NavMeshAgent katienav;
    public AudioSource audio2d;
    /// <summary>
    /// Fetched in Awake from katie and from the npc objects. Most dialogue branches test both the
    /// source and the clip for null before PlayOneShot, so a missing source or clip just skips that
    /// line.
    /// </summary>
    private AudioSource katieaudio;
    private AudioSource npc1audio;
    private AudioSource npc4audio;
    private AudioSource npc9audio;
    private AudioSource npc12audio;
    public AudioClip playereatleadclip;
    public AudioClip playergobackclip;
    public AudioClip playersuckonclip;
    public AudioClip katiedontscaremeclip;
    public AudioClip katiekilltheseclip;
    public AudioClip katiefuckingcrazyclip;
    public AudioClip katielookbetterclip;
    public AudioClip katiekeepmovingclip;
    public AudioClip playeralwayswanted;
    public AudioClip playerblowholes;
    public AudioClip playercomeonkatie;
    /// <summary>
    /// Objects switched off after their katie line has played. The trigger names checked in
    /// OnTriggerEnter do not all match these field names, for example "katiedontscare" against
    /// katiedontscareme.
    /// </summary>
    public GameObject katiedontscareme;
    public GameObject katiekillthese;
    public GameObject katiefuckingcrazy;
    public GameObject katielookbetter;
    public GameObject katiekeepmoving;
    // checkpoint music
    public AudioSource music;
    public AudioClip cp1;
    public AudioClip cp2;
    public AudioClip cp3;
    public AudioClip cp4;
    public AudioClip cp5;
    public AudioClip cp6;
    public AudioClip cp7;
    /// <summary>
    /// Swapped in by the start16 branch rather than by a checkpoint volume.
    /// </summary>
    public AudioClip cp7end;
    public AudioClip bass2;
    /// <summary>
    /// Set when katie is revealed in the start2 branch and cleared by Hello2 twelve seconds later.
    /// While it is true, Update turns katie toward the player every frame.
    /// </summary>
    private bool katielookatplayer;
    /// <summary>
    /// Shows "Checkpoint" or "Loading". The Checkpoint text is cleared by cp(), and the Loading
    /// text is cleared when the player leaves a Loading volume.
    /// </summary>
    public TextMeshProUGUI checkpointhud;
    /// <summary>
    /// Hint line set by the runinfo, kickinfo and weapon4active branches. Exit events and infooff
    /// clear it.
    /// </summary>
    public TextMeshProUGUI info;
    /// <summary>
    /// Set by the basementtext volume and cleared in FixedUpdate once start15 reads null.
    /// </summary>
    public TextMeshProUGUI basement;
    public AudioSource playerAudio;
    /// <summary>
    /// Spawned at each tagged lamp that the start11, start1200 and start13 branches switch off.
    /// Each copy is destroyed 15 seconds later.
    /// </summary>
    public GameObject glassbreaklight; //breaking glass light prefab
    // start of game
    public AudioClip player0clip; //play when hit blue glowing cube
    // starting room
    public GameObject start1; //return to gun displacing the create and npc blocking the path
    /// <summary>
    /// Outside Awake, spawn groups are only ever switched on by this class, each one when its start
    /// object reads null.
    /// </summary>
    public GameObject spawns1;
    public GameObject door1lock; // door to locked room
    public GameObject door1open; // door opening animation prefab
    public AudioClip player1clip;   //play when unlocked door
    public AudioClip npc1clip;  //play when unlocked door
    // room 2
    public GameObject start2; //activate when touch gun + play instructions + npc introduction anim + play dialogue + start 3
    public GameObject spawns2;
    public GameObject door2lock; // door to locked room
    public GameObject door2open; // door opening animation prefab
    public AudioClip player2clip; // play door opening
    public AudioClip katie2clip; //katie introduction dialogue
    // room 3
    public GameObject start3; // + damage player + open door to start 4
    public GameObject spawns3;
    public GameObject signfall3; //animation 
    /// <summary>
    /// Set non-kinematic by the start3 branch so the sign falls under physics. Sign3 later freezes
    /// the first Rigidbody found under signfall3.
    /// </summary>
    public Rigidbody signfall3rb;
    public AudioClip signfall3clip;
    public AudioSource signfall3audio;
    public GameObject collider3; //before sign is destroyed, needs to be during sign falling thats why we add it here
    public GameObject bulletradiator3;
    public AudioClip player3clip; //play talking gun line
    // room 4
    public GameObject start4; //return to gun
    public GameObject spawns4;
    public GameObject weapon4active;
    public GameObject door4lock; // door to locked room
    public GameObject door4open; // door opening animation prefab
    public AudioClip player4clip; //play talking gun line
    public AudioClip npc4clip;
    // room 5
    public GameObject start5; //+ room 5 music
    public GameObject spawns5;
    public GameObject start501; // - player play line
    public GameObject start502; //- activate naberius attack anim
    public GameObject nabparticles5;
    public AudioClip player5clip; //play talking gun line
    // room eatlead gun
    public GameObject start6;
    public GameObject spawns6;
    public GameObject start601; // + enemy releases bullet + play boss line1 + open door 601 + play boss line2
    public GameObject start601force; //stop any moving
    public GameObject start601ledge;
    public GameObject start601dead2; //blocking path activate
    public GameObject start601bullet; //bullet activate
    /// <summary>
    /// Only this component is destroyed, five seconds after start601. The start601dead2 object
    /// stays in the scene without it.
    /// </summary>
    public BoxCollider start601dead2collider;
    public GameObject door6lock; // door to locked room
    public GameObject door6open; // door opening animation prefab
    public GameObject start701; // - bullets stop
    public GameObject start702; // - open door7
    public GameObject start703; // - spawning bullets stop
    public GameObject spawns703; // - spawning bullets activate (with 30 sec timer)
    public GameObject weapon5active; // activate "think kitty when she sleeps" after clearing room 7
    //room 7 + 8
    public GameObject door7lock; // door to locked room
    public GameObject door7open; // door opening animation prefab
    public GameObject door8lock; // door to locked room
    public GameObject door8open; // door opening animation prefab
    public GameObject start801; // - + doors open
    public GameObject start802; // - + not
    public GameObject start803; // - + doors move down
    public GameObject start804; // - + npc kill player
    public GameObject spawns801; //red
    public GameObject spawns802; //blue
    public GameObject spawns803; //green
    public GameObject spawns804; //orange
    // npcs last use and save
    public GameObject door9lock; // door to locked room
    public GameObject door9open; // door opening animation prefab
    public GameObject start9; //naberius dies + return to npc + play dialogue
    public GameObject nabparticles9;
    public GameObject start901; // + achievement{anime} - activate 902,903,804
    public GameObject start902; // + spawns to activate + deactivate 901,903,904 - activate second attacker npc + delay
    public GameObject start903; // + spawns to activate + deactivate 901,902,905 -  activate second attacker npc + delay
    public GameObject start904; //+ achievement - activate 905 + play dialogue 
    public GameObject start905; //+ achievement - activate 10 + activate last npc kill 
    public GameObject spawns9; //spawns to activate
    public GameObject spawns902;
    public GameObject spawns903;
    public GameObject spawns905;
    public AudioClip player9clip;
    public AudioClip npc9clip;
    // last use battle
    public GameObject start10; //play boss npc line + activate room lamp
    public GameObject spawns10;
    public GameObject playereatlead; //dialogue
    public GameObject door10lock; // door to locked room
    public GameObject door10open; // door opening animation prefab
    public GameObject door10opener; //bullet ignites lock then battle needs to start
    //room 11
    public GameObject start11; // play dialogue + final boss spawns + door opening + music
    /// <summary>
    /// Replaced at run time by the tag search in the start11 branch, so whatever the Inspector
    /// holds here is overwritten before it is iterated.
    /// </summary>
    public GameObject[] start11lamp2s;
    /// <summary>
    /// Switched on before the tag search, so tagged lamps under these bases become active and can
    /// be found.
    /// </summary>
    public GameObject[] start11lamp2base;
    public GameObject door11lock; // door to locked room
    public GameObject door11open; // door opening animation prefab
    public GameObject start1101; // + play npc line
    public AudioClip nabS111;
    public GameObject start1102;
    public GameObject spawns1102; //blue + red spawns + new bad door opening
    public GameObject start1103; //activate left and right spawns and bad door opening
    // room 12
    public GameObject start12; // npcs attck naberius - npc line - + naberius line + open room door
    public AudioClip NPC12clip;
    public AudioClip player12clip;
    /// <summary>
    /// Overwritten by the "start12" tag search in the start1200 branch, in the same way as
    /// start11lamp2s.
    /// </summary>
    public GameObject[] start12lamp1s;
    public GameObject[] start12lamp1base;
    public GameObject spawns1201;
    public GameObject spawns1203;
    public GameObject start1200;
    public GameObject start1201; //spawns
    public GameObject start1202;
    public GameObject start1203;
    public GameObject start1204;
    public AudioClip player12npcclip;
    public GameObject weapon6active; //pish present
    public GameObject nabparticles12;
    // room 13 
    public GameObject start13; //light bulb spawns and lamp off - step razor - play boss love line - move on
    /// <summary>
    /// Overwritten by the "start13" tag search in the start13 branch.
    /// </summary>
    public GameObject[] start13lamp1s;
    public GameObject[] start13lamp1base;
    public GameObject door13lock; // door to locked room
    public GameObject door13open; // door opening animation prefab
    public GameObject start1301; // + npcs line - open door 14
    public GameObject start1302; // + + -invis wall bad door move to side
    public GameObject start1303; // - + voice lines + condider gameover 
    public GameObject start1304; //- enables q escape button
    public GameObject playergoback; //player line
    public GameObject spawns1301;
    public GameObject gettobasementtext;
    // room 14
    public GameObject door14open; // door opening animation prefab
    public GameObject door14lock; // door to locked room
    public GameObject start14; // + spawns when player moves into the room
    public GameObject spawns14;
    public GameObject spawns1401;
    public GameObject spawns1402;   //spawns actviate on untrigger invisible bad door
    public GameObject spawns1403;   //spawns activate and good door closes behind player
    public GameObject start1401; //bullets + bullet spawn
    public GameObject start1402;  //bullets 
    public GameObject start1403; //+ required to cd skip hold or not
    // room 15
    public GameObject door15open; // door opening animation prefab
    public GameObject door15lock; // door to locked room
    public GameObject start15; //door closes    katie jumps down screen shakes npc come on dialogue
    public GameObject spawns15;
    public GameObject start15nab; //katie sees - nab scream - npc screams - nab spawns laser bullets - nab scream die - outro watch stinger
    public GameObject spawns1501;
    public GameObject spawns1502;
    public GameObject spawns1504;
    public GameObject start1501; //necessary stands on light house near to see cutscene about katie jumping down
    public GameObject start1502; //invis wall
    public GameObject start1503; //appear stinger npc boss frozen
    public GameObject start1504; //play npc screams achievement
    public GameObject playersuckon; //lines int room15
    public GameObject nabparticles15;
    public GameObject nabparticles16;
    //room 16 
    public GameObject start16; //katie line + wall opens goal at table (wall opens later as well)
    public GameObject start16nab; //- nab 16 (and 161 if it is missing)
    public GameObject spawns16; //bosses
    public GameObject spawns1601;
    public GameObject start1601; //naberius dont die/bleed/teleport - table doesnt move || bullets && door opening (no closing)
    public GameObject start1602; //invis wall - spawn npc boss - naberius 16 (if either lights disapear npcs lines) 
    public GameObject start1603; //stand on lighthouse - naberius die - health raise to 100 - boss npc die - boss died screen - katie npc come out
    public GameObject start16force;
    public GameObject door16open; // door opening animation prefab
    public GameObject door16lock; // door to locked room
    public GameObject door161open; // door opening animation prefab
    public GameObject door161lock; // door to locked room
    public GameObject katiestart16; //immortal katie to speak 
    public AudioSource katiestart16audio;
    public AudioClip katiestart16clip;
    public GameObject naberiusstart16;
    public AudioSource naberiusstart16audio;
    public AudioClip naberiusstart16clip;
    public GameObject nabparticles16end;
    public GameObject start16gateway;
    public GameObject door17open; // door opening animation prefab
    public GameObject door17lock; // door to locked room
    //steam
    private SteamHandler _steamHandler;


    /// <summary>
    /// Caches components and hides every stage object before the first frame. After that, only the
    /// activations in OnTriggerEnter and FixedUpdate can reveal a stage, one link at a time.
    /// </summary>
    private void Awake()
    {
        
        // This runs before the player null check below, so player has to be assigned. npc1s,
        // npc4s, npc9s and npc12s are also read without checks.
        ws = player.GetComponent<weaponswap>();
        katielookatplayer = false;
        npc1audio = npc1s.GetComponent<AudioSource>();
        npc4audio = npc4s.GetComponent<AudioSource>();
        npc9audio = npc9s.GetComponent<AudioSource>();
        npc12audio = npc12s.GetComponent<AudioSource>();
        if (player != null)
        {
            playerhealth = player.GetComponent<PlayerHealth>();
            playercontrol = player.GetComponent<CharacterController>();
        }
        // katienav, katieanim and katieaudio stay null when katie is unassigned. Hello2 is only
        // started from a branch that has checked katie.
        if (katie != null)
        {
            katienav = katie.GetComponent<NavMeshAgent>();
            katieanim = katie.GetComponent<Animator>();

            katieaudio = katie.GetComponent<AudioSource>();
        }

        // Every hide below is null-guarded, so an empty Inspector field is skipped here. An empty
        // stage field also reads as null in FixedUpdate, which then treats that stage as already
        // finished.
        if (start1 != null)         //start 1
            start1.SetActive(false);
        if (spawns1 != null)
            spawns1.SetActive(false);
        // room 2
        if (start2 != null)
            start2.SetActive(false);
        if (spawns2 != null)
            spawns2.SetActive(false);
        // room 3
        if (start3 != null)
            start3.SetActive(false);
        if (spawns3 != null)
            spawns3.SetActive(false);
        // room 4
        if (start4 != null)
            start4.SetActive(false);
        if (spawns4 != null)
            spawns4.SetActive(false);
        // The dynamite pickup stays hidden until the start3 branch shows it.
        if (weapon4active != null)
            weapon4active.SetActive(false);
        // room 5
        if (start5 != null)     //start 5
            start5.SetActive(false);
        // Shown when start6 reads null. Its removal is later one of the four conditions for door7.
        if (weapon5active != null)
            weapon5active.SetActive(false);
        if (spawns5 != null)
            spawns5.SetActive(false);
        if (start501 != null)
            start501.SetActive(false);
        if (start502 != null)    //start 502
            start502.SetActive(false);
        // Shown only by the start502 branch, which also schedules its destruction.
        if (nabparticles5 != null)
            nabparticles5.SetActive(false);
        if (npc5naberiusattack != null)
            npc5naberiusattack.SetActive(false);
        // room eatlead gun
        if (start6 != null)
            start6.SetActive(false);
        if (spawns6 != null)
            spawns6.SetActive(false);
        if (start601 != null)
            start601.SetActive(false);
        if (start601force != null)
            start601force.SetActive(false);
        if (start601ledge != null)
            start601ledge.SetActive(false);
        if (start601bullet != null)
            start601bullet.SetActive(false);
        if (start601dead2 != null)     //start 601dead2
            start601dead2.SetActive(false);
        // These three objects are shown when start6 reads null. Together with weapon5active, they
        // are also the completion flags that open door7.
        if (start701 != null)
            start701.SetActive(false);
        if (start702 != null)
            start702.SetActive(false);
        if (start703 != null)
            start703.SetActive(false);
        if (spawns703 != null)
            spawns703.SetActive(false);
        //room 8
        if (start801 != null)
            start801.SetActive(false);
        if (start802 != null)
            start802.SetActive(false);
        if (start803 != null)
            start803.SetActive(false);
        if (start804 != null)
            start804.SetActive(false);
        // Each colored group is tied to one of start801 to start804 and starts when that object is
        // gone.
        if (spawns801 != null)
            spawns801.SetActive(false);
        if (spawns802 != null)
            spawns802.SetActive(false);
        if (spawns803 != null)
            spawns803.SetActive(false);
        if (spawns804 != null)
            spawns804.SetActive(false);
        // npcs last use and save
        if (start9 != null)
            start9.SetActive(false);
        if (spawns9 != null)
            spawns9.SetActive(false);
        if (nabparticles9 != null)
            nabparticles9.SetActive(false);
        if (npc9naberiusattack != null)
            npc9naberiusattack.SetActive(false);
        if (start901 != null)
            start901.SetActive(false);
        if (start902 != null)
            start902.SetActive(false);
        if (start903 != null)
            start903.SetActive(false);
        if (start904 != null)
            start904.SetActive(false);
        if (start905 != null)
            start905.SetActive(false);
        if (spawns902 != null)
            spawns902.SetActive(false);
        if (spawns903 != null)
            spawns903.SetActive(false);
        if (spawns905 != null)
            spawns905.SetActive(false);
        // last use battle
        if (start10 != null)
            start10.SetActive(false);
        if (spawns10 != null)
            spawns10.SetActive(false);
        // Shown when start10 reads null and destroyed nine seconds after that.
        if (door10opener != null)
            door10opener.SetActive(false);
        // room 11
        if (start11 != null)
            start11.SetActive(false);
        if (start1101 != null)
            start1101.SetActive(false);
        if (start1102 != null)
            start1102.SetActive(false);
        if (spawns1102 != null)
            spawns1102.SetActive(false);
        if (start1103 != null)
            start1103.SetActive(false);
        // room 12
        if (start12 != null)
            start12.SetActive(false);
        if (spawns1201 != null)
            spawns1201.SetActive(false);
        if (spawns1203 != null)
            spawns1203.SetActive(false);
        if (start1200 != null)
            start1200.SetActive(false);
        if (start1201 != null)
            start1201.SetActive(false);
        if (start1202 != null)
            start1202.SetActive(false);
        if (start1203 != null)
            start1203.SetActive(false);
        if (start1204 != null)
            start1204.SetActive(false);
        if (weapon6active != null)
            weapon6active.SetActive(false);
        if (nabparticles12 != null)
            nabparticles12.SetActive(false);
        if (npc12naberiusattack != null)
            npc12naberiusattack.SetActive(false);
        // room 13
        if (start13 != null)
            start13.SetActive(false);
        if (start1301 != null)
            start1301.SetActive(false);
        if (start1302 != null)
            start1302.SetActive(false);
        if (start1303 != null)
            start1303.SetActive(false);
        if (start1304 != null)
            start1304.SetActive(false);
        if (gettobasementtext != null)
            gettobasementtext.SetActive(false);
        if (spawns1301 != null)
            spawns1301.SetActive(false);
        // room 14
        if (start14 != null)
            start14.SetActive(false);
        if (spawns14 != null)
            spawns14.SetActive(false);
        if (spawns1401 != null)
            spawns1401.SetActive(false);
        if (spawns1402 != null)
            spawns1402.SetActive(false);
        if (spawns1403 != null)
            spawns1403.SetActive(false);
        if (start1401 != null)
            start1401.SetActive(false);
        if (start1402 != null)
            start1402.SetActive(false);
        if (start1403 != null)
            start1403.SetActive(false);
        // room 15
        if (start15 != null)
            start15.SetActive(false);
        if (start15nab != null)
            start15nab.SetActive(false);
        if (spawns15 != null)
            spawns15.SetActive(false);
        if (spawns1501 != null)
            spawns1501.SetActive(false);
        if (spawns1502 != null)
            spawns1502.SetActive(false);
        if (spawns1504 != null)
            spawns1504.SetActive(false);
        if (start1501 != null)
            start1501.SetActive(false);
        if (start1502 != null)
            start1502.SetActive(false);
        if (start1503 != null)
            start1503.SetActive(false);
        if (start1504 != null)
            start1504.SetActive(false);
        if (nabparticles15 != null)
            nabparticles15.SetActive(false);
        if (npc15naberiusattack != null)
            npc15naberiusattack.SetActive(false);
        //room 16 
        if (nabparticles16 != null)
            nabparticles16.SetActive(false);
        if (npc16naberiusattack != null)
            npc16naberiusattack.SetActive(false);
        if (start16 != null)
            start16.SetActive(false);
        if (start16nab != null)
            start16nab.SetActive(false);
        if (spawns16 != null)
            spawns16.SetActive(false);
        if (spawns1601 != null)
            spawns1601.SetActive(false);
        if (start1601 != null)
            start1601.SetActive(false);
        if (start1602 != null)
            start1602.SetActive(false);
        if (start1603 != null)
            start1603.SetActive(false);
        if (start16force != null)
            start16force.SetActive(false);
        if (katiestart16 != null)
            katiestart16.SetActive(false);
        if (naberiusstart16 != null)
            naberiusstart16.SetActive(false);
        if (nabparticles16end != null)
            nabparticles16end.SetActive(false);
        if (start16gateway != null)
            start16gateway.SetActive(false);
    }

    /// <summary>
    /// A Manager object has to be active when Start runs. GameObject.Find returns null otherwise,
    /// and GetComponent would then be called on null.
    /// </summary>
    private void Start()
    {
        _steamHandler = GameObject.Find("Manager").GetComponent<SteamHandler>();
    }

    /// <summary>
    /// Each branch is a separate if, so one collider can match a tag branch and a name branch in
    /// the same call. Destroy with zero seconds waits until the end of the frame, so
    /// other.gameObject stays readable for the later checks in this call. Branches that destroy
    /// their volume fire once. Branches that only set text or deactivate a different object may
    /// fire again on the next entry.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        // Only mutes here. OnTriggerExit unmutes the music when the player leaves the NPC volume.
        if (other.gameObject.tag == "NPC") //mute music during npc lines
        {
            if (music != null)
                music.mute = true;
        }
        if (other.gameObject.tag == "Bass2")
        {
            // PlayOneShot layers bass2 over whatever clip is playing instead of replacing it.
            if (music != null && bass2 != null)
                music.PlayOneShot(bass2, 1f);
            Destroy(other.gameObject,0f);
        }
        //music checkpoint audios
        if (other.gameObject.name == "cp1music")
        {
            if (music != null && cp1 != null)
            {
                music.Stop();
                music.clip = cp1;
                music.Play();
            }
            Destroy(other.gameObject, 0f);
        }
        if (other.gameObject.name == "cp2music")
        {
            if (music != null && cp2 != null)
            {
                music.Stop();
                music.clip = cp2;
                music.Play();
            }
            Destroy(other.gameObject, 0f);
        }
        if (other.gameObject.name == "cp3music")
        {
            if (music != null && cp3 != null)
            {
                music.Stop();
                music.clip = cp3;
                music.Play();
            }
            Destroy(other.gameObject, 0f);
        }
        if (other.gameObject.name == "cp4music")
        {
            if (music != null && cp4 != null)
            {
                music.Stop();
                music.clip = cp4;
                music.Play();
            }
            Destroy(other.gameObject, 0f);
        }
        if (other.gameObject.name == "cp5music")
        {
            if (music != null && cp5 != null)
            {
                music.Stop();
                music.clip = cp5;
                music.Play();
            }
            Destroy(other.gameObject, 0f);
        }
        if (other.gameObject.name == "cp6music")
        {
            if (music != null && cp6 != null)
            {
                music.Stop();
                music.clip = cp6;
                music.Play();
            }
            Destroy(other.gameObject, 0f);
        }
        if (other.gameObject.name == "cp7music")
        {
            if (music != null && cp7 != null)
            {
                music.Stop();
                music.clip = cp7;
                music.Play();
            }
            Destroy(other.gameObject, 0f);
        }
        // start of game
        if (other.gameObject.name == "start0")
        {
            if (playerAudio != null && player0clip != null)
            {
                playerAudio.PlayOneShot(player0clip, 1f);
            }
            if (start1 != null)
                start1.SetActive(true);
            if (spawns1 != null)
                spawns1.SetActive(true);
            if (_steamHandler != null)
                _steamHandler.UnlockAchievement(SteamHandler.Achievements.a1);
            Destroy(other.gameObject, 0f);
        }
        // starting room
        if (other.gameObject.name == "runinfo")
        {
            if (info != null)
                info.text = "Press and hold Run(default LeftShift) to run";
        }
        // The volume is not destroyed here. katiedontscareme is switched off only when both
        // katieaudio and the clip exist, so without them nothing is turned off.
        if (other.gameObject.name == "katiedontscare")
        {
            if (katieaudio != null && katiedontscaremeclip != null)
            {
                katieaudio.PlayOneShot(katiedontscaremeclip, 1f);
                if (katiedontscareme != null)
                    katiedontscareme.SetActive(false);
            }
        }
        // a9 is unlocked on each entry, whether or not the line played.
        if (other.gameObject.name == "katiekillthese")
        {
            if (katieaudio != null && katiekilltheseclip != null)
            {
                katieaudio.PlayOneShot(katiekilltheseclip, 1f);
                if (katiekillthese != null)
                    katiekillthese.SetActive(false);
            }
            if (_steamHandler != null)
                _steamHandler.UnlockAchievement(SteamHandler.Achievements.a9);
        }
        // Achievement volumes are deactivated rather than destroyed. No FixedUpdate check reads
        // them, and an inactive collider raises no further trigger calls.
        if (other.gameObject.name == "a10")  //naberius finish talking
        {
            if (_steamHandler != null)
                _steamHandler.UnlockAchievement(SteamHandler.Achievements.a10);
            if (other.gameObject != null)
                other.gameObject.SetActive(false);
        }
        if (other.gameObject.name == "katiefuckingcrazy")
        {
            if (katieaudio != null && katiefuckingcrazyclip != null)
            {
                katieaudio.PlayOneShot(katiefuckingcrazyclip, 1f);
                if (katiefuckingcrazy != null)
                    katiefuckingcrazy.SetActive(false);
            }
        }
        if (other.gameObject.name == "katielookbetter")
        {
            if (katieaudio != null && katielookbetterclip != null)
            {
                katieaudio.PlayOneShot(katielookbetterclip, 1f);
                if (katielookbetter != null)
                    katielookbetter.SetActive(false);
            }
        }
        if (other.gameObject.name == "katiekeepmoving")
        {
            if (katieaudio != null && katiekeepmovingclip != null)
            {
                katieaudio.PlayOneShot(katiekeepmovingclip, 1f);
                if (katiekeepmoving != null)
                    katiekeepmoving.SetActive(false);
            }
        }
        // npc1wait starts here and grants the next weapon 64 seconds later, whether or not the
        // audio exists. start2 is shown, which begins room 2.
        if (other.gameObject.name == "start1") //play after dialogue3
        {
            StartCoroutine(npc1wait());
            if (playerAudio != null && player1clip != null)
            {
                playerAudio.PlayOneShot(player1clip, 1f);
            }
            if (npc1audio != null && npc1clip != null)
            {
                npc1audio.PlayOneShot(npc1clip, 1f);
            }
            if (start2 != null)
                start2.SetActive(true);
            if (_steamHandler != null)
                _steamHandler.UnlockAchievement(SteamHandler.Achievements.a2);
            if (door1open != null && door1lock != null)
            {
                // The door opens by placing door1open at the lock's exact position and rotation
                // and then removing the lock. The spawned copy is not kept.
                GameObject spawnobj = Instantiate(door1open, door1lock.transform.position, door1lock.transform.rotation);
                Destroy(door1lock, 0f);
            }
            Destroy(other.gameObject, 0f);
        }
        // room 2
        if (other.gameObject.name == "start2") //play after dialogue3
        {
            if (katie != null)
            {
                katie.SetActive(true); //reveal katie after dialogue 3
                start3.SetActive(true);
                if (collider3 != null)
                    collider3.SetActive(true);
                // Hands katie's facing to Update. Hello2 hands it back twelve seconds later.
                katielookatplayer = true; //not controlled by nma
                StartCoroutine(Hello2());  //katie dialogue 
                // Once this volume is gone, FixedUpdate switches spawns2 on.
                Destroy(other.gameObject, 0f);
            }
        }
        // room 3
        if (other.gameObject.name == "start3") //play after dialogue3
        {
            if (start3 != null)
            {
                signfall3audio.PlayOneShot(signfall3clip, 1f);    //sign fall chands ordered before its destroyed
                // Turning off isKinematic hands the sign to gravity. Sign3 makes it kinematic
                // again two seconds later.
                signfall3rb.isKinematic = false;
                // Opens door2 the same way door1 opens. signfall3audio, door2open, door2lock and
                // playerAudio are all used here without a null check.
                GameObject spawnobj = Instantiate(door2open, door2lock.transform.position, door2lock.transform.rotation);
                Destroy(door2lock, 0f);
                playerAudio.PlayOneShot(player3clip, 1f);
                StartCoroutine(Sign3());
                if (bulletradiator3 != null)
                    bulletradiator3.SetActive(true);
                // Room 4's trigger, spawns and dynamite pickup appear together. The pickup is
                // handled by the weapon4active branch.
                if (start4 != null)
                    start4.SetActive(true);
                if (spawns4 != null)
                    spawns4.SetActive(true);
                if (weapon4active != null)
                    weapon4active.SetActive(true);
                Destroy(other.gameObject, 0f);
            }
        }
        // room 4
        if (other.gameObject.name == "weapon4active")
        {
            ws.weapons1.SetActive(false);
            ws.weapons2.SetActive(false);
            ws.weapons3.SetActive(false);
            ws.weapon4.SetActive(true);
            ws.weapons4.SetActive(true);
            ws.weapons5.SetActive(false);
            ws.weapons6.SetActive(false);
            PlayerShooting4.ammo4 += 1;
            if (info != null)
                info.text = "Press Throw Dynamite(default G) to throw dynamite";
            if (_steamHandler != null)
                _steamHandler.UnlockAchievement(SteamHandler.Achievements.a3);
            StartCoroutine(infooff());
            Destroy(other.gameObject, 0f);
        }

        // Starts npc4wait, which grants a weapon 50 seconds later, and unlocks a4. It shows start5
        // and the start501 line volume. Room 5 itself opens only once start5 reads null in
        // FixedUpdate.
        if (other.gameObject.name == "start4") //play after dialogue oil line
        {
            StartCoroutine(npc4wait());
            if (_steamHandler != null)
                _steamHandler.UnlockAchievement(SteamHandler.Achievements.a4);
            start5.SetActive(true);
            if (start501 != null) //tigger to play 
                start501.SetActive(true);
            if (playerAudio != null && player4clip != null)
            {
                playerAudio.PlayOneShot(player4clip, 1f);
            }
            if (npc4audio != null && npc4clip != null)
            {
                npc4audio.PlayOneShot(npc4clip, 1f);
            }

            Destroy(other.gameObject, 0f);
        }
        // room 5
        if (other.gameObject.name == "weapon5active")
        {
            ws.weapons1.SetActive(false);
            ws.weapons2.SetActive(false);
            ws.weapons3.SetActive(false);
            ws.weapons4.SetActive(false);
            ws.weapon5.SetActive(true);
            ws.weapons5.SetActive(true);
            ws.weapons6.SetActive(false);
            PlayerShooting5.ammo5 += 50;
            if (playerAudio != null && playerblowholes != null)
            {
                playerAudio.PlayOneShot(playerblowholes, 1f);
            }
            if (_steamHandler != null)
                _steamHandler.UnlockAchievement(SteamHandler.Achievements.a8);
            Destroy(other.gameObject, 0f);
        }

        // The volume is destroyed only inside the audio check. If playerAudio or player5clip is
        // missing, it stays and does nothing.
        if (other.gameObject.name == "start501")
        {
            if (playerAudio != null && player5clip != null)
            {
                playerAudio.PlayOneShot(player5clip, 1f);
                Destroy(other.gameObject, 0f);
            }
        }
        //room eatlead
        if (other.gameObject.name == "a6")
        {
            if (_steamHandler != null)
                _steamHandler.UnlockAchievement(SteamHandler.Achievements.a6);
            if (other.gameObject != null)
                other.gameObject.SetActive(false);
        }
        // FixedUpdate shows this volume once start5 reads null. The attack object is removed after
        // 5 seconds and the particles after 20, and both fields then read null.
        if (other.gameObject.name == "start502")  //console come ontrigger with naberius die after player talk
        {
            if (npc5naberiusattack != null)
            {
                npc5naberiusattack.SetActive(true);
                // After the delayed destroy runs, the field reads null, so the null guard skips it
                // on any later pass.
                Destroy(npc5naberiusattack, 5f);
            }
            if (nabparticles5 != null)
            {
                nabparticles5.SetActive(true);
                Destroy(nabparticles5, 20f);
            }

            if (_steamHandler != null)
                _steamHandler.UnlockAchievement(SteamHandler.Achievements.a5);

            Destroy(other.gameObject, 0f);
        }

        // Timeline: the bullet lasts 1 second, force and ledge last 3, and the dead2 collider is
        // removed at 5. start601dead2 itself stays active after that.
        if (other.gameObject.name == "start601")
        {
            if (start601bullet != null)
            {
                start601bullet.SetActive(true);
                Destroy(start601bullet, 1f);
            }
            if (start601dead2 != null)
                start601dead2.SetActive(true);
            if (start601force != null)
            {
                start601force.SetActive(true);
                Destroy(start601force, 3f);
            }
            if (start601ledge != null)
            {
                start601ledge.SetActive(true);
                Destroy(start601ledge, 3f);
            }
            if (start601dead2collider != null)
                Destroy(start601dead2collider, 5f);
            if (_steamHandler != null)
                _steamHandler.UnlockAchievement(SteamHandler.Achievements.a7);
            Destroy(other.gameObject, 0f);
        }
 
        // Plays the npc9 attack for 5 seconds and the particles for 20, then opens door9. Neither
        // door9lock nor door9open is checked for null.
        if (other.gameObject.name == "start9")
        {
            if (npc9naberiusattack != null)
            {
                npc9naberiusattack.SetActive(true);
                Destroy(npc9naberiusattack, 5f);
            }
            if (nabparticles9 != null)
            {
                nabparticles9.SetActive(true);
                Destroy(nabparticles9, 20f);
            }
            // The lock is destroyed before its transform is read on the next line. This still
            // works because Destroy is carried out only after the current update loop.
            Destroy(door9lock, 0f);
            GameObject spawnobj = Instantiate(door9open, door9lock.transform.position, door9lock.transform.rotation);
            Destroy(other.gameObject, 0f);
        }
        // npc9wait plays the two lines two seconds later. start9 and start905 are shown, and
        // destroying this volume is one of the two conditions for start10 in FixedUpdate.
        if (other.gameObject.name == "start904")
        {
            StartCoroutine(npc9wait());
            if (_steamHandler != null)
                _steamHandler.UnlockAchievement(SteamHandler.Achievements.a12);
            if (start9 != null)
                start9.SetActive(true);

            if (start905 != null)
                start905.SetActive(true);
            Destroy(other.gameObject, 0f);
        }
        // Lamp bases are switched on first, because FindGameObjectsWithTag returns only active
        // objects. Each tagged lamp is then hidden and replaced by a glass-break light for 15
        // seconds. The volume is destroyed inside the loop, so if no active object carries the tag
        // it survives and the branch runs again on the next entry.
        if (other.gameObject.name == "start11") //play after dialogue oil line!!!
        {
            foreach (GameObject i in start11lamp2base)
            {
                if (i != null)
                    i.SetActive(true);
            }
            start11lamp2s = GameObject.FindGameObjectsWithTag("start11");
            foreach (GameObject obj in start11lamp2s)
            {
                if (obj != null)
                    obj.SetActive(false);
                // With three tagged lamps, three lights spawn, and the volume is scheduled for
                // destruction three times in the same frame.
                GameObject spawnobj = Instantiate(glassbreaklight, obj.transform.position, Quaternion.identity);
                Destroy(spawnobj, 15f);
                Destroy(other.gameObject, 0f);
            }
        }
        // Plays the nabS111 clip on the 2D source together with the player line and unlocks a16.
        // The volume is destroyed either way.
        if (other.gameObject.name == "start1103") //play after dialogue oil line!!!
        {
            if (audio2d != null && nabS111 != null)
            {
                audio2d.PlayOneShot(nabS111, 1f);
            }
            if (playerAudio != null && player12clip != null)
            {
                playerAudio.PlayOneShot(player12clip, 1f);
            }
            if (_steamHandler != null)
                _steamHandler.UnlockAchievement(SteamHandler.Achievements.a16);

            Destroy(other.gameObject, 0f);
        }
        // Plays the npc12 line and the player's answer together and shows start1204, which
        // triggers the room 12 attack.
        if (other.gameObject.name == "start12") //play after dialogue oil line!!!
        {
            if (npc12audio != null && NPC12clip != null)
            {
                npc12audio.PlayOneShot(NPC12clip, 1f);
            }
            if (start1204 != null)
            {
                start1204.SetActive(true);
            }
            if (playerAudio != null && player12npcclip != null)
            {
                playerAudio.PlayOneShot(player12npcclip, 1f);
            }
            Destroy(other.gameObject, 0f);
        }
        if (other.gameObject.name == "a17") //achievement naberius run away
        {
            if (_steamHandler != null)
                _steamHandler.UnlockAchievement(SteamHandler.Achievements.a17);
            if (other.gameObject != null)
                other.gameObject.SetActive(false);
        }

        // Same lamp pattern as start11, with the "start12" tag and the start12lamp1base objects.
        if (other.gameObject.name == "start1200") //play after dialogue oil line!!!
        {
            foreach (GameObject d in start12lamp1base)
            {
                if (d != null)
                    d.SetActive(true);
            }
            start12lamp1s = GameObject.FindGameObjectsWithTag("start12");
            foreach (GameObject obj in start12lamp1s)
            {
                if (obj != null)
                    obj.SetActive(false);
                GameObject spawnobj = Instantiate(glassbreaklight, obj.transform.position, Quaternion.identity);
                Destroy(spawnobj, 15f);
                Destroy(other.gameObject, 0f);
            }
        }
        // Same attack pattern as start502: 5 seconds for the attack object and 20 for its
        // particles.
        if (other.gameObject.name == "start1204")
        {
            if (npc12naberiusattack != null)
            {
                npc12naberiusattack.SetActive(true);
                Destroy(npc12naberiusattack, 5f);
            }
            if (nabparticles12 != null)
            {
                nabparticles12.SetActive(true);
                Destroy(nabparticles12, 20f);
            }
            Destroy(other.gameObject, 0f);
        }
        // Same lamp pattern again, with the "start13" tag.
        if (other.gameObject.name == "start13")
        {
            foreach (GameObject d in start13lamp1base)
            {
                if (d != null)
                    d.SetActive(true);
            }
            start13lamp1s = GameObject.FindGameObjectsWithTag("start13");
            foreach (GameObject obj in start13lamp1s)
            {
                if (obj != null)
                    obj.SetActive(false);
                GameObject spawnobj = Instantiate(glassbreaklight, obj.transform.position, Quaternion.identity);
                Destroy(spawnobj, 15f);
                Destroy(other.gameObject, 0f);
            }
        }
        // Switches on the two room 14 spawn groups. Destroying this volume is what lets
        // FixedUpdate show start1401 to start1403.
        if (other.gameObject.name == "start14")
        {
            if (spawns1401 != null)
                spawns1401.SetActive(true);
            if (spawns1402 != null)
                spawns1402.SetActive(true);
            Destroy(other.gameObject, 0f);
        }
        if (other.gameObject.name == "a15")
        {
            if (_steamHandler != null)
                _steamHandler.UnlockAchievement(SteamHandler.Achievements.a15);
            if (other.gameObject != null)
                other.gameObject.SetActive(false);
        }
        // Same switch as the other pickups, for weapon6 and weapons6. It adds 50 to the static
        // ammo6 and unlocks a18. FixedUpdate shows this pickup when start1202 reads null.
        if (other.gameObject.name == "weapon6active")
        {
            ws.weapons1.SetActive(false);
            ws.weapons2.SetActive(false);
            ws.weapons3.SetActive(false);
            ws.weapons4.SetActive(false);
            ws.weapons5.SetActive(false);
            ws.weapon6.SetActive(true);
            ws.weapons6.SetActive(true);
            PlayerShooting6.ammo6 += 50;
            if (playerAudio != null && playeralwayswanted != null)
            {
                playerAudio.PlayOneShot(playeralwayswanted, 1f);
            }
            if (_steamHandler != null)
                _steamHandler.UnlockAchievement(SteamHandler.Achievements.a18);
            Destroy(other.gameObject, 0f);
        }
        if (other.gameObject.name == "a19")
        {
            if (_steamHandler != null)
                _steamHandler.UnlockAchievement(SteamHandler.Achievements.a19);
            if (other.gameObject != null)
                other.gameObject.SetActive(false);
        }
        // Shows spawns15 and unlocks a20. Its destruction also makes FixedUpdate clear the
        // basement hint.
        if (other.gameObject.name == "start15")
        {
            if (spawns15 != null)
                spawns15.SetActive(true);
            if (playerAudio != null && playercomeonkatie != null)
            {
                playerAudio.PlayOneShot(playercomeonkatie, 1f);
            }
            if (_steamHandler != null)
                _steamHandler.UnlockAchievement(SteamHandler.Achievements.a20);
            Destroy(other.gameObject, 0f);
        }
        // Shown when start1501 reads null. It follows the 5 and 20 second attack pattern and
        // unlocks a21.
        if (other.gameObject.name == "start15nab")
        {
            if (npc15naberiusattack != null)
            {
                npc15naberiusattack.SetActive(true);
                Destroy(npc15naberiusattack, 5f);
            }
            if (nabparticles15 != null)
            {
                nabparticles15.SetActive(true);
                Destroy(nabparticles15, 20f);
            }
            if (_steamHandler != null)
                _steamHandler.UnlockAchievement(SteamHandler.Achievements.a21);

            Destroy(other.gameObject, 0f);
        }
        // Shown together with start1601 once start1501 to start1504 are all gone.
        if (other.gameObject.name == "start16nab")
        {
            if (npc16naberiusattack != null)
            {
                npc16naberiusattack.SetActive(true);
                Destroy(npc16naberiusattack, 5f);
            }
            if (nabparticles16 != null)
            {
                nabparticles16.SetActive(true);
                Destroy(nabparticles16, 20f);
            }

            Destroy(other.gameObject, 0f);
        }
        // Hides katie and shows katiestart16 and naberiusstart16 with their lines. It switches the
        // music to cp7end. start16nabpart ends this moment ten seconds later by revealing
        // start16gateway. katiestart16audio and katiestart16clip are used without a null check.
        if (other.gameObject.name == "start16")
        {
            if (katie != null)
                katie.SetActive(false);
            if (katiestart16 != null)
            {
                katiestart16.SetActive(true);
                katiestart16audio.PlayOneShot(katiestart16clip, 1f);
            }
            if (naberiusstart16 != null)
            {
                naberiusstart16.SetActive(true);
                if (naberiusstart16audio != null && naberiusstart16clip != null)
                {
                    naberiusstart16audio.PlayOneShot(naberiusstart16clip, 1f);
                }
            }
            if (music != null && cp7end != null)
            {
                music.Stop();
                music.clip = cp7end;
                music.Play();
            }
            StartCoroutine(start16nabpart());
            if (_steamHandler != null)
                _steamHandler.UnlockAchievement(SteamHandler.Achievements.a22);
            Destroy(other.gameObject, 0f);
        }
        // The volume is not destroyed. LoadScene without a mode replaces the current scene, so the
        // "Loading" text set just before is shown until the switch happens.
        if (other.gameObject.name == "start16gateway")
        {
            if (checkpointhud != null)
                checkpointhud.text = "Loading";
            SceneManager.LoadScene("Scene2");
        }     
        // Destroys the playereatlead field rather than the collider. If the volume is a different
        // object, the line plays again on every entry.
        if (other.gameObject.name == "playereatlead")
        {
            if (playerAudio != null && playereatleadclip != null)
            {
                playerAudio.PlayOneShot(playereatleadclip, 1f);
            }
            if (playereatlead != null)
                Destroy(playereatlead, 0f);
        }
        // Deactivates the playergoback field. As with playereatlead, whether the volume repeats
        // depends on whether it is that object.
        if (other.gameObject.name == "playergoback")
        {
            if (playerAudio != null && playergobackclip != null)
            {
                playerAudio.PlayOneShot(playergobackclip, 1f);
            }
            if (playergoback != null)
                playergoback.SetActive(false);
        }
        // Same pattern for the playersuckon line in room 15.
        if (other.gameObject.name == "playersuckon")
        {
            if (playerAudio != null && playersuckonclip != null)
            {
                playerAudio.PlayOneShot(playersuckonclip, 1f);
            }
            if (playersuckon != null)
                playersuckon.SetActive(false);
        }
        // Not destroyed, so the kick hint appears on every entry and OnTriggerExit clears it.
        if (other.gameObject.name == "kickinfo")
        {
            if (info != null)
                info.text = "Press Kick(default Z) to move objects and knockback enemies";
        }
        // The text is cleared five seconds after the player leaves, by cp() started from
        // OnTriggerExit.
        if (other.gameObject.tag == "Checkpoint")
        {
            if (checkpointhud != null)
                checkpointhud.text = "Checkpoint";
        }
        // The volume is destroyed, so the hint is set once. FixedUpdate clears it after start15 is
        // gone.
        if (other.gameObject.name == "basementtext")
        {
            if (basement != null)
                basement.text = "Get To The Basement";
            Destroy(other.gameObject, 0f);
        }
        // Paired with the exit branch, which empties the same HUD field.
        if (other.gameObject.tag == "Loading")
        {
            if (checkpointhud != null)
                checkpointhud.text = "Loading";

        }
    }

    /// <summary>
    /// Undoes the enter-side effects for volumes that the player can stand inside: the music mute,
    /// the checkpoint and loading text, and the two hint lines.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "NPC") //unmute music after npc lines
        {
            // Leaving any NPC volume unmutes the music, even if the player is still inside another
            // one that overlaps it.
            music.mute = false;
        }
        if (other.gameObject.tag == "Checkpoint")
        {
            // cp() runs on this component, so it still fires after the checkpoint volume is
            // switched off on the next line. Deactivating the volume stops the text from showing
            // again on re-entry.
            StartCoroutine(cp());
            if (other.gameObject != null)
                other.gameObject.SetActive(false);
        }
        if (other.gameObject.tag == "Loading")
        {
            if (checkpointhud != null)
                checkpointhud.text = string.Empty;
        }
        if (other.gameObject.name == "runinfo")
        {
            if (info != null)
                info.text = string.Empty;
        }
        if (other.gameObject.name == "kickinfo")
        {
            if (info != null)
                info.text = string.Empty;
        }
    }
    /// <summary>
    /// Each exit starts its own timer. For example, leaving checkpoint A at t=1 schedules a clear
    /// at t=6. If checkpoint B shows the text at t=4, A's timer still clears it at t=6.
    /// </summary>
    IEnumerator cp()
    {
        yield return new WaitForSeconds(5f);
        if (checkpointhud != null)
            checkpointhud.text = string.Empty;
    }
    /// <summary>
    /// Started only by the weapon4active branch. A runinfo or kickinfo hint shown within those ten
    /// seconds is cleared early by it.
    /// </summary>
    IEnumerator infooff()
    {
        yield return new WaitForSeconds(10f);
        if (info != null)
            info.text = string.Empty;
    }
    /// <summary>
    /// Fires 64 seconds after the start1 trigger. It shows weapon1 and weapon2, leaves weapons2 as
    /// the only weapons object on and adds 12 to the static ammo2. It stops without granting
    /// anything if this component's GameObject is deactivated or destroyed first.
    /// </summary>
    IEnumerator npc1wait()      
    {
        yield return new WaitForSeconds(64f);//64
        ws.weapon1.SetActive(true);
        ws.weapons1.SetActive(false);
        ws.weapon2.SetActive(true);
        ws.weapons2.SetActive(true);
        ws.weapons3.SetActive(false);
        ws.weapons4.SetActive(false);
        ws.weapons5.SetActive(false);
        ws.weapons6.SetActive(false);
        PlayerShooting2.ammo2 += 12;
    }
    /// <summary>
    /// Fires 50 seconds after the start4 trigger. Unlike npc1wait, it shows only weapon3 and
    /// weapons3, then adds 12 to ammo3.
    /// </summary>
    IEnumerator npc4wait()  
    {
        yield return new WaitForSeconds(50f);//50
        ws.weapons1.SetActive(false);
        ws.weapons2.SetActive(false);
        ws.weapon3.SetActive(true);
        ws.weapons3.SetActive(true);
        ws.weapons4.SetActive(false);
        ws.weapons5.SetActive(false);
        ws.weapons6.SetActive(false);
        PlayerShooting3.ammo3 += 12;
    }
    /// <summary>
    /// Both lines start in the same frame on separate sources, two seconds after the start904
    /// trigger.
    /// </summary>
    IEnumerator npc9wait()     
    {
        yield return new WaitForSeconds(2f);
        if (playerAudio != null && player9clip != null)
        {
            playerAudio.PlayOneShot(player9clip, 1f);       //special, player says line then npc
        }
        if (npc9audio != null && npc9clip != null)
        {
            npc9audio.PlayOneShot(npc9clip, 1f);
        }
    }
    /// <summary>
    /// GetComponentInChildren returns the first Rigidbody found on signfall3 or its children.
    /// FreezePosition stops the sign from moving but leaves its rotation unconstrained.
    /// </summary>
    IEnumerator Sign3()
    {
        yield return new WaitForSeconds(2f);
        signfall3.GetComponentInChildren<Rigidbody>().isKinematic = true;  //sign becomes kinematic again after falling down
        signfall3.GetComponentInChildren<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition; //sign stops moving
    }
    /// <summary>
    /// Timeline: at 0 s the player line plays; at 2 s katie's line plays and the Hello2 animator
    /// trigger is set; at 12 s Update stops turning katie and her stopping distance becomes 3.
    /// </summary>
    IEnumerator Hello2()
    {
        if (playerAudio != null && player2clip != null)
        {
            playerAudio.PlayOneShot(player2clip, 1f);  //player dialogue first
        }
        yield return new WaitForSeconds(2f);
        if (katieaudio != null && katie2clip != null) //katie dialogue after player 2 sec
        {
            katieaudio.PlayOneShot(katie2clip, 1f);
        }
        katieanim.SetTrigger("Hello2");
        yield return new WaitForSeconds(10f);
        katielookatplayer = false; //not controlled by nma
        katienav.stoppingDistance = 3;
    }
   /// <summary>
   /// Ten seconds after the start16 trigger, it shows the end particles and the start16gateway
   /// volume and hides the two start16 speakers.
   /// </summary>
   private IEnumerator start16nabpart()
    {
        yield return new WaitForSeconds(10f);
        if (nabparticles16end != null)
            nabparticles16end.SetActive(true);
        if (start16gateway != null)
            start16gateway.SetActive(true);
        if (katiestart16 != null)
            katiestart16.SetActive(false);
        if (naberiusstart16 != null)
            naberiusstart16.SetActive(false);
    }
    /// <summary>
    /// Runs every physics step. Each block tests whether a stage field reads null, which Unity's
    /// equality also reports for destroyed objects, and then switches the next stage on. A
    /// satisfied block runs again on every later step, so its SetActive calls repeat. Door prefabs
    /// spawn only while their lock still exists, and the lock is destroyed in the same block. A
    /// field is seen as null only after Unity carries out the Destroy, so a stage finishes on a
    /// step after its object is gone.
    /// </summary>
    private void FixedUpdate()
    {
        //room 2
        if (start2 == null)
        {
            if (spawns2 != null)
                spawns2.SetActive(true);
        }
//room 3
        if (start3 == null)
        {
            if (spawns3 != null)
                spawns3.SetActive(true);
        }
        //room 5
        if (start5 == null)
        {
            if (spawns5 != null)
                spawns5.SetActive(true);
            if (start6 != null)     //activate start6 after
                start6.SetActive(true);
            if (door4lock != null && door4open != null)
            {
                GameObject spawnobj = Instantiate(door4open, door4lock.transform.position, door4lock.transform.rotation);
                Destroy(door4lock, 0f);
            }
            if (start502 != null)    //start 502
                start502.SetActive(true);
        }
        // room eatlead gun
        if (start6 == null) //jumpscare naberius + bullet + spawns
        {
            if (spawns6 != null)
                spawns6.SetActive(true);
            if (start601 != null) //activate bullet
                start601.SetActive(true);
            if (start701 != null)
                start701.SetActive(true);
            if (start702 != null)
                start702.SetActive(true);
            if (start703 != null)
                start703.SetActive(true);
            if (door6lock != null && door6open != null)
            {
                GameObject spawnobj = Instantiate(door6open, door6lock.transform.position, door6lock.transform.rotation);
                Destroy(door6lock, 0f);
            }
            if (weapon5active != null) // activate "think kitty when she sleeps" after clearing room 7
                weapon5active.SetActive(true);
        }
        // door7 opens only when start701, start702, start703 and the weapon5active pickup are all
        // gone. Its activations sit inside the door7lock check, so they stop once the lock has
        // been destroyed.
        if (start701 == null) //if player left room then open up the battle room
        {
            if (start702 == null)
            {
                if (start703 == null)
                {
                    if (weapon5active == null)
                    {
                        if (door7lock != null && door7open != null)
                        {
                            GameObject spawnobj = Instantiate(door7open, door7lock.transform.position, door7lock.transform.rotation);
                            if (spawns703 != null)
                                spawns703.SetActive(true);
                            if (start801 != null)
                                start801.SetActive(true);
                            if (start802 != null)
                                start802.SetActive(true);
                            if (start803 != null)
                                start803.SetActive(true);
                            if (start804 != null)
                                start804.SetActive(true);
                            Destroy(door7lock, 0f);
                        }
                    }
                }
            }
        }
        // The four colored spawn groups start independently, each as soon as its own start object
        // is gone.
        if (start801 == null)  //red tree attack
        {
            if (spawns801 != null)
                spawns801.SetActive(true);
        }
        if (start802 == null)  //no tree attack
        {
            if (spawns802 != null)
                spawns802.SetActive(true);
        }
        if (start803 == null)  //green tree attack
        {
            if (spawns803 != null)
                spawns803.SetActive(true);
        }
        if (start804 == null)  //fast orange attack
        {
            if (spawns804 != null)
                spawns804.SetActive(true);
        }

        // All four of start801 to start804 have to be gone before door8 opens. That step also
        // shows start901 to start903 and spawns9.
        if (start801 == null)   //if npcs die battle room fully open
        {
            if (start802 == null)
            {
                if (start803 == null)
                {
                    if (start804 == null)
                    {
                        if (door8lock != null && door8open != null)
                        {
                            GameObject spawnobj = Instantiate(door8open, door8lock.transform.position, door8lock.transform.rotation);
                            if (start901 != null)
                                start901.SetActive(true);
                            if (start902 != null)
                                start902.SetActive(true);
                            if (start903 != null)
                                start903.SetActive(true);
                            if (spawns9 != null)
                                spawns9.SetActive(true);
                            Destroy(door8lock, 0f);
                        }
                    }
                }
            }
        }

        // a11 is requested on every physics step for as long as start901 reads null.
        if (start901 == null)
        {
            if (_steamHandler != null)
                _steamHandler.UnlockAchievement(SteamHandler.Achievements.a11);
        }
        if (start902 == null)
        {
            //npcs other spawns
            if (spawns902 != null)
                spawns902.SetActive(true);
        }
        if (start903 == null)
        {
            //npcs other spawns
            if (spawns903 != null)
                spawns903.SetActive(true);
        }
        // Once start901 to start903 are all gone, start904 and start905 are shown. The start904
        // trigger branch also shows start905.
        if (start901 == null)
        {
            if (start902 == null)
            {
                if (start903 == null)
                {
                    if (start904 != null)
                        start904.SetActive(true);
                    if (start905 != null)
                        start905.SetActive(true);
                }
            }
        }
        // Like a11, a13 is requested on every step once start905 reads null.
        if (start905 == null)
        {
            if (_steamHandler != null)
                _steamHandler.UnlockAchievement(SteamHandler.Achievements.a13);
        }
        // Needs both start904 and start905 to be gone before start10 and the spawns905 group
        // appear.
        if (start904 == null)
        {
            if (start905 == null) //pulp naberius
            {
                if (start10 != null)
                    start10.SetActive(true);
                if (spawns905 != null)
                    spawns905.SetActive(true);
            }
        }
        // last use battle
        if (start10 == null) //last npc plays line cluster
        {
            if (spawns10 != null)
                spawns10.SetActive(true);
            if (start11 != null)
                start11.SetActive(true);//play dialogue and bring npc11 for the boss cutscene
            if (start1101 != null)
                start1101.SetActive(true);
            if (door10opener != null)
            {
                // SetActive and a nine-second Destroy are issued on each step until the first
                // scheduled destroy removes the object. After that, the guard skips this block.
                door10opener.SetActive(true);
                Destroy(door10opener, 9f);
            }
            if (_steamHandler != null)
                _steamHandler.UnlockAchievement(SteamHandler.Achievements.a14);
            if (door10lock != null && door10open != null)
            {
                GameObject spawnobj = Instantiate(door10open, door10lock.transform.position, door10lock.transform.rotation);
                Destroy(door10lock, 0f);
            }
        }
        // start1103 is shown only while start1102 still exists, so once start1102 is gone this
        // block does nothing.
        if (start1101 == null)
        {
            if (start1102 != null)
            {
                start1102.SetActive(true);
                if (start1103 != null)
                    start1103.SetActive(true);
            }
        }
        // The start1102 stage opens room 12 and room 13 together. It shows start1200, start12,
        // start1201 and start13 and opens door11.
        if (start1102 == null)
        {
            if (spawns1102 != null)
                spawns1102.SetActive(true);
            if (start1200 != null)
                start1200.SetActive(true);
            if (start12 != null)
                start12.SetActive(true);
            if (start1201 != null)
                start1201.SetActive(true);
            if (start13 != null)
                start13.SetActive(true);
            if (door11lock != null && door11open != null)     //open door to move forward
            {
                GameObject spawnobj = Instantiate(door11open, door11lock.transform.position, door11lock.transform.rotation);
                Destroy(door11lock, 0f);
            }

        }
        // Room 12 runs as a strict chain: start1201 gone shows start1202, start1202 gone shows
        // start1203 and the weapon6 pickup, and start1203 gone shows start1301.
        if (start1201 == null)
        {
            if (start1202 != null)
                start1202.SetActive(true);
            if (spawns1201 != null)
                spawns1201.SetActive(true);
        }
        if (start1202 == null)
        {
            if (start1203 != null)
                start1203.SetActive(true);
            if (weapon6active != null)
                weapon6active.SetActive(true);
        }
        if (start1203 == null)
        {
            if (start1301 != null)
                start1301.SetActive(true);
            if (spawns1203 != null)
                spawns1203.SetActive(true);
        }
        // The start1301 stage: it shows start1302 to start1304 and spawns1301 and opens door13.
        if (start1301 == null)
        {
            if (spawns1301 != null)
                spawns1301.SetActive(true);
            if (start1302 != null)
                start1302.SetActive(true);
            if (start1303 != null)
                start1303.SetActive(true);
            if (start1304 != null)
                start1304.SetActive(true);
            if (door13lock != null && door13open != null)
            {
                GameObject spawnobj = Instantiate(door13open, door13lock.transform.position, door13lock.transform.rotation);
                Destroy(door13lock, 0f);
            }
        }
        // door14, start14 and spawns14 need start1302, start1303 and start1304 all gone.
        if (start1302 == null)
        {
            if (start1303 == null)
            {
                if (start1304 == null)
                {
                    if (door14lock != null && door14open != null)
                    {
                        GameObject spawnobj = Instantiate(door14open, door14lock.transform.position, door14lock.transform.rotation);
                        Destroy(door14lock, 0f);
                    }
                    if (start14 != null)
                        start14.SetActive(true);
                    if (spawns14 != null)
                        spawns14.SetActive(true);
                }
            }
        }
        // The start14 trigger destroys its volume, and that in turn shows the three room 14 flags
        // here.
        if (start14 == null)
        {
            if (start1401 != null)
                start1401.SetActive(true);
            if (start1402 != null)
                start1402.SetActive(true);
            if (start1403 != null)
                start1403.SetActive(true);
        }
        if (start1403 == null)
        {
            if (spawns1403 != null)
                spawns1403.SetActive(true);
        }
        // All three room 14 flags have to be gone before door15 opens and the room 15 objects,
        // including the basement hint volume, appear.
        if (start1401 == null)
        {
            if (start1402 == null)
            {
                if (start1403 == null)
                {
                    if (door15lock != null && door15open != null)
                    {
                        GameObject spawnobj = Instantiate(door15open, door15lock.transform.position, door15lock.transform.rotation);
                        Destroy(door15lock, 0f);
                    }
                    if (start15 != null)
                        start15.SetActive(true);
                    if (start1501 != null)
                        start1501.SetActive(true);
                    if (start1502 != null)
                        start1502.SetActive(true);
                    if (start1503 != null)
                        start1503.SetActive(true);
                    if (start1504 != null)
                        start1504.SetActive(true);
                    if (gettobasementtext != null)
                        gettobasementtext.SetActive(true);
                }
            }
        }
        // Clears the basement hint for as long as start15 reads null.
        if (start15 == null) //optional
        {
            if (basement != null)
                basement.text = string.Empty;
        }

        // start15nab is shown from this block and is also tested by the start16nab branch's own
        // chain further down.
        if (start1501 == null)
        {
            if (spawns1501 != null)
                spawns1501.SetActive(true);
            if (start15nab != null)
                start15nab.SetActive(true);
        }
        if (start1502 == null)
        {
            if (spawns1502 != null)
                spawns1502.SetActive(true);
        }
        // All four room 15 flags have to be gone before door16 opens. That step shows spawns1504,
        // start1601 and start16nab.
        if (start1501 == null)
        {
            if (start1502 == null)
            {
                if (start1503 == null)
                {
                    if (start1504 == null)
                    {
                        if (door16lock != null && door16open != null)
                        {
                            GameObject spawnobj = Instantiate(door16open, door16lock.transform.position, door16lock.transform.rotation);
                            Destroy(door16lock, 0f);
                        }
                        if (spawns1504 != null)
                            spawns1504.SetActive(true);
                        if (start1601 != null)
                            start1601.SetActive(true);
                        if (start16nab != null)
                            start16nab.SetActive(true);
                    }
                }
            }
        }
        // The start1601 stage shows the boss spawns and start1602 and opens door161.
        if (start1601 == null)
        {
            if (spawns16 != null)
                spawns16.SetActive(true);
            if (start1602 != null)
                start1602.SetActive(true);
            if (door161lock != null && door161open != null)
            {
                GameObject spawnobj = Instantiate(door161open, door161lock.transform.position, door161lock.transform.rotation);
                Destroy(door161lock, 0f);
            }
        }
        // The start1602 stage shows spawns1601 and start1603, the last flag before the ending.
        if (start1602 == null)
        {
            if (spawns1601 != null)
                spawns1601.SetActive(true);
            if (start1603 != null)
                start1603.SetActive(true);
        }
        // The start1603 stage opens door17 and shows the start16 ending volume. start16force is
        // shown and destroyed three seconds later; the guard skips it after that.
        if (start1603 == null)
        {
            if (door17lock != null && door17open != null)
            {
                GameObject spawnobj = Instantiate(door17open, door17lock.transform.position, door17lock.transform.rotation);
                Destroy(door17lock, 0f);
            }
            if (start16 != null)
                start16.SetActive(true);
            if (start16force != null)
            {
                start16force.SetActive(true);
                Destroy(start16force, 3f);
            }

        }
    }
    /// <summary>
    /// Runs every frame, but it acts only while katielookatplayer is set. katie and player are then
    /// read without null checks.
    /// </summary>
    private void Update()
    {
        //room 2
        if (katielookatplayer) //katie keepslookingat player and not controlled by NMA
        {
            Vector3 dir = player.transform.position;
            // The target keeps katie's own height, so only her yaw changes. For example, with
            // katie at y=0 and the player at (4, 1.8, 2), she looks at (4, 0, 2) and does not
            // tilt.
            dir.y = katie.transform.position.y;
            katie.transform.LookAt(dir);
        }
    }
}
