// The scenes that the scripts load, laid out in code with the fewest objects their scripts need.
// Nothing is drawn: art is left out, and each object is only a name, a place and its components.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// The scene names mix case. Engine.Load matches them ignoring case, and the goals lead Level1,
    /// then level3, then Level2.
    /// </summary>
    public static void Register()
    {
        Engine.Register("menuPrincipal", () => { Add<scripteMenu>(Obj("Menu")); MenuMusic(); });
        Engine.Register("map", () => { Add<selectLevel>(Obj("Map")); MenuMusic(); });
        Engine.Register("credit", () =>
        {
            Add<scriptCredit>(Obj("Credit"));
            // The test expects the papyrus to end at y = −5 + 50 × 0.1 = 0.
            Add<Papyrus>(Obj("Papyrus", 0, -5), p => { p.delay = 50; p.movement = new Vector3(0, 0.1f, 0); });
        });
        // Only Level1's goal takes settings here: the next scene and a step of 0.05 per frame
        // along x.
        Engine.Register("Level1", () => Level(g => Add<goalScript>(g, s => { s.next = "level3"; s.direction = new Vector3(0.05f, 0, 0); })));
        Engine.Register("level3", () => Level(g => Add<goalScript2>(g)));
        Engine.Register("Level2", () => Level(g => Add<goalScript3>(g)));
    }

    static void MenuMusic()
    {
        var music = Obj("Audio Source");
        Add<AudioSource>(music);
        Add<musMenu>(music);
    }

    // The player starts at the centre; each thing lies in one of the eight headings from it.
    static void Level(Action<GameObject> goal)
    {
        // Both players share one list, so either player plays the same two sources.
        var sounds = new List<AudioSource> { Sound("pickup"), Sound("spawn") };
        Player("Player", 0, sounds, true);
        // Player2 sits beside Background2 at x = 100, where the camera goes when the view
        // switches.
        Player("Player2", 100, sounds, false);
        Obj("Background");
        Obj("Background2", 100);
        Add<CameraLevel1>(Obj("Main Camera"));
        var fade = Obj("Fade");
        // Fade starts fully black, with alpha 1.
        Add<SpriteRenderer>(fade, r => r.color = new Color(0, 0, 0, 1));
        Add<Fade>(fade, f => f.sounds = new List<AudioSource> { Sound("win"), Sound("loss") });
        Add<Bonus>(Circle(Obj("Bonus", 3, 0)));
        var laser = Add<Laser>(Circle(Obj("Laser", -3, 0)));
        // The renderer is added here because Circle already gave the laser its Collider2D. The
        // button turns both of them off.
        Add<Renderer>(laser.gameObject);
        Add<Trap>(Circle(Obj("Trap", 0, -3)));
        Add<FalseWall>(Circle(Obj("FalseWall", 3, 3)));

        // The enemy is solid and so is the player, so their contact arrives as OnCollisionEnter2D
        // rather than as a trigger.
        var enemy = Circle(Obj("Enemy", -4, -4), false);
        Add<Rigidbody2D>(enemy, b => b.drag = 2);
        Add<Trap>(enemy);
        var patrol = Add<scriptEnnemi>(enemy, s => s.speed = 3);
        // Child order matters: the waypoints are children 0 to 2, and Toxines is child 3. Point0
        // sits on the enemy's own spawn.
        foreach (var (name, x, y) in new[] { ("Point0", -4, -4), ("Point1", -8, -8), ("Point2", -8, -4), ("Toxines", -4, -4) })
            Obj(name, x, y).transform.parent = enemy.transform;
        // This must come after the loop above, since Find skips inactive objects.
        GameObject.Find("Toxines").SetActive(false);

        var fog = Add<Fog>(Obj("Fog", 6, 6), f => f.victimes.Add(patrol));
        var door = Add<Door>(Obj("Door", 0, 6));
        var watch = Add<VideoCamera>(Obj("VideoCamera", -6, 6));
        Add<Button>(Circle(Obj("Button", 0, 3)), b =>
        {
            b.targetsD.Add(door);
            b.targetsL.Add(laser);
            b.targetsF.Add(fog);
            b.targetsV.Add(watch);
        });

        string[] kinds = { "sp_chariot", "sp_gemme_bleu", "sp_gemme_rose" };
        for (int k = 0; k < 3; k++)
            for (int i = 1; i < 4; i++) Obj(kinds[k] + i, 20 + i, 20 + k);
        Add<getCollectable>(Obj("Collectables"));
        Add<musicScript>(Obj("Music"));

        var osef = Obj("Osef", 3, -3);
        Add<Renderer>(osef);
        // A 3D trigger, which only the players' 3D Colliders can meet.
        Add<Collider>(osef, c => c.isTrigger = true);
        Add<scriptOsef>(osef);

        var end = Circle(Obj("Goal", 6, 0));
        Add<AudioSource>(end);
        // Goal carries its own AudioSource, which the tests read as the sign that it was reached.
        goal(end);
    }

    static void Player(string name, float x, List<AudioSource> sounds, bool focus)
    {
        var p = Circle(Obj(name, x, 0), false);
        Add<Collider>(p);
        // With mass 0.02, a force changes velocity by 50 times the force per second before drag.
        Add<Rigidbody2D>(p, b => { b.mass = 0.02f; b.drag = 5; });
        Add<PlayerScript>(p, s => { s.sounds = sounds; s.focus = focus; });
    }

    static AudioSource Sound(string name) => Add<AudioSource>(Obj(name));

    static GameObject Circle(GameObject g, bool trigger = true)
    {
        Add<Collider2D>(g, c => c.isTrigger = trigger);
        return g;
    }

    static GameObject Obj(string name, float x = 0, float y = 0)
    {
        var g = new GameObject(name);
        g.transform.position = new Vector3(x, y, 0);
        return g;
    }

    /// <summary>
    /// set runs after AddComponent, so Awake has already run and sees the default field values.
    /// </summary>
    static T Add<T>(GameObject g, Action<T> set = null) where T : Component, new()
    {
        var c = g.AddComponent<T>();
        set?.Invoke(c);
        return c;
    }
}
