/*
 * Checks props that react when a bullet or the player reaches them: a window that shatters,
 * mushrooms that puff spores, a steam pipe, a toilet flush and a zone that shows objects while the
 * player is inside. Objects are moved in and out with move lines. The assertions count
 * 'Instantiated', 'Destroyed' and audio lines in the returned text, which for Then still holds the
 * earlier lines of the same run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PropsTests
{
    /// <summary>
    /// Every apostrophe becomes a double quote, so the scene texts here cannot contain an
    /// apostrophe of their own.
    /// </summary>
    static string J(string s) { return s.Replace('\'', '"'); }
    static GameObject O(string path) { return Player.Script.Object(path); }
    /// <summary>
    /// Gravity is off, so the bullet stays wherever a move line puts it; it is parked at y 50,
    /// clear of every prop.
    /// </summary>
    const string Bullet = "{'name':'Bullet','tag':'Bullet','position':[0,50,0],'components':[{'type':'BoxCollider'},{'type':'Rigidbody','useGravity':false}]}";

    [Fact]
    public void J21_BulletBreaksAWindowIntoShardsOnce()
    {
        var game = new Game(J(@"{'objects':[" + Bullet + @",{'name':'Window','position':[5,0,0],'components':[{'type':'BoxCollider','isTrigger':true},{'type':'MeshRenderer'},
            {'type':'windowbreak','glassbreak':'Shards','box1':'Window','box2':'Window/Frame'}],'children':[{'name':'Frame','components':[{'type':'BoxCollider'}]}]}],
            'prefabs':[{'name':'Shards','components':[{'type':'ParticleSystem'}]}]}"));
        // The bullet goes in, out and in again, and the second hit must not shatter the window a
        // second time.
        var log = game.Play("move Bullet 5 0 0\nframes 3\nmove Bullet 0 50 0\nframes 3\nmove Bullet 5 0 0\nframes 3");
        Assert.Single(log.Split('\n'), l => l == "Instantiated Shards(Clone)");
        Assert.False(O("Window").GetComponent<Renderer>().enabled);
        Assert.False(O("Window/Frame").GetComponent<BoxCollider>().enabled);
        // The shards appear 3 units above the window at (5,0,0).
        Assert.Equal(new Vector3(5, 3, 0), O("Shards(Clone)").transform.position);
        Assert.Contains("Destroyed Shards(Clone)", game.Then("wait 15"));
    }

    [Fact]
    public void J21_MushroomPuffsForBulletHitsAndPlayerSteps()
    {
        var game = new Game(J(@"{'objects':[" + Bullet + @",{'name':'Player','tag':'Player','position':[0,60,0],'components':[{'type':'CharacterController'}]},
            {'name':'Mushroom','position':[5,0,0],'components':[{'type':'BoxCollider'},{'type':'AudioSource'},
            {'type':'mushroom','mushroomaudio':'Mushroom','mushroomclip':'squish','mushroomPS':'Spores','pspoint':'Mushroom'}]},
            {'name':'Cap','position':[9,0,0],'components':[{'type':'BoxCollider','isTrigger':true},{'type':'mushroom','mushroomaudio':'Mushroom','mushroomclip':'squish','mushroomPS':'Spores','pspoint':'Cap'}]}],
            'prefabs':[{'name':'Spores'}]}"));
        // A bullet collides with the solid mushroom; the player walks into the trigger one.
        var log = game.Play("move Bullet 5 0 0\nframes 3\nmove Player 9 0 0\nframes 3");
        // Both mushrooms name the Mushroom object as their audio source, so both squishes log
        // under 'Audio Mushroom'. Each mushroom spawns one spore cloud, and both clouds are gone
        // 2.1 s later.
        Assert.Equal(2, log.Split('\n').Count(l => l == "Audio Mushroom: one shot squish"));
        Assert.Equal(2, log.Split('\n').Count(l => l == "Instantiated Spores(Clone)"));
        Assert.Equal(2, game.Then("wait 2.1").Split('\n').Count(l => l == "Destroyed Spores(Clone)"));
    }

    [Fact]
    public void J22_BulletVentsSteamOnceWhileItLasts()
    {
        var game = new Game(J(@"{'objects':[" + Bullet + @",{'name':'Pipe','position':[5,0,0],'components':[{'type':'BoxCollider','isTrigger':true},{'type':'steampipe','steamprefab':'steampipe'}]}],
            'prefabs':[{'name':'steampipe','components':[{'type':'ParticleSystem'}]}]}"));
        // Two bullet visits close together vent steam only once, and the instance is parented
        // under the pipe.
        var log = game.Play("move Bullet 5 0 0\nframes 3\nmove Bullet 0 50 0\nframes 3\nmove Bullet 5 0 0\nframes 3\nmove Bullet 0 50 0");
        Assert.Single(log.Split('\n'), l => l == "Instantiated steampipe(Clone)");
        Assert.NotNull(O("Pipe/steampipe(Clone)"));
        // The returned text still holds the first instance's line, so 2 means exactly one new vent
        // after the 6 s wait.
        Assert.Equal(2, game.Then("wait 6\nmove Bullet 5 0 0\nframes 3").Split('\n').Count(l => l == "Instantiated steampipe(Clone)"));
    }

    [Fact]
    public void J22_ToiletFlushesOncePerFiveSecondsAndClipZonesShowWhileInside()
    {
        // Feet and Body are kinematic trigger children, tagged PlayerTrigger and Levelclip, that
        // move with the player.
        var game = new Game(J(@"{'objects':[{'name':'Player','tag':'Player','position':[0,60,0],'components':[{'type':'CharacterController'}],'children':[
              {'name':'Feet','tag':'PlayerTrigger','components':[{'type':'BoxCollider','isTrigger':true},{'type':'Rigidbody','isKinematic':true}]},
              {'name':'Body','tag':'Levelclip','components':[{'type':'BoxCollider','isTrigger':true},{'type':'Rigidbody','isKinematic':true}]}]},
            {'name':'Toilet','position':[5,0,0],'components':[{'type':'BoxCollider','isTrigger':true},{'type':'AudioSource'},{'type':'toilet','toiletflush':'flush','toiletAudio':'Toilet'}]},
            {'name':'Zone','position':[9,0,0],'components':[{'type':'BoxCollider','isTrigger':true},{'type':'clip','Clip':'Zone/Clip','ForcedRB':'Crate'},{'type':'levelclip','Clip':'Zone/Wall'}],
              'children':[{'name':'Clip'},{'name':'Wall'}]},
            {'name':'Crate','position':[9,0,9],'components':[{'type':'BoxCollider'},{'type':'Rigidbody'}]}]}"));
        // Two quick visits give one flush; after a 5 s wait, a third visit flushes again, for two
        // in all.
        var flush = game.Play("move Player 5 0 0\nframes 3\nmove Player 0 60 0\nframes 3\nmove Player 5 0 0\nframes 3\nmove Player 0 60 0\nwait 5\nmove Player 5 0 0\nframes 3");
        Assert.Equal(2, flush.Split('\n').Count(l => l == "Audio Toilet: one shot flush"));
        // The player has not entered the zone yet, but the clip is already hidden and the crate
        // kinematic.
        Assert.False(O("Zone/Clip").activeSelf);
        Assert.True(O("Crate").GetComponent<Rigidbody>().isKinematic);
        game.Then("move Player 9 0 0\nframes 3");
        // While the player is inside, the clip and wall show and the crate can move; leaving
        // reverses all three.
        Assert.True(O("Zone/Clip").activeSelf && O("Zone/Wall").activeSelf);
        Assert.False(O("Crate").GetComponent<Rigidbody>().isKinematic);
        game.Then("move Player 0 60 0\nframes 3");
        Assert.False(O("Zone/Clip").activeSelf || O("Zone/Wall").activeSelf);
        Assert.True(O("Crate").GetComponent<Rigidbody>().isKinematic);
    }
}
