// The host's part, as the Unity player does it: starts a scene, runs frames in fixed 1/60 s
// steps and takes typed commands, one a line, from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public static class Host
{
    /// <summary>Starts the player on a scene, with the prefs of the file if one is given.</summary>
    public static void Start(string scene, string prefsFile = null)
    {
        Engine.Reset();
        Scenes.Register();
        Application.identifier = "com.example.mazeslide";
        if (prefsFile != null) Engine.LoadPrefs(prefsFile);
        // Started on a later scene, the managers that Loading keeps are built first.
        if (scene != "Loading") Engine.LoadNow("Managers");
        Engine.LoadNow(scene);
        Engine.Frame();
    }

    /// <summary>Runs one command; returns what it prints.</summary>
    public static string Do(string line)
    {
        var words = line.Trim().Split(' ', 2);
        var arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "click": return Click(arg);
            case "swipe": return Swipe(arg);
            case "key" when arg == "escape": Engine.Key(KeyCode.Escape); break;
            case "wait": Wait(float.Parse(arg, CultureInfo.InvariantCulture)); return "";
            case "show": return Show();
            case "quit": Engine.QuitRequested = true; return "";
            case "": return "";
            default: return "unknown command: " + line + "\n";
        }
        Engine.Frame();
        return "";
    }

    public static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds * 60); i++) Engine.Frame();
    }

    /// <summary>NAME clicks the topmost visible button of that name, NAME#K the K-th; else a GUI label.</summary>
    static string Click(string name)
    {
        var parts = name.Split('#');
        var named = Engine.Live.SelectMany(g => g.GetComponents<Button>()).Where(b => b.gameObject.name == parts[0]).ToList();
        var button = parts.Length > 1 ? named.ElementAtOrDefault(int.Parse(parts[1]) - 1) : named.LastOrDefault();
        if (button != null && button.interactable)
        {
            try { button.onClick.Invoke(); }
            catch (Exception e) { Debug.LogError(e); }
        }
        else if (!GUILayout.Click(name)) return "no button to click: " + name + "\n";
        Engine.Frame();
        return "";
    }

    static string Swipe(string direction)
    {
        var d = direction switch { "left" => new Vector3(-1, 0), "right" => new Vector3(1, 0), "up" => new Vector3(0, 1), "down" => new Vector3(0, -1), _ => Vector3.zero };
        if (d.magnitude == 0) return "swipe left|right|up|down\n";
        var centre = new Vector3(Screen.width / 2f, Screen.height / 2f);
        Engine.Mouse(true, centre);
        Engine.Frame();
        Engine.Mouse(true, centre + d * 200);
        Engine.Frame();
        Engine.Mouse(false, centre + d * 200);
        Engine.Frame();
        return "";
    }

    /// <summary>What is on screen: texts, fills, buttons, GUI, sprites, and what played since the last show.</summary>
    public static string Show()
    {
        var o = new StringWriter();
        o.WriteLine("scene " + Engine.ActiveScene);
        var seen = new Dictionary<string, int>();
        var repeated = Engine.Live.Where(g => g.GetComponent<Button>() != null).GroupBy(g => g.name).Where(n => n.Count() > 1).Select(n => n.Key).ToHashSet();
        foreach (var g in Engine.Live)
        {
            bool onButton = g.transform.parent?.gameObject.GetComponent<Button>() != null;
            foreach (var t in g.GetComponents<Text>().Where(t => t.text != "" && !onButton)) o.WriteLine($"text {g.name}: {t.text}");
            foreach (var i in g.GetComponents<Image>().Where(i => i.filled)) o.WriteLine($"fill {g.name}: {i.fillAmount:0.00}");
            foreach (var b in g.GetComponents<Button>())
            {
                // Buttons that share a name are numbered, as click NAME#K takes them.
                int k = seen[g.name] = seen.GetValueOrDefault(g.name) + 1;
                var label = g.transform.childCount > 0 ? g.transform.GetChild(0).gameObject.GetComponent<Text>()?.text : null;
                var image = g.GetComponent<Image>();
                o.WriteLine($"button {g.name}" + (repeated.Contains(g.name) ? "#" + k : "")
                    + (string.IsNullOrEmpty(label) ? "" : $" \"{label}\"") + (image?.sprite != null ? $" [{image.sprite.name}]" : "")
                    + (image != null && image.color.r + image.color.g + image.color.b < 3 ? $" colour {image.color.r:0.##},{image.color.g:0.##},{image.color.b:0.##}" : "")
                    + (b.interactable ? "" : " (disabled)"));
            }
            foreach (var s in g.GetComponents<SpriteRenderer>().Where(s => g.layer != 8)) o.WriteLine($"sprite {g.name} at {g.transform.position}");
        }
        foreach (var gui in GUILayout.shown) o.WriteLine("gui " + gui);
        if (Advertisement.Banner.isShowing) o.WriteLine("banner ad");
        o.WriteLine("played: " + string.Join(", ", Engine.Played));
        Engine.Played.Clear();
        return o.ToString();
    }
}

public static class Program
{
    public static void Main(string[] args)
    {
        const string prefs = "playerprefs.txt";
        Host.Start(args.Length > 0 ? args[0] : "Loading", prefs);
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Console.Write(Host.Do(line));
            Engine.SavePrefs(prefs);
        }
        Engine.SavePrefs(prefs);
    }
}
