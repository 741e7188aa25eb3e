using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// The start: does the engine's part for the game. It points Resources at the project's folders and
/// PlayerPrefs at a file, registers the scenes and the HUD prefab (Scenes), opens scene 0 and then
/// runs frames as the typed commands on standard input say, printing what the game logs and shows.
/// </summary>
public static class Host {

    public static int Main(string[] args) {
        string prefs = args.Length > 0 ? args[0]
            : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".pridalin", "prefs");
        Start(prefs);
        Run(Console.In, Console.Out);
        return 0;
    }

    static string prefsPath;

    public static void Start(string prefsFile) {
        string root = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(root, "001_PRIDALIN"))) {
            root = Path.GetDirectoryName(root);
        }
        EngineHost.SetResourceFolders(Path.Combine(root, "001_PRIDALIN", "Resources"));
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(prefsFile)));
        prefsPath = prefsFile;
        EngineHost.SetPrefsFile(prefsFile);
        EngineHost.SetScreen(1280, 720);
        Scenes.Root = root;
        Scenes.Register();
        Application.LoadLevel(0);
        EngineHost.Step();
    }

    /// <summary>
    /// One command a line: press|click NAME, key KEYCODE, touch X Y | touch NAME,
    /// drag X1 Y1 X2 Y2 [SECONDS], wait SECONDS, texts, prefs, scene N, quit. Ends at quit, at the end of the input,
    /// or when the game quits (Application.Quit).
    /// </summary>
    public static void Run(TextReader input, TextWriter output) {
        string line;
        Shows(output);
        while ((line = input.ReadLine()) != null) {
            string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0 || w[0].StartsWith("#")) {
                continue;
            }
            output.WriteLine("> " + string.Join(" ", w));
            if (w[0] == "quit") {
                break;
            }
            try {
                Do(w, output);
            } catch (Exception e) {
                output.WriteLine("! " + e.GetType().Name + ": " + e.Message);
            }
            Shows(output);
            if (EngineHost.QuitRequested) {
                break; // Application.Quit ends the player
            }
        }
    }

    static void Do(string[] w, TextWriter output) {
        switch (w[0]) {
        case "press":
        case "click":
            EngineHost.Click(Named(w[1]));
            break;
        case "key":
            EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
            break;
        case "touch":
            Vector3 at = w.Length > 2 ? new Vector3(Number(w[1]), Number(w[2]), 0f) : EngineHost.ScreenPointOf(Named(w[1]));
            Finger(at, at, 0f, output);
            break;
        case "drag":
            Finger(new Vector3(Number(w[1]), Number(w[2]), 0f), new Vector3(Number(w[3]), Number(w[4]), 0f), w.Length > 5 ? Number(w[5]) : 0.5f, output);
            break;
        case "wait":
            Wait(Number(w[1]), output);
            break;
        case "texts":
            foreach (string s in OnScreen().Values) {
                output.WriteLine("  " + s);
            }
            break;
        case "prefs":
            // The saved file: key -> [type, value].
            if (File.Exists(prefsPath)) {
                foreach (KeyValuePair<string, string[]> p in JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(prefsPath))) {
                    output.WriteLine("  " + p.Key + " = " + (p.Value[1].Length > 40 ? p.Value[1].Substring(0, 40) + "..." : p.Value[1]));
                }
            }
            break;
        case "scene":
            Application.LoadLevel(int.Parse(w[1], CultureInfo.InvariantCulture));
            EngineHost.Step();
            break;
        default:
            output.WriteLine("! unknown command " + w[0]);
            break;
        }
    }

    /// <summary>A finger down at from, moved to to and held there for the seconds given, then lifted.</summary>
    static void Finger(Vector3 from, Vector3 to, float seconds, TextWriter output) {
        Touch t = new Touch();
        t.position = from;
        t.tapCount = 1;
        t.phase = TouchPhase.Began;
        EngineHost.SetTouches(t);
        EngineHost.Step();
        t.position = to;
        t.phase = TouchPhase.Moved;
        EngineHost.SetTouches(t);
        Wait(seconds, output);
        t.phase = TouchPhase.Ended;
        EngineHost.SetTouches(t);
        EngineHost.Step();
        EngineHost.SetTouches();
    }

    static void Wait(float seconds, TextWriter output) {
        int frames = (int)Math.Ceiling(seconds / EngineHost.FrameTime - 1e-4);
        for (int i = 0; i < frames; i++) {
            EngineHost.Step();
            Shows(output);
        }
    }

    static GameObject Named(string name) {
        GameObject go = GameObject.Find(name);
        if (!go) {
            throw new ArgumentException("no active object named " + name);
        }
        Vector3 p = EngineHost.ScreenPointOf(go);
        if (p.x < 0f || p.y < 0f || p.x > Screen.width || p.y > Screen.height) {
            throw new ArgumentException(name + " is off screen");
        }
        return go;
    }

    static float Number(string s) {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    static Dictionary<TextMesh, string> shown = new Dictionary<TextMesh, string>();

    /// <summary>
    /// The texts a camera sees ("name: text"): active, rendered, not scaled to nothing, inside a camera's view.
    /// </summary>
    static Dictionary<TextMesh, string> OnScreen() {
        Dictionary<TextMesh, string> seen = new Dictionary<TextMesh, string>(ReferenceEqualityComparer.Instance);
        foreach (TextMesh t in UnityEngine.Object.FindObjectsOfType(typeof(TextMesh))) {
            Renderer r = t.GetComponent<Renderer>();
            Vector3 s = t.transform.lossyScale;
            if (string.IsNullOrEmpty(t.text) || (r && !r.enabled) || s.x == 0f || s.y == 0f) {
                continue;
            }
            foreach (Camera c in UnityEngine.Object.FindObjectsOfType(typeof(Camera))) {
                Vector3 p = c.WorldToScreenPoint(t.transform.position);
                if (c.enabled && p.z > 0f && p.x >= 0f && p.y >= 0f && p.x <= Screen.width && p.y <= Screen.height) {
                    seen[t] = t.name + ": " + t.text.Replace("\n", " / ");
                    break;
                }
            }
        }
        return seen;
    }

    /// <summary>
    /// Prints what came on screen, changed or went off since the last look.
    /// </summary>
    static void Shows(TextWriter output) {
        Dictionary<TextMesh, string> now = OnScreen();
        string at = Time.realtimeSinceStartup.ToString("0.00", CultureInfo.InvariantCulture);
        foreach (KeyValuePair<TextMesh, string> s in now) {
            string old;
            if (!shown.TryGetValue(s.Key, out old) || old != s.Value) {
                output.WriteLine("  [" + at + "] shows " + s.Value);
            }
        }
        foreach (KeyValuePair<TextMesh, string> s in shown) {
            if (!now.ContainsKey(s.Key)) {
                output.WriteLine("  [" + at + "] hides " + s.Value);
            }
        }
        shown = now;
    }
}
