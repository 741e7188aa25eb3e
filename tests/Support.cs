using System;
using System.Collections;
using System.IO;
using System.Reflection;
using PRIDALIN;
using UnityEngine;

/// <summary>
/// Puts the engine stand-in in a clean state for a test: no objects, prefs in memory, the project's Resources folders.
/// Part 001's static state that lives as long as the program in Unity (the pooled tweens, the loaded translations,
/// the input switch) is set back too, since the engine's Reset ends the objects it holds.
/// </summary>
public abstract class EngineTest : IDisposable {

    public static readonly string Root = FindRoot();

    static string FindRoot() {
        string dir = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(dir, "001_PRIDALIN"))) {
            dir = Path.GetDirectoryName(dir);
        }
        return dir;
    }

    protected EngineTest() {
        EngineHost.Reset();
        ResetToolkitStatics();
        EngineHost.SetResourceFolders(Path.Combine(Root, "001_PRIDALIN", "Resources"));
    }

    public virtual void Dispose() {
        EngineHost.Reset();
        ResetToolkitStatics();
    }

    static void ResetToolkitStatics() {
        InputX.enabled = true;
        SetStatic(typeof(Animation2D), "tweenControllerPoolInitiated", false);
        foreach (string list in new[] { "pool", "activeAnimationsTweens", "predefinedCurves" }) {
            object held = GetStatic(typeof(Animation2D), list);
            if (held is IList) ((IList)held).Clear(); else ((IDictionary)held).Clear();
        }
        SetStatic(typeof(PRIDALINLocalizationController), "_DataCached", false);
    }

    protected static object GetStatic(Type t, string field) {
        return t.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
    }

    protected static void SetStatic(Type t, string field, object value) {
        t.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
    }
}
