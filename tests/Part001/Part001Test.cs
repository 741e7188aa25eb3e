/*
 * Base class for part 001's tests, adding scene-building helpers on top of EngineTest. The helpers
 * build a main camera whose numbers fix the world-to-pixel mapping ScreenOf uses, boxes with
 * colliders for pointer hits, and a HUD object tree registered as a prefab for tests that show the
 * HUD.
 */
using System;
using System.IO;
using PRIDALIN;
using UnityEngine;

/// <summary>Helpers shared by part 001's tests.</summary>
public abstract class Part001Test : EngineTest {

    /// <summary>
    /// The path is built from Root, which EngineTest supplies.
    /// </summary>
    protected static readonly string TestResources = Path.Combine(Root, "tests", "Part001", "Resources");

    /// <summary>An orthographic camera tagged MainCamera at z -10, size 5 (1280x720: 72 px a unit).</summary>
    protected static Camera MakeCamera() {
        GameObject go = new GameObject("Camera");
        go.tag = "MainCamera";
        go.transform.position = new Vector3(0, 0, -10);
        Camera cam = go.AddComponent<Camera>();
        cam.isOrthoGraphic = true;
        cam.orthographicSize = 5;
        return cam;
    }

    protected static GameObject MakeBox(string name, Vector3 position, Transform parent = null) {
        GameObject go = new GameObject(name);
        if (parent != null) {
            go.transform.parent = parent;
        }
        go.transform.position = position;
        go.AddComponent<BoxCollider>();
        return go;
    }

    protected static Vector3 ScreenOf(float x, float y) {
        // Converts world x and y to screen pixels for MakeCamera's camera: the screen centre is
        // (640, 360), and 72 px is one unit because a size-5 camera spans 10 units over 720 px.
        // World (3, 2) gives (856, 504).
        return new Vector3(640 + x * 72, 360 + y * 72, 0);
    }

    /// <summary>The object tree the HUD loads from Resources: PRIDALINHud with StatusImg (renderer) and StatusText.</summary>
    protected static void RegisterHud() {
        GameObject hud = new GameObject("Hud");
        hud.AddComponent<PRIDALINHud>();
        GameObject img = new GameObject("StatusImg");
        img.transform.parent = hud.transform;
        // The image starts on the Unlit/Transparent shader; the HUD tests check that success and
        // error swap it for other shaders.
        img.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Unlit/Transparent"));
        GameObject text = new GameObject("StatusText");
        text.transform.parent = hud.transform;
        text.AddComponent<TextMesh>();
        EngineHost.RegisterPrefab("PRIDALINData/Textures/Hud/Hud", hud);
    }
}
