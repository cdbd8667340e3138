using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class CombatTests
{
    /// <summary>A scene with the player (and the Manager and HUD its health needs), plus the given objects and prefabs.</summary>
    static Game Scene(string objects, string prefabs = "")
    {
        return new Game($$"""
            { "objects": [
              { "name": "Hud", "components": [ { "type": "Image" } ] },
              { "name": "Manager", "tag": "Manager", "components": [ { "type": "saveload", "enabled": false } ] },
              { "name": "Player", "tag": "Player", "position": [0,1,0], "components": [ { "type": "CharacterController" }, { "type": "PlayerHealth", "damageImage": "Hud" } ] },
              {{objects}} ],
              "prefabs": [ {{prefabs}} ] }
            """);
    }
    const string Enemy = """ "tag": "Enemy", "components": [ { "type": "Animator" }, { "type": "Rigidbody", "isKinematic": true, "useGravity": false, "mass": 100 }, { "type": "CapsuleCollider" }, """;
    static EnemyHealth Health(string name) { return GameObject.Find(name).GetComponent<EnemyHealth>(); }
    static int Count(string log, string text) { return Regex.Matches(log, Regex.Escape(text)).Count; }

    [Fact]
    public void J17_DynamiteExplodesAndItsBlastHurtsTheEnemiesInReach()
    {
        var game = Scene("""
            { "name": "Dynamite", "position": [0,1,10], "components": [ { "type": "AudioSource" }, { "type": "projectile", "explosion": "Explosion", "fire": "Fire", "DynoAudio": "Dynamite", "waitTime": 0.5 } ] },
            { "name": "Near", "position": [0,1,11], {{E}} { "type": "EnemyHealth", "currentHealth": 800, "enemy": "Near" } ] },
            { "name": "Far", "position": [0,1,20], {{E}} { "type": "EnemyHealth", "currentHealth": 800, "enemy": "Far" } ] }
            """.Replace("{{E}}", Enemy), """
            { "name": "Explosion", "components": [ { "type": "Explosion", "force": "Force" } ] },
            { "name": "Force", "tag": "Explosiondmg", "components": [ { "type": "SphereCollider", "isTrigger": true, "radius": 3 } ] },
            { "name": "Fire" }
            """);
        game.Play("wait 0.4");
        Assert.NotNull(GameObject.Find("Dynamite"));
        var log = game.Then("wait 0.3");
        Assert.Null(GameObject.Find("Dynamite"));
        Assert.Contains("Instantiated Explosion(Clone)", log);
        Assert.Contains("Instantiated Fire(Clone)", log);
        Assert.Equal(300, Health("Near").currentHealth);
        Assert.Equal(800, Health("Far").currentHealth);
        game.Then("wait 0.2");
        Assert.Null(GameObject.Find("Force(Clone)"));
    }

    [Fact]
    public void J18_SpawnerSendsOneEnemyEachSpawnTimeOnlyWhileThePlayerIsNear()
    {
        var game = Scene("""{ "name": "Spawner", "position": [0,0,20], "components": [ { "type": "EnemyManager", "enemy": "Zombie", "spawnTime": 2, "spawnRadius": 10, "SpawnCount": 2 } ] }""",
            """{ "name": "Zombie" }""");
        var log = game.Play("wait 3");
        Assert.Equal(0, Count(log, "Instantiated Zombie(Clone)"));
        log = game.Then("move Player 0 1 15\nwait 1.5");
        Assert.Equal(1, Count(log, "Instantiated Zombie(Clone)"));
        Assert.Equal(new Vector3(0, 0, 20), GameObject.Find("Zombie(Clone)").transform.position);
        log = game.Then("wait 6");
        Assert.Equal(2, Count(log, "Instantiated Zombie(Clone)"));
    }

    [Fact]
    public void J19_EnemyChasesAndFacesThePlayerAndStopsAtItsStoppingDistance()
    {
        var game = Scene("""
            { "name": "Zombie", "position": [0,1,10], {{E}} { "type": "NavMeshAgent", "speed": 2, "stoppingDistance": 1.5 },
              { "type": "EnemyHealth", "currentHealth": 100, "enemy": "Zombie" }, { "type": "EnemyMovement" } ] }
            """.Replace("{{E}}", Enemy));
        game.Play("wait 2");
        var z = GameObject.Find("Zombie").transform;
        Assert.InRange(z.position.z, 5.5f, 6.5f);
        Assert.True(Vector3.Dot(z.forward, Vector3.back) > 0.99f);
        game.Then("move Player 10 1 6\nwait 10");
        Assert.InRange(Vector3.Distance(z.position, new Vector3(10, 1, 6)), 1.4f, 1.6f);
        Assert.True(Vector3.Dot(z.forward, Vector3.right) > 0.99f);
    }

    [Fact]
    public void J20_FiredBulletHitsTheEnemyWhichLosesHealthAndIsKnockedBack()
    {
        InputManager.Fire = KeyCode.Mouse0;
        var game = Scene("""
            { "name": "Gun", "position": [0,1,0], "components": [ { "type": "AudioSource" }, { "type": "Animator" }, { "type": "Light" }, { "type": "PlayerShooting1", "projectile": "bullet", "speed": 100 } ] },
            { "name": "Zombie", "position": [0,1,2], "rotation": [0,180,0], {{E}} { "type": "EnemyHealth", "currentHealth": 500, "enemy": "Zombie" } ] }
            """.Replace("{{E}}", Enemy), """{ "name": "bullet", "components": [ { "type": "Rigidbody", "useGravity": false }, { "type": "SphereCollider", "radius": 0.1 } ] }""");
        var log = game.Play("press Mouse0\nframes 3");
        Assert.Equal(300, Health("Zombie").currentHealth);
        Assert.Contains("Animator Zombie: trigger Gethit", log);
        game.Then("wait 1");
        var zombie = GameObject.Find("Zombie");
        Assert.InRange(zombie.transform.position.z, 3.5f, 4.2f);
        Assert.True(zombie.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void EnemyDamageDependsOnWhatHitsIt()
    {
        static string Lane(int x, string shot, bool trigger = false, string tag = "Untagged") => $$"""
            { "name": "E{{x}}", "position": [{{x}},1,3], {{Enemy}} { "type": "EnemyHealth", "currentHealth": 1000, "enemy": "E{{x}}" } ] },
            { "name": "{{shot}}", "tag": "{{tag}}", "position": [{{x}},1,0], "components": [ { "type": "Rigidbody", "useGravity": false, "velocity": [0,0,10] }, { "type": "SphereCollider", "radius": 0.1, "isTrigger": {{(trigger ? "true" : "false")}} } ] }
            """;
        var game = Scene(string.Join(",", Lane(10, "bullet(Clone)"), Lane(20, "bulletauto(Clone)"), Lane(30, "bulletshotgun(Clone)"), Lane(40, "bulletteen(Clone)"),
            Lane(50, "rifle", true, "Bulletrifle"), Lane(60, "blast", true, "Explosiondmg"), Lane(70, "stone")));
        game.Play("wait 0.5");
        Assert.Equal(new[] { 800, 850, 750, 975, 750, 500, 1000 }, new[] { 10, 20, 30, 40, 50, 60, 70 }.Select(x => Health("E" + x).currentHealth));
    }

    [Fact]
    public void EnemyDiesAtZeroHealthOnceStopsAndIsRemovedTenSecondsLater()
    {
        var game = Scene("""
            { "name": "Zombie", "position": [0,1,10], {{E}} { "type": "AudioSource" }, { "type": "NavMeshAgent", "speed": 2 },
              { "type": "EnemyHealth", "currentHealth": 600, "enemy": "Zombie", "attackAudio": "Zombie", "deadClip": "death" }, { "type": "EnemyMovement" } ] },
            { "name": "Blast", "tag": "Explosiondmg", "position": [50,1,0], "components": [ { "type": "Rigidbody", "isKinematic": true }, { "type": "SphereCollider", "isTrigger": true, "radius": 2 } ] }
            """.Replace("{{E}}", Enemy));
        var log = game.Play("move Blast 0 1 10\nframes 3\nmove Blast 50 1 0\nframes 3");
        Assert.Equal(100, Health("Zombie").currentHealth);
        Assert.DoesNotContain("trigger Dead", log);
        log = game.Then("move Blast 0 1 9\nframes 3\nmove Blast 50 1 0\nframes 3\nmove Blast 0 1 9\nframes 3");
        Assert.Equal(-400, Health("Zombie").currentHealth);
        Assert.Equal(1, Count(log, "trigger Dead"));
        Assert.Contains("Audio Zombie: one shot death", log);
        var z = GameObject.Find("Zombie").transform.position;
        game.Then("wait 9.5");
        Assert.Equal(z, GameObject.Find("Zombie").transform.position);
        Assert.Contains("Destroyed Zombie", game.Then("wait 0.5"));
    }

    [Fact]
    public void KickPushesTheEnemyAlongTheKickAndItSettlesAQuarterSecondLater()
    {
        var game = Scene("""
            { "name": "Zombie", "position": [10,1,0], {{E}} { "type": "EnemyHealth", "currentHealth": 100, "enemy": "Zombie" } ] },
            { "name": "Legs", "tag": "Legs", "position": [10,1,-5], "rotation": [0,180,0], "components": [ { "type": "BoxCollider", "isTrigger": true } ] }
            """.Replace("{{E}}", Enemy));
        game.Play("move Legs 10 1 0\nframes 2");
        var rb = GameObject.Find("Zombie").GetComponent<Rigidbody>();
        Assert.False(rb.isKinematic);
        Assert.True((rb.velocity - new Vector3(6, 0, 0)).magnitude < 0.01f);
        game.Then("wait 0.3");
        Assert.True(rb.isKinematic);
        Assert.Equal(100, Health("Zombie").currentHealth);
    }

    [Fact]
    public void CompanionFiresBurstsOfSixThenPauses()
    {
        var game = Scene("""
            { "name": "Teen", "position": [3,0,0], "rotation": [0,90,0], "components": [ { "type": "Animator" }, { "type": "Rigidbody", "isKinematic": true }, { "type": "SphereCollider", "isTrigger": true, "radius": 20 },
              { "type": "NavMeshAgent", "speed": 3, "stoppingDistance": 5 }, { "type": "ParticleSystem" },
              { "type": "teen", "character": "Teen", "ps1": "Teen", "ps2": "Teen", "projectile": "bulletteen" } ] },
            { "name": "Imp", "position": [10,0,0], {{E}} { "type": "EnemyHealth", "currentHealth": 1000, "enemy": "Imp" } ] }
            """.Replace("{{E}}", Enemy).Replace("\"mass\": 100", "\"mass\": 100000"),
            """{ "name": "bulletteen", "components": [ { "type": "Rigidbody", "useGravity": false }, { "type": "SphereCollider", "radius": 0.1 } ] }""");
        var log = game.Play("wait 2");
        Assert.Equal(6, Count(log, "trigger Shoot"));
        Assert.Equal(850, Health("Imp").currentHealth);
        Assert.Equal(6, Count(game.Then("wait 1"), "trigger Shoot"));
        Assert.Equal(7, Count(game.Then("wait 0.85"), "trigger Shoot"));
    }
    [Fact]
    public void BirdsHurtThePlayerWithAnEggAndARocket()
    {
        var game = Scene("""
            { "name": "Bird", "position": [5,6,0], "components": [ { "type": "Animator" }, { "type": "EnemyHealth", "currentHealth": 100, "enemy": "Bird", "isbird": true, "Egg": "Egg", "eggpoint": "Bird" } ] },
            { "name": "Bird3", "position": [0.5,0.25,-5], "components": [ { "type": "Animator" }, { "type": "EnemyHealth", "currentHealth": 100, "enemy": "Bird3", "isbird3": true, "rocket": "Rocket", "rocketpoint": "Bird3", "ProjectileSpeed": 10 } ] }
            """, """
            { "name": "Egg", "components": [ { "type": "Rigidbody", "isKinematic": true }, { "type": "SphereCollider", "isTrigger": true, "radius": 0.2 }, { "type": "eggthrowpop", "eggpop": "Splat", "eggthrow": "Egg" } ] },
            { "name": "Rocket", "components": [ { "type": "Rigidbody", "useGravity": false }, { "type": "SphereCollider", "isTrigger": true, "radius": 0.3 }, { "type": "rocket", "explosion": "Boom" } ] },
            { "name": "Splat" }, { "name": "Boom" }
            """);
        var log = game.Play("wait 0.3");
        Assert.Contains("Instantiated Splat(Clone)", log);
        Assert.Equal(985, GameObject.Find("Player").GetComponent<PlayerHealth>().currentHealth);
        log = game.Then("wait 0.5");
        Assert.Contains("Instantiated Boom(Clone)", log);
        Assert.Equal(910, GameObject.Find("Player").GetComponent<PlayerHealth>().currentHealth);
        // A rocket that misses is gone three seconds after its shot; out of range the bird stops firing.
        game.Then("move Player 20 1 0\nwait 0.5\nmove Player 0 1 40\nwait 3.5");
        Assert.Null(GameObject.Find("Rocket(Clone)"));
    }

    [Fact]
    public void LavaMonsterCrumblesOnceWhenItsHealthIsGone()
    {
        var game = Scene("""
            { "name": "Boss", "position": [0,0,20], {{E}} { "type": "EnemyHealth", "currentHealth": 0, "enemy": "Boss" } ] },
            { "name": "Lava", "position": [0,0,25], "components": [ { "type": "lavamonster", "Enemy": "Boss", "eh": "Boss", "crumble": "Crumble" } ] }
            """.Replace("{{E}}", Enemy), """{ "name": "Crumble" }""");
        var log = game.Play("wait 2");
        Assert.Null(GameObject.Find("Boss"));
        Assert.Equal(1, Count(log, "Instantiated Crumble(Clone)"));
    }

    [Fact]
    public void CageHangsOnItsJointUntilThePlayerWalksInThenFalls()
    {
        var game = Scene("""
            { "name": "Cage", "position": [0,5,8], "components": [ { "type": "BoxCollider" }, { "type": "BoxCollider", "isTrigger": true, "size": [4,12,4] },
              { "type": "Rigidbody" }, { "type": "CharacterJoint" }, { "type": "AudioSource" }, { "type": "cagebreak", "cageaudio": "Cage", "chainbreak": "chain", "scream": "scream" } ] }
            """);
        game.Play("wait 1");
        var cage = GameObject.Find("Cage");
        Assert.Equal(5f, cage.transform.position.y);
        var log = game.Then("move Player 0 1 8\nwait 1.5");
        Assert.Contains("Audio Cage: one shot chain", log);
        Assert.Contains("Audio Cage: one shot scream", log);
        Assert.Null(cage.GetComponent<CharacterJoint>());
        Assert.Equal(0.5f, cage.transform.position.y, 3);
    }
}
