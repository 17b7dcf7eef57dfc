// The start: does the engine's part for the scripts in src/. It loads the main menu, plays one frame per
// line of typed input until the input ends or the game quits, and prints what happens.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Game
{
    public static void Main()
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        SceneManager.LoadScene("menuPrincipal");
        string line;
        while (!Engine.QuitCalled && (line = Console.ReadLine()) != null) Play(line);
        if (Engine.QuitCalled) Console.WriteLine("quit");
        Show();
    }

    /// <summary>
    /// [count] words: Axis=value holds an axis, "click NAME" calls a button's method, "show" prints
    /// the screen, any other word presses that button; the count repeats the line.
    /// </summary>
    static void Play(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
        int count = 1;
        if (words.Count > 0 && int.TryParse(words[0], out var n))
        {
            count = n;
            words.RemoveAt(0);
        }
        for (int i = 0; i < count && !Engine.QuitCalled; i++)
        {
            if (words.FirstOrDefault() == "show") { Show(); continue; }
            var axes = new Dictionary<string, float>();
            var keys = new List<string>();
            if (words.FirstOrDefault() == "click") Click(words.ElementAtOrDefault(1) ?? "");
            else
                foreach (var w in words)
                    if (!w.Contains('=')) keys.Add(w);
                    else if (float.TryParse(w.Split('=')[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var v)) axes[w.Split('=')[0]] = v;
            if (!Engine.QuitCalled) Engine.Frame(axes, keys.ToArray());
        }
    }

    /// <summary>
    /// Calls the public method of the behaviour that has it, as a UI button's onClick does.
    /// </summary>
    public static void Click(string method)
    {
        var b = Engine.Objects.Select(g => g.GetComponent(typeof(MonoBehaviour)))
            .FirstOrDefault(c => c != null && c.GetType().GetMethod(method) != null);
        if (b == null) Console.WriteLine("no button " + method);
        else b.GetType().GetMethod(method).Invoke(b, null);
    }

    static void Show()
    {
        Console.WriteLine("-- " + SceneManager.GetActiveScene().name);
        foreach (var g in Engine.Objects.Where(g => g.activeSelf))
        {
            var t = g.transform;
            var r = (Renderer)g.GetComponent(typeof(Renderer));
            Console.WriteLine($"{g.name} ({t.position.x:0.##}, {t.position.y:0.##}) {t.eulerAngles.z:0.#}°"
                + (r == null ? "" : r.enabled ? " shown" : " hidden")
                + (r is SpriteRenderer s ? $" alpha {s.color.a:0.##}" : ""));
        }
    }
}
