using System.Collections;
using System.IO;
using System.Threading;
using PRIDALIN;
using UnityEngine;
using Xunit;

public class ToolkitTests : Part001Test {

    [Fact]
    public void Tween_MovesAlongTheCurve_PingPongs_Stops_AndPoolsItsControllers() {
        // Two controllers go through this cache. By the pool check further down, after the box's
        // tween has finished and the ball's has been stopped, the pool holds two.
        Animation2D.CacheAnimation2D(2);
        PRIDALINAnimationCurve linear = Resources.Load<TextAsset>("PRIDALINData/AnimationData/Linear").text.DecodePRIDALINCurve();
        GameObject box = new GameObject("Box");
        // The 0.5 and the 1 act as a delay and a duration. Nothing moves at 0.4 s. At 1.0 s, half
        // way through the move, x lies near the linear midpoint 5. By 2.0 s the box rests at 10.
        box.transform.DoAnimate(new Vector3(10, 0, 0), Animation2D.AnimationMode.Position, false, 0.5f, linear, 1f, Vector3.one);
        EngineHost.RunSeconds(0.4f);
        Assert.Equal(0f, box.transform.position.x);
        EngineHost.RunSeconds(0.6f);
        Assert.InRange(box.transform.position.x, 3.5f, 6.5f);
        EngineHost.RunSeconds(1f);
        Assert.Equal(10f, box.transform.position.x, 3);

        GameObject ball = new GameObject("Ball");
        // With ping-pong on, no delay and one second each way, 1.5 s is half way back, so y lies
        // near 2.
        ball.transform.DoAnimate(new Vector3(0, 4, 0), Animation2D.AnimationMode.LocalPosition, true, 0, linear, 1f, Vector3.one);
        EngineHost.RunSeconds(1.5f);
        float y = ball.transform.localPosition.y;
        Assert.InRange(y, 1f, 3f);
        ball.transform.StopAndRemoveAllAnimations();
        EngineHost.RunSeconds(1f);
        // After the stop, further frames leave y exactly where it was.
        Assert.Equal(y, ball.transform.localPosition.y);
        Assert.Equal(2, ((IList)GetStatic(typeof(Animation2D), "pool")).Count);
        // Reused (first in, first out), the ball's controller, stopped while going back, starts its next ping-pong going out.
        GameObject[] again = { new GameObject("A"), new GameObject("B") };
        foreach (GameObject g in again) {
            g.transform.DoAnimate(new Vector3(0, 4, 0), Animation2D.AnimationMode.LocalPosition, true, 0, linear, 1f, Vector3.one);
        }
        EngineHost.RunSeconds(1.5f);
        // Both objects are half way through their first return at 1.5 s, so each lies near y 2.
        Assert.All(again, g => Assert.InRange(g.transform.localPosition.y, 1f, 3f));
    }

    [Fact]
    public void Localization_TranslatesTheTagWrappedText_FollowsLanguageChanges_AndWraps() {
        // Translations are looked up in the game's own Resources and in the test resources.
        EngineHost.SetResourceFolders(Path.Combine(Root, "001_PRIDALIN", "Resources"), TestResources);
        EngineHost.SetLanguage(SystemLanguage.French);
        GameObject label = new GameObject("Label");
        TextMesh mesh = label.AddComponent<TextMesh>();
        mesh.text = "<b>Play</b>";
        label.AddComponent<PRIDALINLocalization>();
        // The text is not translated when the component is added; after 0.2 s of frames it is, and
        // the <b> tags stay around the translated word.
        Assert.Equal("<b>Play</b>", mesh.text);
        EngineHost.RunSeconds(0.2f);
        Assert.Equal("<b>Jouer</b>", mesh.text);

        LocalizationByPRIDALIN switcher = new GameObject("Switcher").AddComponent<LocalizationByPRIDALIN>();
        switcher.currentLanguage = PRIDALINLocalizationController.Language.Spanish;
        // Setting the switcher's language takes effect within one frame.
        EngineHost.Step();
        Assert.Equal("<b>Jugar</b>", mesh.text);
        // Text with no translation entry is returned as it is.
        Assert.Equal("Not translated", "Not translated".TranslateIfAvailable());
        label.SetActive(false);
        PRIDALINLocalizationController.Instance.CurrentLanguage = PRIDALINLocalizationController.Language.English;
        // A label that is inactive when the language changes keeps its old text.
        Assert.Equal("<b>Jugar</b>", mesh.text);

        GameObject note = new GameObject("Note");
        note.AddComponent<TextMesh>().text = "Tap to continue";
        PRIDALINLocalization wrapping = note.AddComponent<PRIDALINLocalization>();
        wrapping.doArrangeTextByCanvasLength = true;
        wrapping.TextMaxLength = 2.1f; // 21 characters of 0.1 each
        PRIDALINLocalizationController.Instance.CurrentLanguage = PRIDALINLocalizationController.Language.French;
        // "Touchez pour continuer" has 22 characters, one over the 21 that fit, so the line breaks
        // before "continuer". The second line, "continuer maintenant", has 20 characters and fits.
        Assert.Equal("Touchez pour \ncontinuer maintenant", note.GetComponent<TextMesh>().text);
    }

    [Fact]
    public void Hud_ShowsItsStatus_BlocksInput_AndHidesAfterThreeSeconds() {
        RegisterHud();
        PRIDALINHud hud = PRIDALINHud.Instance;
        hud.ShowProcessingHud("Loading");
        // A button held over the HUD reads as not pressed while it is shown, so the HUD swallows
        // input.
        EngineHost.MouseDown(new Vector3(10, 10, 0));
        EngineHost.RunSeconds(0.5f);
        Assert.Equal("Loading", hud.StatusTextMesh.text);
        Assert.False(InputX.GetMouseButton(0));
        // The status image spins while processing: after half a second its z angle lies near 150.
        Assert.InRange(hud.StatusImg.transform.localEulerAngles.z, 140f, 160f);

        hud.HideProcessingWithSuccess("Saved");
        // Success stops the spin at 0 and swaps the image's shader.
        Assert.Equal(0f, hud.StatusImg.transform.localEulerAngles.z);
        Assert.Equal("PRIDALIN/Special/Color_AlphaFromG", hud.StatusImg.sharedMaterial.shader.name);
        // The overlay is still up at 2.9 s and gone by 3.1 s. The button pressed at the start then
        // reads as held again.
        EngineHost.RunSeconds(2.9f);
        Assert.True(hud.gameObject.activeSelf);
        EngineHost.RunSeconds(0.2f);
        Assert.False(hud.gameObject.activeSelf);
        Assert.True(InputX.GetMouseButton(0));

        // An error shows its own text and shader, and blocks input once more.
        hud.HideProcessingWithError("Failed");
        Assert.Equal("Failed", hud.StatusTextMesh.text);
        Assert.Equal("PRIDALIN/Special/Color_AlphaFromB", hud.StatusImg.sharedMaterial.shader.name);
        Assert.False(InputX.GetMouseButton(0));
        // New work within the error's three seconds: its pending hide no longer ends the overlay.
        EngineHost.RunSeconds(1f);
        hud.ShowProcessingHud("Loading");
        // At 3.5 s after the error, past its three seconds, the overlay is still up.
        EngineHost.RunSeconds(2.5f);
        Assert.True(hud.gameObject.activeSelf);
        Assert.False(InputX.GetMouseButton(0));
    }

    [Fact]
    public void Drag_PressedObjectFollowsThePointer_UntilReleased() {
        MakeCamera();
        GameObject box = MakeBox("Box", Vector3.zero);
        box.transform.AddDragListener();
        // The press lands on the box's collider, which starts the drag.
        EngineHost.MouseDown(box);
        EngineHost.Step();
        Assert.True(TouchDragManager.Instance.isDraggingSomething);
        EngineHost.SetMouse(ScreenOf(3, 2));
        // The pointer moves to the screen point of world (3, 2), and after 20 frames the box has
        // reached it within 0.05.
        EngineHost.Step(20);
        Assert.Equal(new Vector3(3, 2, 0), box.transform.position, new VectorNear());
        EngineHost.MouseUp();
        EngineHost.Step();
        EngineHost.SetMouse(ScreenOf(-3, -2));
        // Once the button is up, moving the pointer no longer moves the box.
        EngineHost.Step(10);
        Assert.Equal(new Vector3(3, 2, 0), box.transform.position, new VectorNear());
        // A drag started by call, button up, on an object placed since: it stays, not back to the old target.
        box.transform.position = new Vector3(1, -1, 0);
        TouchDragManager.Instance.AddListenerWithIsDraggingByDefault(box.transform);
        EngineHost.Step(10);
        Assert.Equal(new Vector3(1, -1, 0), box.transform.position, new VectorNear());

        // This press is at (-2, 1), not on the box, and the box still follows it to that point.
        box.transform.AddToCurrentlyDraggingObject();
        EngineHost.MouseDown(ScreenOf(-2, 1));
        EngineHost.Step(20);
        Assert.Equal(new Vector3(-2, 1, 0), box.transform.position, new VectorNear());
    }

    [Fact]
    public void Drag_StartsOnlyInsideTheDragRect_WhichMustBeNormalized() {
        MakeCamera();
        GameObject box = MakeBox("Box", Vector3.zero);
        box.transform.AddDragListener();
        // The rect covers the left 40% of the screen, pixels 0 to 512. The box's press at x 640
        // falls outside it, so no drag starts.
        TouchDragManager.Instance.Drag2DRectNormalized = new Rect(0, 0, 0.4f, 1);
        EngineHost.MouseDown(box);
        EngineHost.Step();
        Assert.False(TouchDragManager.Instance.isDraggingSomething);
        TouchDragManager.Instance.Drag2DRectNormalized = new Rect(0, 0, 1.5f, 1);
        // A width of 1.5 reaches past the screen, and setting it logs this message.
        Assert.Contains(EngineHost.Logs, l => l.Contains("Drag2DRectNormalized must be normalized"));
    }

    [Fact]
    public void PinchAndTwist_ScaleAndRotateTheTouchedObject_UnlessInputIsOff() {
        MakeCamera();
        GameObject box = MakeBox("Box", Vector3.zero);
        UIControls.AddScaleAndRotateListener(box.transform);
        // Two fingers 40 px apart on either side of the screen centre, where the box sits.
        EngineHost.SetTouches(Finger(0, 620, 360, TouchPhase.Began), Finger(1, 660, 360, TouchPhase.Began));
        EngineHost.Step();
        EngineHost.SetTouches(Finger(0, 600, 360, TouchPhase.Moved), Finger(1, 680, 360, TouchPhase.Moved));
        EngineHost.Step();
        // The fingers move to 80 px apart, and the scale is 1.03125, which equals 1 + 40/1280: the
        // 40 px of extra spread over the 1280 px screen width.
        Assert.Equal(1.03125f, box.transform.localScale.x, 4);
        EngineHost.SetTouches(Finger(0, 640, 400, TouchPhase.Moved), Finger(1, 640, 320, TouchPhase.Moved));
        EngineHost.Step();
        // The line from finger 0 to finger 1 turns from pointing right to pointing down, which is
        // -90 degrees, read back as 270.
        Assert.Equal(270f, box.transform.eulerAngles.z, 1);

        // With input turned off, a larger pinch leaves the scale unchanged.
        InputX.enabled = false;
        Vector3 scale = box.transform.localScale;
        EngineHost.SetTouches(Finger(0, 500, 400, TouchPhase.Moved), Finger(1, 800, 320, TouchPhase.Moved));
        EngineHost.Step();
        Assert.Equal(scale, box.transform.localScale);
    }

    [Fact]
    public void Zoom_MovesTheOrthographicCameraToItsTargetOverTheTime() {
        Camera cam = MakeCamera();
        // The zoom goes from size 5 to 3 over one second. Half way it is at 4, the linear
        // midpoint. At the end the camera sits over (2, 1) with its z still -10, and the zoom
        // component has switched itself off.
        cam.DoZoom(3, new Vector3(2, 1, 0), 1f);
        EngineHost.RunSeconds(0.5f);
        Assert.Equal(4f, cam.orthographicSize, 1);
        EngineHost.RunSeconds(0.7f);
        Assert.Equal(3f, cam.orthographicSize, 2);
        Assert.Equal(new Vector3(2, 1, -10), cam.transform.position, new VectorNear());
        Assert.False(PRIDALINZoom.Instance.enabled);
        // A second zoom half way through the first runs its own full time.
        cam.DoZoom(5, Vector3.zero, 1f);
        EngineHost.RunSeconds(0.5f);
        cam.DoZoom(1, Vector3.zero, 1f);
        EngineHost.RunSeconds(1.1f);
        // Had the second zoom only used what was left of the first one's time, the check would
        // fall before its end.
        Assert.Equal(1f, cam.orthographicSize, 2);
    }

    [Fact]
    public void PaintView_StampsTheBrushAlongThePointerPath_RedToBlue_AndClears() {
        PRIDALINPaintView paint = new GameObject("Paint").AddComponent<PRIDALINPaintView>();
        paint.PaintViewColor = new Material(Shader.Find("Unlit/Transparent"));
        paint.DrawBrush = new Texture2D(4, 4, TextureFormat.RGBA32, false);
        EngineHost.Step();
        // After the first frame the view has disabled itself, so the test turns it on again.
        Assert.False(paint.enabled);
        paint.enabled = true;
        paint.colorMode = PRIDALINPaintView.ColorMode.REDTOBLUE;
        paint.SpeedOfRedToBlue = 100;
        EngineHost.MouseDown(new Vector3(640, 360, 0));
        EngineHost.Step();
        EngineHost.SetMouse(new Vector3(641.2f, 360, 0));
        EngineHost.Step();
        // Three stamps 144 px wide (0.2 of 720) centred on x 640, 640.5 and 641 of the 1280 texture,
        // coloured as the counter runs 0, 100, 200.
        Assert.Equal(new Color(200 / 255f, 0, 0, 1), paint.PaintViewColor.color);
        // Column 712 is the last one covered by the stamp centred on 641, which spans 72 px each
        // side, up to 713 exclusive. So 713 stays transparent.
        Assert.Equal(new Color(200 / 255f, 0, 0, 1), PixelOf(paint.PaintViewRenderTex, 712, 640));
        Assert.Equal(0f, PixelOf(paint.PaintViewRenderTex, 713, 640).a);
        EngineHost.MouseUp();
        EngineHost.Step();
        // Releasing the button forgets the last point, so the next stroke does not join onto this
        // one.
        Assert.False(paint.LastPointExist);
        paint.Clear();
        Assert.Equal(0f, PixelOf(paint.PaintViewRenderTex, 712, 640).a);
    }

    static Color PixelOf(RenderTexture rt, int x, int y) {
        // ReadPixels reads from the active render texture. Setting it back to null keeps later
        // reads from landing on this texture.
        RenderTexture.active = rt;
        Texture2D pixel = new Texture2D(1, 1, TextureFormat.RGBA32, false);
        pixel.ReadPixels(new Rect(x, y, 1, 1), 0, 0);
        RenderTexture.active = null;
        return pixel.GetPixel(0, 0);
    }

    [Fact]
    public void ScrollView_DragsWithinItsLimits_BouncesBack_AndTellsItsDelegateOfClicks() {
        ClickRecorder recorder;
        PRIDALINScrollView view = BuildScrollView(out recorder);
        Transform all = view.AllElements;
        EngineHost.MouseDown(new Vector3(900, 360, 0));
        // Twenty moves of 25 px, from 875 to 400, drag 500 px (about 6.94 units) to the left. From
        // -3.405421 that would reach about -10.35, so after release the elements settle at the -6
        // limit.
        for (float x = 875; x >= 400; x -= 25) {
            EngineHost.SetMouse(new Vector3(x, 360, 0));
            EngineHost.Step();
        }
        EngineHost.MouseUp();
        EngineHost.RunSeconds(3);
        Assert.Equal(-6f, all.localPosition.x, 2);
        view.BounceToStart();
        EngineHost.RunSeconds(3);
        // Bouncing to the start returns the elements to their starting x.
        Assert.Equal(-3.405421f, all.localPosition.x, 2);
        view.currentScrollViewType = PRIDALINScrollView.Type.BOX;
        view.endOfScrollX = 2;
        // In the BOX type, the end bounce moves the elements along y to the value of endOfScrollX.
        view.BounceToEnd();
        EngineHost.RunSeconds(3);
        Assert.Equal(2f, all.localPosition.y, 2);
        view.BounceToStart();
        view.currentScrollViewType = PRIDALINScrollView.Type.SINGLE;
        EngineHost.RunSeconds(3);

        // A click on an element calls the delegate method named after it, "Action_Item0".
        EngineHost.Click(view.ScrollElements[0]);
        Assert.Equal(new[] { "Item0" }, recorder.Got.ToArray());
        view.Locks(true);
        // While the view is locked, a click is not passed to the delegate, and the element's lock
        // object is shown.
        EngineHost.Click(view.ScrollElements[1]);
        Assert.Single(recorder.Got);
        Assert.True(view.ScrollLocks[1].activeSelf);
    }

    [Fact]
    public void ScrollView_CreationStaysBehindItsUsageKey() {
        // Without the right key nothing is created, and only a log line saying the call is not
        // allowed results.
        PRIDALINScrollView.CreateScrollView("no key");
        Assert.Null(GameObject.Find("ScrollView"));
        Assert.Contains(EngineHost.Logs, l => l.EndsWith("You are not allowed to use CreateScrollView"));
        ClickRecorder recorder;
        PRIDALINScrollView view = BuildScrollView(out recorder);
        view.AddForeGroundColliders("no key");
        Assert.Contains(EngineHost.Logs, l => l.EndsWith("You are not allowed to use AddForeGroundColliders"));
    }

    [Fact]
    public void TextureAtlas_PacksTheTextures_RemapsUVs_AndBakesTheScale() {
        GameObject parent = new GameObject("Parent");
        MeshFilter a = AtlasMesh("A", 64, parent.transform, new Vector3(2, 3, 1));
        MeshFilter b = AtlasMesh("B", 32, null, Vector3.one);
        UITextureAtlas atlas = new GameObject("Atlas").AddComponent<UITextureAtlas>();
        atlas.Name = "UIAtlas";
        atlas.ListOfMeshFiltersToUnite = new[] { a, b };
        EngineHost.Step();
        // 64 + 32 px side by side fit a 128 atlas: A at (0, 0, 0.5, 0.5), B at (0.5, 0, 0.25, 0.25).
        Assert.Equal(new Vector2(0.5f, 0.5f), a.mesh.uv[1]);
        Assert.Equal(new Vector2(0.75f, 0.25f), b.mesh.uv[1]);
        Assert.Same(a.renderer.sharedMaterial, b.renderer.sharedMaterial);
        Assert.Equal("UIAtlas", a.renderer.sharedMaterial.name);
        Assert.Equal(128, a.renderer.sharedMaterial.mainTexture.width);
        // The vertex (0.5, 0.5, 0), scaled by (2, 3, 1), gives (1, 1.5, 0). The object's own scale
        // is reset to one, and its parent is kept.
        Assert.Equal(new Vector3(1, 1.5f, 0), a.mesh.vertices[1]);
        Assert.Equal(Vector3.one, a.transform.localScale);
        Assert.Same(parent.transform, a.transform.parent);
    }

    static MeshFilter AtlasMesh(string name, int textureSize, Transform parent, Vector3 scale) {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localScale = scale;
        Mesh mesh = new Mesh();
        // Two vertices at opposite corners of a unit square. With uvs 0 and 1, uv[1] shows where
        // the texture's far corner lands in the atlas.
        mesh.vertices = new[] { new Vector3(-0.5f, -0.5f, 0), new Vector3(0.5f, 0.5f, 0) };
        mesh.uv = new[] { Vector2.zero, Vector2.one };
        MeshFilter filter = go.AddComponent<MeshFilter>();
        filter.sharedMesh = mesh;
        go.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Unlit/Transparent"));
        go.renderer.sharedMaterial.mainTexture = new Texture2D(textureSize, textureSize, TextureFormat.RGBA32, false);
        return filter;
    }

    [Fact]
    public void ScreenHelpers_IdealRatioFromResource_RectOfAQuad_ScreenShot_AndButtonAnchors() {
        // The ideal ratio of 4/3 comes from a resource, not from the 16/9 screen.
        Assert.Equal(4f / 3f, UI.idealAspectRatio, 4);
        Camera cam = MakeCamera();
        GameObject quad = new GameObject("Quad");
        quad.transform.position = new Vector3(1, 0, 0);
        quad.transform.localScale = new Vector3(2, 1, 1);
        Rect r = quad.transform.FindRectFromQuad(cam);
        // The quad is centred at 640 + 72 = 712 px and is 144 px wide and 72 px high, so its rect
        // starts at (640, 324).
        Assert.Equal(new Vector3(712 - 72, 360 - 36, 144), new Vector3(r.x, r.y, r.width), new VectorNear());
        quad.transform.eulerAngles = new Vector3(0, 0, 90);
        r = quad.transform.FindRectFromQuad(cam);
        // A 90 degree turn swaps width and height, so the rect starts at (676, 288) and is 144 px
        // high.
        Assert.Equal(new Vector3(712 - 36, 360 - 72, 144), new Vector3(r.x, r.y, r.height), new VectorNear());
        Assert.Equal(1280, UI.TakeScreenShot(cam).width);

        GameObject button = new GameObject("Button");
        button.AddComponent<ButtonReposition>().horizontalAnchor = ButtonX.HorizontalAnchor.Right;
        EngineHost.Step();
        // The right anchor places the button at x = 5 × (16/9 − 4/3), about 2.22: half the camera
        // height times the difference between the actual and the ideal aspect.
        Assert.Equal(5 * (16f / 9f - 4f / 3f), button.transform.position.x, 3);
    }

    [Fact]
    public void Threads_DispatchedActionsRunOnTheMainLoop_AndThreadEndCallsBack() {
        bool ran = false, ended = false;
        ThreadManagerMonobehaviour.ListOfDispatchedMethods.Add(() => ran = true);
        ThreadManagerMonobehaviour manager = ThreadManagerMonobehaviour.Instance;
        // A dispatched action does not run when it is queued or when Instance is reached, only in
        // the next frame.
        Assert.False(ran);
        EngineHost.Step();
        Assert.True(ran);
        Thread worker = new Thread(() => Thread.Sleep(300));
        worker.Start();
        manager.WaitForThreadEnd(worker, () => ended = true);
        EngineHost.Step();
        // While the worker is still sleeping, a frame does not call back.
        Assert.False(ended);
        worker.Join();
        // Once the thread has ended, the next frame runs the callback.
        EngineHost.Step();
        Assert.True(ended);
    }

    [Fact]
    public void TimeX_FirstReadSetsEveryScaleToOne_LaterReadsKeepChanges() {
        // Resetting the private flag and zeroing the array puts TimeX back in its state before
        // first use.
        SetStatic(typeof(TimeX), "istimeInitDone", false);
        float[] scales = (float[])GetStatic(typeof(TimeX), "_timeScale");
        System.Array.Clear(scales, 0, scales.Length);
        Assert.All(TimeX.timeScale, s => Assert.Equal(1f, s));
        TimeX.timeScale[7] = 0.5f;
        // The array handed out is the stored one, so a write through it persists, and later reads
        // do not set it back to 1.
        Assert.Equal(0.5f, TimeX.timeScale[7]);
        TimeX.NormalizeAllTimeScales();
        Assert.Equal(1f, TimeX.timeScale[7]);
    }

    [Fact]
    public void BugReport_OpensAfterFourFingersForASecond_AndTellsOfOpenAndClose() {
        string events = "";
        new GameObject("Listener").AddComponent<BugReportListener>();
        PRIDALINBugReporter.Instance.onPridalinBugReportedOpen += () => events += "open ";
        PRIDALINBugReporter.Instance.onPridalinBugReportedClosed += () => events += "closed";
        EngineHost.SetTouches(Fingers(4));
        // Four fingers held for 0.9 s are not enough; by 1.2 s the reporter is open.
        EngineHost.RunSeconds(0.9f);
        Assert.False(PRIDALINBugReporter.Instance.isVisible);
        EngineHost.RunSeconds(0.3f);
        Assert.True(PRIDALINBugReporter.Instance.isVisible);
        PRIDALINBugReporter.Instance.CloseBugReporter();
        // The open event fires when the reporter opens, and the closed event fires when
        // CloseBugReporter is called, in that order.
        Assert.Equal("open closed", events);
    }

    [Fact]
    public void BugReport_EndKeyOpensItOffTouchPlatforms() {
        EngineHost.SetPlatform(RuntimePlatform.WindowsPlayer);
        new GameObject("Listener").AddComponent<BugReportListener>();
        EngineHost.Step();
        Assert.False(PRIDALINBugReporter.Instance.isVisible);
        EngineHost.PressKey(KeyCode.End);
        // The reporter is visible right after the key press, with no further Step.
        Assert.True(PRIDALINBugReporter.Instance.isVisible);
    }

    [Fact]
    public void BugReport_FiveFingersFor20SecondsWipeThePrefs() {
        // The HUD prefab is needed because the reset shows its message on the HUD.
        RegisterHud();
        PlayerPrefs.SetString("CollectedCoins", "50");
        new GameObject("Listener").AddComponent<BugReportListener>();
        EngineHost.SetTouches(Fingers(5));
        EngineHost.RunSeconds(19.5f);
        Assert.True(PlayerPrefs.HasKey("CollectedCoins"));
        EngineHost.RunSeconds(1f);
        // The key is still there at 19.5 s and gone by 20.5 s.
        Assert.False(PlayerPrefs.HasKey("CollectedCoins"));
        Assert.Equal("Game Reset Done", PRIDALINHud.Instance.StatusTextMesh.text);
        // After the reset the reporter is not left open, although five fingers were held for far
        // longer than one second.
        Assert.False(PRIDALINBugReporter.Instance.isVisible);
    }

    static Touch Finger(int id, float x, float y, TouchPhase phase) {
        Touch t = new Touch();
        t.fingerId = id;
        t.position = new Vector2(x, y);
        t.phase = phase;
        return t;
    }

    static Touch[] Fingers(int count) {
        Touch[] touches = new Touch[count];
        for (int i = 0; i < count; i++) {
            // Fingers are stationary, 100 px apart along y 300, with ids 0 to count - 1.
            touches[i] = Finger(i, 100 + 100 * i, 300, TouchPhase.Stationary);
        }
        return touches;
    }

    /// <summary>A view as a scene holds it: BG 8x2 at the origin (576x144 px), two elements of one unit with locks.</summary>
    PRIDALINScrollView BuildScrollView(out ClickRecorder recorder) {
        Camera cam = MakeCamera();
        GameObject root = new GameObject("Scroll");
        GameObject bg = new GameObject("BG");
        bg.transform.parent = root.transform;
        bg.transform.localScale = new Vector3(8, 2, 1);
        GameObject all = new GameObject("AllElements");
        all.transform.parent = root.transform;
        // With AllElements at x -3.405421, the elements' local x of 3.405421 - 2 + 3i puts Item0
        // at world x -2 and Item1 at 1.
        all.transform.localPosition = new Vector3(-3.405421f, 0, -0.07000577f);
        recorder = new GameObject("Delegate").AddComponent<ClickRecorder>();
        PRIDALINScrollView view = root.AddComponent<PRIDALINScrollView>();
        view.BGRenderer = bg.AddComponent<MeshRenderer>();
        view.AllElements = all.transform;
        view._UICamera = cam;
        view.EventDelegate = recorder;
        // -6 is the left limit at which the drag test's elements come to rest.
        view.endOfScrollX = -6;
        view.ScrollElements = new GameObject[2];
        view.ScrollLocks = new GameObject[2];
        for (int i = 0; i < 2; i++) {
            view.ScrollElements[i] = MakeBox("Item" + i, Vector3.zero, all.transform);
            view.ScrollElements[i].transform.localPosition = new Vector3(3.405421f - 2 + 3 * i, 0, 0);
            view.ScrollLocks[i] = new GameObject("Lock" + i);
            view.ScrollLocks[i].transform.parent = view.ScrollElements[i].transform;
        }
        // One frame runs the view's start-up before the test uses it.
        EngineHost.Step();
        return view;
    }
}

/// <summary>
/// Nothing here calls these private methods. The click test shows that a click on Item0 records
/// "Item0", so the view reaches them by the name Action_ plus the element's name.
/// </summary>
public class ClickRecorder : MonoBehaviour {
    public System.Collections.Generic.List<string> Got = new System.Collections.Generic.List<string>();
    void Action_Item0() { Got.Add("Item0"); }
    void Action_Item1() { Got.Add("Item1"); }
}

/// <summary>Vectors equal to within 0.05 on each axis.</summary>
public class VectorNear : System.Collections.Generic.IEqualityComparer<Vector3> {
    public bool Equals(Vector3 a, Vector3 b) { return Mathf.Abs(a.x - b.x) < 0.05f && Mathf.Abs(a.y - b.y) < 0.05f && Mathf.Abs(a.z - b.z) < 0.05f; }
    /// <summary>
    /// Every vector gets hash 0, so vectors that are near but not equal never differ by hash, and
    /// the comparison falls to Equals.
    /// </summary>
    public int GetHashCode(Vector3 v) { return 0; }
}
