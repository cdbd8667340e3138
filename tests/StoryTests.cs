/*
 * Drives the first two story stages from their start to the loading of the next scene. It also
 * checks that checkpoints restore a stage the story can carry on from. Scene assembles a JSON
 * level in which each story field names an object of the same name, so the story component finds
 * its triggers and foes. Steps turns a short stage list into a Game script of goto, TakeDamage and
 * wait commands. Both scenes are built once into static strings that the tests share.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StoryTests
{
    // Scene objects carry the names of the story fields they fill: triggers the player walks into,
    // and foes (EnemyHealth) whose death destroys them and so moves the story on.
    static string Obj(string n, string comps, string more = "") { return "{\"name\":\"" + n + "\"" + more + ",\"components\":[" + comps + "]}"; }
    /// <summary>
    /// Example: Refs("a", "b") gives ,"a":"a","b":"b", that is, fields that point at objects of
    /// their own name.
    /// </summary>
    static string Refs(params string[] names) { return string.Concat(names.Select(n => ",\"" + n + "\":\"" + n + "\"")); }
    /// <summary>
    /// The Select index places trigger i at x = (i + 1) * 10, so the first sits at x = 10 and the
    /// third at x = 30, and no two triggers overlap. hellportal also gets a component of its own.
    /// </summary>
    static string Trig(string n, int i) { return Obj(n, "{\"type\":\"BoxCollider\",\"isTrigger\":true}" + (n == "hellportal" ? ",{\"type\":\"hellportal\"}" : ""), ",\"position\":[" + (i + 1) * 10 + ",0,0]"); }
    /// <summary>
    /// One hit point, so the 5 damage that Steps deals always kills it.
    /// </summary>
    static string Foe(string n) { return Obj(n, "{\"type\":\"EnemyHealth\",\"currentHealth\":1}"); }
    /// <summary>
    /// The foe is the child s, so steps address a stone as name/s.
    /// </summary>
    static string Stone(string n) { return "{\"name\":\"" + n + "\",\"children\":[" + Obj("s", "{\"type\":\"EnemyHealth\",\"currentHealth\":1},{\"type\":\"stone\"}") + "]}"; }
    static string[] W(string s) { return s.Split(' '); }

    static string Scene(string story, string storyFields, string[] trigs, string objects)
    {
        // The first trigger is not passed to the story component. For Scene1, storyFields closes
        // the story component itself and opens a weaponswap component, which the closing brace
        // here then ends.
        return "{\"objects\":[" + Obj("Player", "{\"type\":\"CharacterController\"},{\"type\":\"AudioSource\"},{\"type\":\"" + story + "\",\"player\":\"Player\",\"playerAudio\":\"Player\""
            + Refs(trigs.Skip(1).ToArray()) + storyFields + "}", ",\"tag\":\"Player\"")
            + "," + Obj("Manager", "{\"type\":\"SteamHandler\"},{\"type\":\"CheckPointsManager\",\"" + (story == "story1" ? "s1" : "s2") + "\":\"Player\",\"FPC\":\"fpc\"}")
            + "," + Obj("fpc", "{\"type\":\"FirstPersonController\"}", ",\"active\":false") + ","
            + string.Join(",", trigs.Select(Trig)) + "," + objects + "]," + "\"prefabs\":[" + Obj("door", "") + "]}";
    }

    static readonly string[] Trigs1 = W("start0 start1 start2 start3 weapon4active start4 weapon5active start904 start14 start16 start16gateway");
    static readonly string[] Foes1 = W("start5 start6 start701 start702 start703 start801 start802 start803 start804 start901 start902 start903 start905 start10 start1101 start1102 start1201 start1202 start1203 start1301 start1302 start1303 start1304 start1401 start1402 start1403 start1501 start1502 start1503 start1504 start1601 start1602 start1603");
    /// <summary>
    /// Creates weapon1 to weapon6 and weapons1 to weapons7. Only weapon7 is left out, because i
    /// &lt; 7 fails for it.
    /// </summary>
    static readonly string Weapons = string.Join(",", Enumerable.Range(1, 7).Select(i => (i < 7 ? Obj("weapon" + i, "") + "," : "") + Obj("weapons" + i, "")));
    /// <summary>
    /// All four npc fields share one npc object, and the three signfall3 fields share one sign
    /// object. The door lock fields name scene doors, while the open fields name the door prefab.
    /// </summary>
    static readonly string Scene1 = Scene("story1", Refs(Foes1) + ",\"npc1s\":\"npc\",\"npc4s\":\"npc\",\"npc9s\":\"npc\",\"npc12s\":\"npc\",\"katie\":\"katie\",\"signfall3\":\"sign\",\"signfall3rb\":\"sign\",\"signfall3audio\":\"sign\""
        + ",\"door2lock\":\"door2\",\"door2open\":\"door\",\"door7lock\":\"door7\",\"door7open\":\"door\",\"door8lock\":\"door8\",\"door8open\":\"door\",\"player0clip\":\"p0\",\"katie2clip\":\"k2\",\"signfall3clip\":\"sign\"},"
        + "{\"type\":\"weaponswap\"" + string.Concat(Enumerable.Range(1, 7).Select(i => (i < 7 ? Refs("weapon" + i) : "") + Refs("weapons" + i))),
        Trigs1, string.Join(",", Foes1.Select(Foe)) + "," + Weapons + "," + Obj("npc", "{\"type\":\"AudioSource\"}")
        + "," + Obj("katie", "{\"type\":\"Animator\"},{\"type\":\"NavMeshAgent\"},{\"type\":\"AudioSource\"}", ",\"active\":false")
        + "," + Obj("sign", "{\"type\":\"Rigidbody\",\"isKinematic\":true},{\"type\":\"AudioSource\"}") + "," + Obj("door2", "") + "," + Obj("door7", "") + "," + Obj("door8", ""));

    static readonly string[] Trigs2 = W("startstory2 start1 start2 start6 start7 hellportal");
    static readonly string[] Stones = W("start3stone1 start4stone1 start4stone2 start4stone3 start5stone1 start5stone2 start5stone3");
    /// <summary>
    /// nabtrigger at (5, 0, 5) is where Naberius is expected to stand once start7 is reached.
    /// </summary>
    static readonly string Scene2 = Scene("story2", Refs(Stones) + Refs("spawns11", "spawns13", "naberiusstory2", "nabtrigger") + ",\"nabcomego\":\"come\"", Trigs2,
        string.Join(",", Stones.Select(Stone)) + "," + Foe("naberiusstory2") + "," + Obj("nabtrigger", "", ",\"position\":[5,0,5]") + "," + Obj("spawns11", "") + "," + Obj("spawns13", ""));

    // "+x" walks the player into trigger x, "x" kills foe x; a group "a,b" then waits for all of them to go.
    static string Steps(string stages)
    {
        // Example: "+a b,c" gives goto Player a and wait 0.2, then TakeDamage 5 on b and on c
        // followed by wait 10.1. Any group that contains a foe waits the longer time.
        return string.Join("\n", stages.Split(' ').Select(g => string.Concat(g.Split(',').Select(x => x[0] == '+' ? "goto Player " + x.Substring(1) + "\n" : "call " + x + " EnemyHealth TakeDamage 5\n"))
            + (g.Split(',').All(x => x[0] == '+') ? "wait 0.2" : "wait 10.1")));
    }

    [Fact]
    public void J24_Scene1StoryLeadsThroughItsRoomsToTheGatewayToScene2()
    {
        var game = new Game(Scene1, "{}", "{}");
        // Groups follow the order in which the story moves from stage to stage.
        var log = game.Play(Steps("+start0 +start1 +start2 +start3 +weapon4active +start4 start5 start6 start701,start702,start703,+weapon5active start801,start802,start803,start804"
            + " start901,start902,start903 +start904 start905 start10 start1101 start1102 start1201 start1202 start1203 start1301 start1302,start1303,start1304 +start14"
            + " start1401,start1402,start1403 start1501,start1502,start1503,start1504 start1601 start1602 start1603 +start16") + "\nwait 10\ngoto Player start16gateway\nwait 0.1");
        Assert.DoesNotContain("Exception", log);
        Assert.Contains("Loading scene Scene2 (2)", log);
    }

    [Fact]
    public void J25_Scene2StoryLeadsThroughTheStonesAndNaberiusToThePortalToScene3()
    {
        var game = new Game(Scene2, "{}", "{}", "{}");
        var log = game.Play(Steps("+startstory2 +start1 +start2 start3stone1/s start4stone1/s,start4stone2/s,start4stone3/s start5stone1/s,start5stone2/s,start5stone3/s +start6 +start7") + "\nwait 0.1");
        // After start7, Naberius is expected at the nabtrigger position, and the portal stays
        // hidden until he dies.
        Assert.Equal(new Vector3(5, 0, 5), GameObject.Find("naberiusstory2").transform.position);
        Assert.Null(GameObject.Find("hellportal"));
        log = game.Then("call naberiusstory2 EnemyHealth TakeDamage 5\nwait 0.1\ngoto Player hellportal\nwait 0.1");
        Assert.DoesNotContain("Exception", log);
        Assert.Contains("Loading scene Scene3 (3)", log);
    }

    [Theory]
    [InlineData(1, "start4 weapon4active", "+start4", "start5")]
    [InlineData(4, "start1201", "start1201", "start1202")]
    [InlineData(7, "start1601", "start1601", "start1602")]
    public void Scene1CheckpointRestoresTheStoryWhichGoesOnFromThere(int cp, string shown, string step, string next)
    {
        var game = new Game(Scene1, "{}", "{}");
        // The player is moved to (3, 0, 3) first, so that katie's restored position can be checked
        // against it.
        game.Play("move Player 3 0 3\nframes 1\ncall Manager CheckPointsManager LoadCheckPoint " + cp + "\nframes 1");
        foreach (var n in W(shown)) Assert.True(GameObject.Find(n) != null, n);
        Assert.Equal(new Vector3(3, 0, 3), GameObject.Find("katie").transform.position);
        // next must stay hidden until the one step taken from the restored stage.
        Assert.Null(GameObject.Find(next));
        game.Then(Steps(step));
        Assert.NotNull(GameObject.Find(next));
    }

    [Theory]
    [InlineData(11, "start4stone1 start4stone2 start4stone3 spawns11", "start4stone1/s,start4stone2/s", "start4stone3/s", "start5stone1")]
    [InlineData(13, "start6 start7 spawns13", "+start6", "+start7", "naberiusstory2")]
    public void Scene2CheckpointRestoresTheStoryWhichGoesOnOnceAllOfAStageIsDone(int cp, string shown, string part, string rest, string next)
    {
        var game = new Game(Scene2, "{}", "{}", "{}");
        game.Play("frames 1\ncall Manager CheckPointsManager LoadCheckPoint " + cp + "\nframes 1");
        foreach (var n in W(shown)) Assert.True(GameObject.Find(n) != null, n);
        // part handles all but one member of the stage and must not yet reveal next. rest finishes
        // the stage and must reveal it.
        game.Then(Steps(part));
        Assert.Null(GameObject.Find(next));
        game.Then(Steps(rest));
        Assert.NotNull(GameObject.Find(next));
    }
}
