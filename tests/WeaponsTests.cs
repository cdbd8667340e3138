/*
 * Checks weapon switching, reloading, ammo pickups and saves, along with the pooling, mesh
 * explosion and door helpers, each on a small JSON scene played by Game. Start resets the input
 * keys and the static ammo and clip counters before it builds the shared weapons scene. Those
 * counters are static, so without the reset they would carry values from one test into the next.
 * Shown and Text read results back from the scene: whether a gun is active, and what a HUD ammo
 * label says.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WeaponsTests
{
    /// <summary>
    /// Each gun sits under a slot object S&lt;n&gt; on the Player. Slot 3 starts inactive, which is
    /// what makes weapon 3 unselectable. shooting must be empty or begin with a comma.
    /// </summary>
    static string Gun(string name, string shooting) { return "{ 'name': 'S" + name + "'" + (name == "3" ? ", 'active': false" : "") + ", 'children': [ { 'name': 'Gun" + name + "', 'components': [ { 'type': 'Animator' }, { 'type': 'AudioSource' }" + shooting + " ] } ] }"; }

    // A player with weapons 1-7 (slot 3 not selectable), the ammo HUD, an ammo7 box at x = 10 and bullet prefabs.
    static readonly string Scene = (@"{ 'objects': [
      { 'name': 'Player', 'tag': 'Player', 'components': [ { 'type': 'CharacterController' },
          { 'type': 'weaponswap', 'weapons1': 'Player/S1/Gun1', 'weapons2': 'Player/S2/Gun2', 'weapons3': 'Player/S3/Gun3', 'weapons4': 'Player/S4/Gun4',
            'weapons5': 'Player/S5/Gun5', 'weapons6': 'Player/S6/Gun6', 'weapons7': 'Player/S7/Gun7' },
          { 'type': 'WeaponSaveManager', 'PS7': 'Player/S7/Gun7' } ],
        'children': [ " + Gun("1", "") + ", " + Gun("3", "") + ", " + Gun("5", "") + ", " + Gun("6", "") + @",
          " + Gun("2", ", { 'type': 'PlayerShooting2', 'timeBetweenBullets': 0.2, 'projectile': 'Bullet', 'Gunlight': 'Flash' }") + @",
          " + Gun("4", ", { 'type': 'PlayerShooting4', 'projectile': 'Dynamite', 'AmmoText4': 'HUD/A4' }") + @",
          " + Gun("7", ", { 'type': 'PlayerShooting7', 'timeBetweenBullets': 0.5, 'projectile': 'LightningBall', 'AmmoText7': 'HUD/A7', 'reload': 'reload7' }") + @" ] },
      { 'name': 'HUD', 'components': [ { 'type': 'ammoupdate', 'PlayerShooting2AmmoText2': 'HUD/A2', 'PlayerShooting7AmmoText7': 'HUD/A7' } ],
        'children': [ { 'name': 'A2', 'components': [ { 'type': 'TextMeshProUGUI' } ] }, { 'name': 'A4', 'components': [ { 'type': 'TextMeshProUGUI' } ] },
          { 'name': 'A7', 'components': [ { 'type': 'TextMeshProUGUI' } ] } ] },
      { 'name': 'Box7', 'position': [10, 0, 0], 'children': [ { 'name': 'ammo7', 'components': [ { 'type': 'BoxCollider', 'isTrigger': true },
          { 'type': 'AudioSource' }, { 'type': 'ammo7', 'ammoaudio': 'Box7/ammo7', 'ammoclip': 'pickup' } ] } ] } ],
      'prefabs': [ { 'name': 'Bullet', 'components': [ { 'type': 'Rigidbody', 'useGravity': false } ] }, { 'name': 'Flash' },
        { 'name': 'Dynamite', 'components': [ { 'type': 'Rigidbody' } ] }, { 'name': 'LightningBall', 'components': [ { 'type': 'Rigidbody', 'useGravity': false } ] } ] }").Replace('\'', '"');

    static Game Start(string script)
    {
        // Fixes the fire, reload and dynamite keys, so the press and hold commands in the scripts
        // reach them.
        InputManager.Fire = KeyCode.Mouse0; InputManager.Reload = KeyCode.R; InputManager.Dynamite = KeyCode.G;
        // The ammo and clip counters are static, so they are cleared before each scene is built.
        PlayerShooting2.ammo2 = 0; PlayerShooting2.clip = 0; PlayerShooting4.ammo4 = 0; PlayerShooting7.ammo7 = 0; PlayerShooting7.clip = 0;
        var game = new Game(Scene);
        game.Play(script);
        return game;
    }

    /// <summary>
    /// gun[3] is the slot digit: Gun7 gives Player/S7/Gun7. GameObject.Find returns null for
    /// inactive objects, so this is false when either the slot or the gun is hidden.
    /// </summary>
    static bool Shown(string gun) { return GameObject.Find("Player/S" + gun[3] + "/" + gun) != null; }
    static string Text(string hud) { return GameObject.Find("HUD/" + hud).GetComponent<TMPro.TextMeshProUGUI>().text; }

    [Fact]
    public void J15_ScrollNumberKeysAndDynamiteSwitchWeapons()
    {
        // One positive scroll step moves from weapon 1 to weapon 2. The axis is set back to 0 so
        // it moves only once.
        var game = Start("frames 2\naxis Mouse ScrollWheel 0.1\nframes 1\naxis Mouse ScrollWheel 0\nframes 1");
        Assert.True(Shown("Gun2")); Assert.False(Shown("Gun1"));
        game.Then("press 7\nframes 1");
        Assert.True(Shown("Gun7")); Assert.False(Shown("Gun2"));
        // Throwing dynamite needs at least one charge. It is set here because Start cleared it.
        PlayerShooting4.ammo4 = 1;
        var log = game.Then("press g\nframes 2");
        Assert.Contains("Instantiated Dynamite(Clone)", log);
        Assert.True(Shown("Gun4")); Assert.False(Shown("Gun7"));
        // After 0.5 seconds the throw is over, weapon 7 is shown again, and the charge has been
        // used.
        game.Then("wait 0.5");
        Assert.True(Shown("Gun7")); Assert.False(Shown("Gun4"));
        Assert.Equal(0, PlayerShooting4.ammo4);
    }

    [Fact]
    public void J16_Weapon7PicksUpReloadsFiresShowsAndSavesAmmo()
    {
        // Moving to x = 10 puts the player in the ammo7 box, which adds 10 reserve rounds and is
        // destroyed.
        var game = Start("frames 2\npress 7\nmove Player 10 0 0\nframes 2");
        Assert.Equal(10, PlayerShooting7.ammo7);
        Assert.Null(GameObject.Find("Box7/ammo7"));
        game.Then("wait 1.1");
        // After the 1.1 second reload the label reads clip/reserve, with all 10 rounds now in the
        // clip.
        Assert.Equal("10/0", Text("A7"));
        // With 0.5 seconds between bullets, holding fire for 0.6 seconds fires at about 0 and 0.5
        // seconds. That gives two balls and leaves a clip of 8.
        var log = game.Then("hold mouse 0\nwait 0.6\nrelease mouse 0\nframes 1");
        Assert.Equal(2, log.Split('\n').Count(l => l == "Instantiated LightningBall(Clone)"));
        Assert.Equal("8/0", Text("A7"));
        var save = GameObject.Find("Player").GetComponent<WeaponSaveManager>();
        var saved = save.GetCurrentWeapons();
        // Zeroing the clip before the restore shows that SetCurrentWeapons puts back the saved 8.
        PlayerShooting7.clip = 0;
        save.SetCurrentWeapons(saved);
        Assert.Equal(8, PlayerShooting7.clip);
    }

    [Fact]
    public void J28_PooledInstanceIsReturnedAndHandedOutAgain()
    {
        var game = new Game(@"{ ""objects"": [ { ""name"": ""Spawner"", ""components"": [ { ""type"": ""PooledObject"" } ] } ] }");
        // GetPooledInstance on the scene object creates a clone that holds a reference to its
        // pool.
        var log = game.Play("frames 1\ncall Spawner PooledObject GetPooledInstance 0\nframes 1");
        var first = GameObject.Find("Spawner(Clone)").GetComponent<PooledObject>();
        Assert.NotNull(first.Pool);
        game.Then("call Spawner(Clone) PooledObject ReturnToPool\nframes 2");
        // After the return the clone still exists but is inactive.
        Assert.False(first.gameObject.activeSelf);
        log = game.Then("call Spawner PooledObject GetPooledInstance 0\nframes 1");
        // Only one instantiation appears in the log, and the clone found is the first one again.
        Assert.Single(log.Split('\n'), l => l == "Instantiated Spawner(Clone)");
        Assert.Same(first, GameObject.Find("Spawner(Clone)").GetComponent<PooledObject>());
    }

    // An exploding Rock whose ten triangles each lie at x = their index, with a simplifier when a percentage is given.
    static string Rock(string percentage)
    {
        // Integer division groups the vertices in threes: vertices 0 to 2 sit at x = 0, 3 to 5 at
        // x = 1, and so on up to 27 to 29 at x = 9. Triangle t uses vertices 3t to 3t + 2, so it
        // lies at x = t.
        var vertices = string.Join(",", Enumerable.Range(0, 30).Select(i => "[" + i / 3 + ",0,0]"));
        return (@"{ 'objects': [ { 'name': 'Rock', 'components': [ { 'type': 'MeshFilter', 'mesh': { 'vertices': [" + vertices + "], 'triangles': ["
            + string.Join(",", Enumerable.Range(0, 30)) + "] } }, { 'type': 'MeshExploder' } ] }"
            + (percentage == null ? "" : ", { 'name': 'S', 'components': [ { 'type': 'MeshSimplifier', 'FragmentPercentage': " + percentage + " } ] }")).Replace('\'', '"') + " ] }";
    }

    [Fact]
    public void J29_ExplosionAt30PercentThrowsEveryThirdTriangle()
    {
        var log = new Game(Rock("30")).Play("frames 1\ncall Rock MeshExploder Explode\nshow Rock");
        // 30 percent of 10 triangles gives 3 fragments. 18 vertices is 6 per fragment, the same
        // ratio as 60 vertices for 10 fragments below.
        Assert.Contains("MeshExploder Rock: 3 fragments, mesh of 18 vertices", log);
        var kept = log.Split('\n').Single(l => l.Contains("MeshExploder: explosionMesh"));
        // The kept triangles include those at x = 3 and x = 6 but not the one at x = 1.
        Assert.Contains("(3.0, 0.0, 0.0)", kept);
        Assert.Contains("(6.0, 0.0, 0.0)", kept);
        Assert.DoesNotContain("(1.0, 0.0, 0.0)", kept);
    }

    [Fact]
    public void WithoutASimplifierEveryTriangleExplodes()
    {
        var log = new Game(Rock(null)).Play("frames 1\ncall Rock MeshExploder Explode");
        Assert.Contains("MeshExploder Rock: 10 fragments, mesh of 60 vertices", log);
    }

    [Fact]
    public void PoolManagerReusesItsObjectsInTurnAtTheGivenPlace()
    {
        var game = new Game(@"{ ""objects"": [ { ""name"": ""Pools"", ""components"": [ { ""type"": ""poolmanager"" } ] }, { ""name"": ""Bolt"" } ] }");
        // Creates a pool of two Bolt copies. The rotation (0, 0.6, 0, 0.8) is a unit quaternion,
        // since 0.36 + 0.64 = 1.
        game.Play("frames 1\ncall Pools poolmanager CreatePool Bolt 2\ncall Pools poolmanager ReuseObject Bolt 1,2,3 0,0.6,0,0.8");
        var first = GameObject.Find("Bolt(Clone)");
        Assert.Equal(new Vector3(1, 2, 3), first.transform.position);
        Assert.Equal(new Quaternion(0, 0.6f, 0, 0.8f), first.transform.rotation);
        game.Then("call Pools poolmanager ReuseObject Bolt 0,0,5 0,0,0,1\ncall Pools poolmanager ReuseObject Bolt 0,0,9 0,0,0,1");
        // The third reuse of a two-object pool returns to the first object and moves it to (0, 0,
        // 9).
        Assert.Equal(new Vector3(0, 0, 9), first.transform.position);
    }

    [Fact]
    public void J30_ChildDoorMarksItselfAsChild()
    {
        var log = new Game(@"{ ""objects"": [ { ""name"": ""Child"", ""components"": [ { ""type"": ""ChildDoor"" } ] } ] }").Play("frames 1\nshow Child");
        Assert.Contains("ChildDoor: isChild = True", log);
    }

    [Fact]
    public void ReloadFillsTheClipOnlyUpToItsSizeFromTheReserve()
    {
        var game = Start("frames 2\npress 2\nframes 1");
        // The clip holds 12. From 5 it takes 7 of the 100 in reserve, leaving 93. With only 3 in
        // reserve it reaches 8 and empties the reserve.
        PlayerShooting2.clip = 5; PlayerShooting2.ammo2 = 100;
        game.Then("press r\nwait 1.1");
        Assert.Equal(12, PlayerShooting2.clip); Assert.Equal(93, PlayerShooting2.ammo2);
        PlayerShooting2.clip = 5; PlayerShooting2.ammo2 = 3;
        game.Then("press r\nwait 1.1");
        Assert.Equal(8, PlayerShooting2.clip); Assert.Equal(0, PlayerShooting2.ammo2);
        Assert.Equal("8/0", Text("A2"));
    }

    [Fact]
    public void EmptyWeaponDoesNotFireAndFullClipDoesNotReload()
    {
        var game = Start("frames 2\npress 2\nframes 1\npress mouse 0\nframes 1");
        // Start left the clip at 0 when fire was pressed. A full clip of 12 then starts no reload
        // and leaves the 5 in reserve untouched.
        PlayerShooting2.clip = 12; PlayerShooting2.ammo2 = 5;
        var log = game.Then("press r\nwait 1.1");
        Assert.DoesNotContain("Bullet(Clone)", log);
        Assert.DoesNotContain("trigger Reload", log);
        Assert.Equal(5, PlayerShooting2.ammo2);
    }

    [Fact]
    public void WeaponThatIsNotSelectableIsSkipped()
    {
        // Pressing 3 while on weapon 2 changes nothing, because slot S3 is inactive.
        var game = Start("frames 2\npress 2\nframes 1\npress 3\nframes 1");
        Assert.True(Shown("Gun2")); Assert.False(Shown("Gun3"));
        // Scrolling up from weapon 2 does not land on weapon 3 either.
        game.Then("axis Mouse ScrollWheel 0.1\nframes 1\naxis Mouse ScrollWheel 0\nframes 2");
        Assert.True(Shown("Gun2")); Assert.False(Shown("Gun3"));
        // With slot S4 hidden, pressing g throws nothing, even though a dynamite charge is
        // available.
        GameObject.Find("Player/S4").SetActive(false);
        PlayerShooting4.ammo4 = 1;
        var log = game.Then("press g\nframes 2");
        Assert.DoesNotContain("Dynamite(Clone)", log);
        Assert.True(Shown("Gun2"));
    }
}
