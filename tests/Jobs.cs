/*
 * Plays the example scenes through the stub engine and checks what each script leaves behind:
 * active flags, positions, renderer state, played sounds and the saved collectable rows. Every
 * test first loads a scene, which removes the previous scene's objects except those kept across
 * loads, then steps frames with Run or Until, feeding the Horizontal and Vertical axes and button
 * names. Engine, Input and scene state are static and shared by all tests. Until serves both as a
 * wait and as a count of elapsed frames, and some tests add those counts up to reach a script's
 * timer exactly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads one of the example's scenes and plays it frame by frame, as a player would.
public class Jobs
{
    /// <summary>
    /// Register overwrites layouts by name, so registering again elsewhere does no harm.
    /// </summary>
    static Jobs() => Scenes.Register();

    static void Load(string scene) => SceneManager.LoadScene(scene);
    static string Scene => SceneManager.GetActiveScene().name;
    static GameObject F(string name) => GameObject.Find(name);
    /// <summary>
    /// Throws NullReferenceException when the object is missing or inactive, because Find returns
    /// null for both.
    /// </summary>
    static T C<T>(string name) where T : Component => F(name).GetComponent<T>();

    /// <summary>
    /// The same keys are passed on every frame, and the stub's GetButtonDown only checks that list,
    /// so a key given here counts as pressed on each of those frames.
    /// </summary>
    static void Run(int frames, float h = 0, float v = 0, params string[] keys)
    {
        for (int i = 0; i < frames; i++)
            Engine.Frame(new Dictionary<string, float> { ["Horizontal"] = h, ["Vertical"] = v }, keys);
    }

    // Frames run until done holds, holding the axes; fails the test when it never does.
    static int Until(Func<bool> done, float h = 0, float v = 0, int most = 600)
    {
        int n = 0;
        for (; !done(); n++)
        {
            Assert.True(n < most, "never happened");
            Run(1, h, v);
        }
        return n;
    }

    /// <summary>
    /// The first three slots of the given level's row.
    /// </summary>
    static bool[] Row(PlayerScript p, int level) => Enumerable.Range(0, 3).Select(i => p.getCollectable()[level, i]).ToArray();

    [Fact]
    public void MovementTurnsToEachHeadingAndMovesOnlyTheFocusedPlayer()
    {
        Load("Level1");
        // The first frame runs each script's Start.
        Run(1);
        Transform p = F("Player").transform, p2 = F("Player2").transform;
        var still = p2.position;
        // Each angle is the heading of (h, v) measured from +x and kept in 0 to 360, so (-1, -1)
        // gives 225.
        foreach (var (h, v, angle) in new[] { (1, 0, 0), (1, 1, 45), (0, 1, 90), (-1, 1, 135), (-1, 0, 180), (-1, -1, 225), (0, -1, 270), (1, -1, 315) })
        {
            Run(1, h, v);
            Assert.Equal(angle, p.eulerAngles.z, 3);
        }
        float x = p.position.x;
        Run(5, 1, 0);
        Assert.True(p.position.x > x);
        // Exact equality shows that no force at all reached the unfocused player.
        Assert.Equal(still, p2.position);
    }

    [Fact]
    public void Fire1SwitchesViewAndFocus()
    {
        Load("Level1");
        Run(1);
        var cam = F("Main Camera").transform;
        PlayerScript p1 = C<PlayerScript>("Player"), p2 = C<PlayerScript>("Player2");
        Run(1, 0, 0, "Fire1");
        Assert.Equal(F("Background2").transform.position, cam.position);
        Assert.False(p1.focus);
        Assert.True(p2.focus);
        Run(1, 0, 0, "Fire1");
        Assert.Equal(F("Background").transform.position, cam.position);
        Assert.True(p1.focus);
        Assert.False(p2.focus);
    }

    [Fact]
    public void BonusIsPickedUpAndSaved()
    {
        Load("Level1");
        Run(1);
        var player = C<PlayerScript>("Player");
        // Walking right from the centre reaches Bonus at (3, 0), then Goal at (6, 0).
        Until(() => F("Bonus") == null, 1, 0);
        Assert.True(C<AudioSource>("pickup").isPlaying);
        Until(() => C<AudioSource>("Goal").isPlaying, 1, 0);
        Assert.Equal(new[] { true, true, false }, Row(player, 0));
    }

    [Fact]
    public void ButtonWorksDoorLaserFogAndCamera()
    {
        Load("Level1");
        // Fog is looked up before the first frame because it is inactive afterwards, and Find
        // skips inactive objects.
        GameObject door = F("Door"), fog = F("Fog");
        var laser = C<Laser>("Laser");
        var watch = C<VideoCamera>("VideoCamera");
        var enemy = F("Enemy").transform;
        // Child 3 is Toxines, going by the layout's order, and Find cannot reach it while it is
        // hidden.
        var toxines = enemy.GetChild(3).gameObject;
        Run(1);
        Assert.False(fog.activeSelf);
        // Walking up from the centre reaches Button at (0, 3) before Door at (6 units up).
        Until(() => !door.activeSelf, 0, 1);
        Assert.False(laser.GetComponent<Renderer>().enabled);
        Assert.False(laser.GetComponent<Collider2D>().enabled);
        Assert.True(fog.activeSelf);
        Assert.True(toxines.activeSelf);
        Assert.Equal(45, watch.speed);
        Run(100);
        var at = enemy.position;
        Run(100);
        Assert.Equal(at.x, enemy.position.x, 1);
        Assert.Equal(at.y, enemy.position.y, 1);
        Run(60);
        Assert.Equal(90, watch.speed);
        // Counting from the press, 260 frames have run, so this brings the total to laser.time
        // minus 10, and the next 10 frames reach laser.time.
        Run(laser.time - 270);
        Assert.False(laser.GetComponent<Renderer>().enabled);
        Run(10);
        Assert.True(laser.GetComponent<Renderer>().enabled);
        Assert.True(laser.GetComponent<Collider2D>().enabled);
    }

    [Fact]
    public void LaserTrapAndEnemyKillAndRestartTheLevel()
    {
        // Each heading leads to a deadly thing in the shared layout: left to Laser, down to Trap,
        // and down-left to Enemy.
        foreach (var (scene, h, v) in new[] { ("Level1", -1, 0), ("level3", 0, -1), ("Level2", -1, -1) })
        {
            Load(scene);
            Run(1);
            var player = F("Player");
            var fade = C<SpriteRenderer>("Fade");
            // player keeps the old object, which compares equal to null once it is destroyed. The
            // restarted level's new Player is found by name.
            Until(() => player == null, h, v);
            Assert.True(C<AudioSource>("loss").isPlaying);
            Until(() => F("Player") != null, 0, 0, 100);
            // fade still refers to the old level's renderer, whose color field stays readable.
            // This checks that the screen was nearly black when the level restarted.
            Assert.True(fade.color.a > 0.95f);
            Assert.Equal(scene, Scene);
        }
    }

    [Fact]
    public void FalseWallGoesOnContact()
    {
        Load("Level1");
        Run(1);
        Until(() => F("FalseWall") == null, 1, 1);
    }

    [Theory]
    [InlineData(false, new[] { 0, 1, 2, 1, 0 })]
    [InlineData(true, new[] { 0, 1, 2, 0, 1 })]
    public void EnemyPatrolsItsWaypoints(bool loop, int[] order)
    {
        // The enemy starts on Point0, so waypoint 0 is seen first. A waypoint is recorded only
        // when it differs from the last one recorded.
        Load("Level1");
        var enemy = F("Enemy").transform;
        enemy.GetComponent<scriptEnnemi>().loop = loop;
        var seen = new List<int>();
        Until(() =>
        {
            for (int i = 0; i < 3; i++)
                if (Vector2.Distance(enemy.position, enemy.GetChild(i).position) < 0.06f && (seen.Count == 0 || seen[^1] != i)) seen.Add(i);
            return seen.Count == order.Length;
        }, 0, 0, 2000);
        Assert.Equal(order, seen);
    }

    [Fact]
    public void EnemyWithOneWaypointStaysAtItsSpawnWithoutErrors()
    {
        Load("Level1");
        // The enemy is built after the load, with Spawn as its only waypoint and no collider.
        // Engine.Call prints the behaviour's name on an exception, so if no output contains Guard,
        // nothing threw.
        var enemy = new GameObject("Guard");
        enemy.AddComponent<Rigidbody2D>();
        enemy.AddComponent<scriptEnnemi>().speed = 3;
        foreach (var name in new[] { "Spawn", "Toxines" }) new GameObject(name).transform.parent = enemy.transform;
        var log = new System.IO.StringWriter();
        var console = Console.Out;
        Console.SetOut(log);
        try { Run(20); }
        finally { Console.SetOut(console); }
        Assert.DoesNotContain("Guard", log.ToString());
        Assert.Equal(new Vector3(0, 0, 0), enemy.transform.position);
    }

    [Fact]
    public void CameraSweepsWithinItsBounds()
    {
        Load("Level1");
        var watch = C<VideoCamera>("VideoCamera");
        float low = 0, high = 0;
        for (int i = 0; i < 300; i++)
        {
            Run(1);
            // Maps the angle from 0..360 to -180..180. For example, 350 gives 530 % 360 − 180 =
            // −10.
            float offset = (watch.transform.eulerAngles.z + 180) % 360 - 180;
            low = Math.Min(low, offset);
            high = Math.Max(high, offset);
        }
        // low and high start at 0, so the sweep must reach both sides within 2 degrees of bounds
        // in 300 frames.
        Assert.InRange(high, watch.bounds - 2, watch.bounds + 2);
        Assert.InRange(low, -watch.bounds - 2, -watch.bounds + 2);
    }

    [Fact]
    public void GoalsLeadThroughTheLevelsAndSaveTheirRows()
    {
        Load("Level1");
        foreach (var (level, next) in new[] { (0, "level3"), (1, "Level2"), (2, "menuPrincipal") })
        {
            // Runs Start in each newly loaded scene before the player walks.
            Run(1);
            var player = C<PlayerScript>("Player");
            Until(() => C<AudioSource>("Goal").isPlaying, 1, 0);
            Assert.True(C<AudioSource>("win").isPlaying);
            if (level == 0)
            {
                // In Level1 the goal sets direction to 0.05 per frame, so 10 frames should move
                // the player 0.5.
                Run(40);
                float x = player.transform.position.x;
                Run(10);
                Assert.InRange(player.transform.position.x - x, 0.45f, 0.55f);
            }
            Until(() => Scene == next, 0, 0, 200);
            // player still refers to the finished level's script.
            Assert.Equal(new[] { true, true, false }, Row(player, level));
        }
    }

    [Fact]
    public void EachLevelOpensDarkAndClears()
    {
        Load("level3");
        var fade = C<SpriteRenderer>("Fade");
        Run(1);
        Assert.True(fade.color.a > 0.9f);
        Run(14);
        Assert.True(fade.color.a < 0.1f);
    }

    [Fact]
    public void CollectablesShowTheSavedOnesAfter120Frames()
    {
        Load("Level1");
        Run(1);
        var player = C<PlayerScript>("Player");
        Until(() => Scene == "level3", 1, 0, 800);
        string[] kinds = { "sp_chariot", "sp_gemme_bleu", "sp_gemme_rose" };
        var icons = new GameObject[3, 3];
        for (int i = 0; i < 3; i++)
            for (int k = 0; k < 3; k++) icons[i, k] = F(kinds[k] + (i + 1));
        Run(1);
        Assert.All(icons.Cast<GameObject>(), g => Assert.False(g.activeSelf));
        Run(119);
        for (int i = 0; i < 3; i++)
            for (int k = 0; k < 3; k++) Assert.Equal(player.getCollectable()[i, k], icons[i, k].activeSelf);
        // Level1's bonus and goal fill slots 0 and 1, so sp_chariot1 and sp_gemme_bleu1 are shown.
        Assert.True(icons[0, 0].activeSelf && icons[0, 1].activeSelf);
    }

    [Fact]
    public void MainMenuButtons()
    {
        foreach (var (button, scene) in new[] { ("launchGame", "map"), ("showCredits", "credit") })
        {
            Load("menuPrincipal");
            Game.Click(button);
            Assert.Equal(scene, Scene);
        }
        Load("menuPrincipal");
        Game.Click("quitGame");
        // Engine.Frame does not check QuitCalled, so later tests still play frames after this.
        Assert.True(Engine.QuitCalled);
    }

    [Fact]
    public void LevelMapButtonsStopTheMenuMusicAndLoadTheLevels()
    {
        foreach (var (button, scene) in new[] { ("toLevel1", "Level1"), ("toLevel2", "level3"), ("toLevel3", "Level2") })
        {
            Load("map");
            Assert.NotNull(F("Audio Source"));
            Game.Click(button);
            // Level layouts have no object named Audio Source, so null here means the menu music
            // was not carried into the level.
            Assert.Null(F("Audio Source"));
            Assert.Equal(scene, Scene);
        }
    }

    [Fact]
    public void CreditsReturnToTheMenuOnAnyKey()
    {
        Load("credit");
        Run(3);
        Assert.Equal("credit", Scene);
        // Any listed button makes anyKeyDown true.
        Run(1, 0, 0, "Jump");
        Assert.Equal("menuPrincipal", Scene);
    }

    [Fact]
    public void MusicKeepsOneCopyAcrossLoads()
    {
        Load("Level1");
        var music = F("Music");
        Load("level3");
        Load("Level2");
        // Each level layout adds a new Music, so Single shows that the later copies were removed
        // and the first one survived.
        Assert.Same(music, Engine.Objects.Single(g => g.name == "Music"));
        Load("menuPrincipal");
        var menu = F("Audio Source");
        Load("map");
        Load("menuPrincipal");
        Assert.Same(menu, Engine.Objects.Single(g => g.name == "Audio Source"));
    }

    [Fact]
    public void PapyrusSlidesForItsDelayThenStops()
    {
        Load("credit");
        var papyrus = C<Papyrus>("Papyrus");
        int delay = papyrus.delay;
        // Here that is −5 + 50 × 0.1 = 0, counting a move on every frame.
        float y = papyrus.transform.position.y + delay * papyrus.movement.y;
        Run(delay);
        Assert.Equal(y, papyrus.transform.position.y, 3);
        Run(10);
        Assert.Equal(y, papyrus.transform.position.y, 3);
    }

    [Fact]
    public void ScriptOsefTogglesItsRendererOn3DContact()
    {
        Load("Level1");
        Run(1);
        var r = C<Renderer>("Osef");
        // Osef at (3, −3) is reached down-right, and only the player's 3D Collider meets its 3D
        // trigger.
        Until(() => !r.enabled, 1, -1);
    }

    // The rules the jobs rest on.

    [Fact]
    public void AddBonusFillsAtMostThreeSlots()
    {
        Load("Level1");
        Run(1);
        var player = C<PlayerScript>("Player");
        for (int i = 0; i < 4; i++) player.addBonus(false);
        Until(() => C<AudioSource>("Goal").isPlaying, 1, 0);
        // The fourth addBonus call finds no free slot, so the row is all true after the goal
        // rather than overflowing.
        Assert.Equal(new[] { true, true, true }, Row(player, 0));
    }

    [Fact]
    public void SecondPressRestoresDoorAndFogRestartsTheLaserAndIsIgnoredByTheCamera()
    {
        Load("Level1");
        GameObject door = F("Door"), fog = F("Fog");
        var laser = C<Laser>("Laser");
        var watch = C<VideoCamera>("VideoCamera");
        Run(1);
        var player = F("Player");
        Until(() => !door.activeSelf, 0, 1);
        // between counts the frames spent stepping off the button and walking back until the door
        // returns, so the second press happens between frames after the first.
        int between = Until(() => player.transform.position.y < 1, 0, -1) + Until(() => door.activeSelf, 0, 1);
        Assert.False(fog.activeSelf);
        Assert.Equal(45, watch.speed);
        // walk counts the frames spent crossing the laser's spot and leaving it. The player
        // survives because the laser's collider is disabled and so left out of contacts.
        int walk = Until(() => Vector2.Distance(player.transform.position, laser.transform.position) < 0.5f, -1, -1)
            + Until(() => Vector2.Distance(player.transform.position, laser.transform.position) > 2, 1, 1);
        Assert.True(player != null);
        Assert.False(C<AudioSource>("loss").isPlaying);
        // This passes laser.time since the first press by about 5 frames while the laser stays
        // off, so the second press restarted its timer, which ends between frames later.
        Run(laser.time - between - walk + 5);
        Assert.False(laser.GetComponent<Renderer>().enabled);
        Run(between);
        Assert.True(laser.GetComponent<Renderer>().enabled);
    }

    [Fact]
    public void OnlyPlayerSetsOffBonusLaserTrapAndGoal()
    {
        Load("Level1");
        Run(1);
        var other = F("Player2").transform;
        foreach (var name in new[] { "Bonus", "Laser", "Trap", "Goal" })
        {
            // Player2 is placed on each thing in turn. None of them should react to it.
            other.position = F(name).transform.position;
            Run(1);
        }
        Run(40);
        Assert.NotNull(F("Bonus"));
        Assert.NotNull(F("Player2"));
        Assert.False(C<AudioSource>("pickup").isPlaying || C<AudioSource>("loss").isPlaying || C<AudioSource>("Goal").isPlaying);
    }
}
