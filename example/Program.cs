/*
 * Runs the game as a line-driven console program. Main starts a fresh engine through Start, then
 * feeds each line from standard input to Execute and prints any reply, until input ends or the
 * engine requests quit. In Start, the engine is reset and prefs chosen before the server, prefabs,
 * scene registrations and first scene are set up. Commands address active objects by name through
 * Find. Argument turns a word into a bool, number, component, collision or object according to the
 * method receiving it.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The host, doing Unity's part: starts the game server stand-in, registers the scenes and
/// prefabs, loads Intro and runs frames; commands come typed on standard input, one a line.
/// </summary>
public static class Game
{
    public static GameServer Server;

    /// <summary>A fresh engine on the given prefs file (null: in memory), with the scene loaded.</summary>
    public static void Start(string prefsPath, string scene = "Intro")
    {
        Engine.Reset();
        PlayerPrefs.Use(prefsPath);
        if (Server != null) Server.Dispose();
        // The port comes from GAME_SERVER_PORT; a missing or non-numeric value gives 0.
        int port = int.TryParse(Environment.GetEnvironmentVariable("GAME_SERVER_PORT"), out int p) ? p : 0;
        Server = new GameServer(port);
        // Prefabs are built before the scene loads, because the scene builders read the static
        // prefab fields.
        Prefabs.Build();
        Scenes.Register(Server);
        Engine.LoadScene(scene);
    }

    public static GameObject Find(string name)
    {
        // Throws instead of returning null, so a mistyped name surfaces as an error line from
        // Main's handler.
        return GameObject.Find(name) ?? throw new ArgumentException("no active object named " + name);
    }

    /// <summary>Carries out one command: wait S, send OBJECT MESSAGE [ARG], type OBJECT TEXT, show [OBJECT].</summary>
    public static string Execute(string line)
    {
        // Empty and whitespace-only lines produce no output.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        switch (words[0])
        {
            case "wait":
                // Uses the invariant culture so a decimal point parses the same under any system
                // locale.
                Engine.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
                return "";
            case "send":
                GameObject target = Find(words[1]);
                // A fourth word, when present, becomes the single message argument; any further
                // words are ignored.
                target.SendMessage(words[2], words.Length > 3 ? Argument(target, words[2], words[3]) : null);
                return "";
            case "type":
                // The line is split again into at most three parts so the text after the object
                // name keeps its inner spaces; "type Isim ab cd" sets the value to "ab cd".
                string[] parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
                Find(parts[1]).GetComponent<UIInput>().value = parts.Length > 2 ? parts[2] : "";
                return "";
            case "show":
                return words.Length > 1 ? Show(Find(words[1])) : Show();
            default:
                return "unknown command: " + words[0];
        }
    }

    /// <summary>true/false, a number, or another object's name: handed as its Collider or a Collision where the method takes one.</summary>
    static object Argument(GameObject target, string method, string word)
    {
        // bool is tried first, so true and false never reach the name lookup. A number containing
        // a dot stays a float and one without becomes an int: 2.5 gives 2.5f and 3 gives 3. Any
        // other word must name an active object.
        if (bool.TryParse(word, out bool b)) return b;
        if (float.TryParse(word, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float f))
            return word.Contains('.') ? (object)f : (int)f;
        GameObject other = Find(word);
        // Takes the parameter type of the first one-argument method with this name on any of the
        // target's components, public or not. If none is found, the GameObject itself is passed.
        Type wanted = target.GetComponents<Component>()
            .SelectMany(c => c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(m => m.Name == method && m.GetParameters().Length == 1)
            .Select(m => m.GetParameters()[0].ParameterType).FirstOrDefault();
        if (wanted == typeof(Collision)) return new Collision { gameObject = other };
        if (wanted != null && typeof(Component).IsAssignableFrom(wanted)) return other.GetComponent(wanted);
        return other;
    }

    static string Show()
    {
        // Only objects active in the hierarchy are listed.
        var names = Engine.Objects.Where(g => g.activeInHierarchy).Select(g => g.name);
        string text = "objects: " + string.Join(", ", names);
        if (GUI.Labels.Count > 0) text += "\ngui: " + string.Join(" | ", GUI.Labels);
        return text;
    }

    static string Show(GameObject go)
    {
        // Prints each component on its own line with its public instance fields as name=value.
        var lines = go.GetComponents<Component>().Select(c => c.GetType().Name + ": " + string.Join("; ",
            c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public).Select(f => f.Name + "=" + Value(f.GetValue(c)))));
        return go.name + " (" + go.tag + ", at " + go.transform.position + ")\n  " + string.Join("\n  ", lines);
    }

    static string Value(object v)
    {
        // Engine objects print by name. string is checked before IEnumerable, so a string prints
        // quoted rather than as a list of characters.
        if (v is UnityEngine.Object o) return o == null ? "null" : o.name;
        if (v is string s) return "\"" + s + "\"";
        if (v is IEnumerable e) return "[" + string.Join(", ", e.Cast<object>().Select(Value)) + "]";
        return v == null ? "null" : v.ToString();
    }

    public static void Main(string[] args)
    {
        // Prefs default to a file in the temp folder; MAHLUK_PREFS overrides it.
        string prefs = Environment.GetEnvironmentVariable("MAHLUK_PREFS") ?? Path.Combine(Path.GetTempPath(), "mahluk.prefs.json");
        Start(prefs);
        string line;
        // Stops at end of input or when the engine requests quit. Any exception from a command
        // prints as an error line and the loop continues.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            try
            {
                string output = Execute(line);
                if (output.Length > 0) Console.WriteLine(output);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
        // quit is printed only when the engine requested it, not at end of input.
        if (Engine.QuitRequested) Console.WriteLine("quit");
    }
}
