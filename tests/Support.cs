using System;
using System.IO;
using UnityEngine;

/// <summary>Puts the engine stand-in in a clean state for a test: no objects, prefs in memory, the project's Resources folders.</summary>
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
        EngineHost.SetResourceFolders(Path.Combine(Root, "001_PRIDALIN", "Resources"), Path.Combine(Root, "002_PRIDALIN", "Resources"));
    }

    public virtual void Dispose() {
        EngineHost.Reset();
    }
}
