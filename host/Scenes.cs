/*
 * Builds every scene of the game in code and registers each with the engine host under its index
 * and name, together with the HUD prefab. Each scene method makes its root objects through Top,
 * which keeps them inactive, wires the game components' fields by hand, and then calls Done to
 * switch all those roots on together. Shared helpers make positioned children, text buttons with
 * box colliders, full-screen tap catchers, linear curves and resource loads. The game scene wires
 * the upgrade screen and a play area that stays off, holding the player, ten zombies, their shot
 * pools, the powers and the level manager. Many of its arrays are parallel and indexed alike.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using PRIDALIN;
using PRIDALIN.Ads;
using PRIDALIN.Promotion;
using UnityEngine;

/// <summary>
/// The scenes the game loads, built in code from the game's classes with their fields joined as the
/// scene joins them, and the HUD prefab. Scene indices: 0 and 1 the main screen (1 is
/// "1MainScreenScene"), 2 the loading scene, 3 the game scene (upgrade screen and play area).
/// Positions are world units seen by an orthographic camera of size 5; curves are linear.
/// </summary>
public static class Scenes {

    /// <summary>
    /// Project root that Host.Start sets before Register; Game reads the level data file below it
    /// when the scene builds.
    /// </summary>
    public static string Root;

    /// <summary>
    /// Scenes are handed over as methods and built only when loaded, whereas Hud() runs here, once,
    /// at registration.
    /// </summary>
    public static void Register() {
        // Indices 0 and 1 share one builder, so both load the same main screen under different
        // names.
        EngineHost.RegisterScene(0, "0MainScreenScene", MainScreen);
        EngineHost.RegisterScene(1, "1MainScreenScene", MainScreen);
        EngineHost.RegisterScene(2, "2LoadingScene", Loading);
        EngineHost.RegisterScene(3, "3GameScene", Game);
        EngineHost.RegisterPrefab("PRIDALINData/Textures/Hud/Hud", Hud());
    }

    // ---- building blocks ----

    static readonly List<GameObject> roots = new List<GameObject>();

    /// <summary>A scene root, inactive until the scene is built (Awake and OnEnable see joined fields).</summary>
    static GameObject Top(string name) {
        GameObject g = new GameObject(name);
        // Deactivated before any component is added; children made under it later stay inactive
        // with it until Done.
        g.SetActive(false);
        roots.Add(g);
        return g;
    }

    /// <summary>
    /// Switches on every root that Top made since the last Done, in creation order, then empties
    /// the list so the next scene build starts with none.
    /// </summary>
    static void Done() {
        foreach (GameObject g in roots) {
            g.SetActive(true);
        }
        roots.Clear();
    }

    static GameObject Obj(string name, GameObject parent, float x, float y, float z = 0f) {
        GameObject g = new GameObject(name);
        // With a null parent the object stays at the scene root, and the position below becomes a
        // world position.
        if (parent) {
            g.transform.parent = parent.transform;
        }
        // Set after parenting, so the values are relative to the parent: an object at local (0, 1)
        // under a parent at (0, -2.5) sits at world y -1.5.
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    static GameObject Sized(string name, GameObject parent, float x, float y, float scale) {
        GameObject g = Obj(name, parent, x, y);
        g.transform.localScale = Vector3.one * scale;
        return g;
    }

    static GameObject Quad(string name, GameObject parent, float x, float y, float z = 0f) {
        GameObject g = Obj(name, parent, x, y, z);
        // Only a renderer is added, no mesh; callers enable, disable or give a material to that
        // renderer.
        g.AddComponent<MeshRenderer>();
        return g;
    }

    static TextMesh Text(string name, GameObject parent, float x, float y, string text) {
        TextMesh t = Obj(name, parent, x, y).AddComponent<TextMesh>();
        t.text = text;
        return t;
    }

    static GameObject Button(string name, GameObject parent, float x, float y, string label) {
        GameObject g = Text(name, parent, x, y, label).gameObject;
        // The collider is what a tap hits; 2.8 by 0.8 units gives every text button the same hit
        // area whatever its label length.
        g.AddComponent<BoxCollider>().size = new Vector3(2.8f, 0.8f, 0.2f);
        return g;
    }

    /// <summary>A button of the play area: a press turns its collider off for a while (ButtonClickEffect).</summary>
    static GameObject GameButton(string name, GameObject parent, float x, float y, string label, float delay = 0.5f) {
        GameObject g = Button(name, parent, x, y, label);
        // Dealy, as the field is spelled, takes the lockout time: 0.5 seconds unless the caller
        // passes another, as the jump button's 0.8.
        g.AddComponent<ButtonClickValidation>().Dealy = delay;
        return g;
    }

    /// <summary>A collider over the whole screen: it takes every tap that misses what lies in front of it.</summary>
    static void ScreenCover(GameObject g) {
        // An orthographic size of 5 at 1280 by 720 gives a view 10 units high and about 17.8 wide,
        // so 20 by 12 covers it all once the object is centred.
        Add<BoxCollider>(g).size = new Vector3(20, 12, 0.1f);
    }

    static T Add<T>(GameObject g) where T : Component {
        return g.AddComponent<T>();
    }

    static PRIDALINAnimationCurve Curve() {
        PRIDALINAnimationCurve c = new PRIDALINAnimationCurve();
        // Keys (0, 0) and (1, 1) with slopes of 1 make a straight line, so each axis returns its
        // input: evaluating at 0.25 gives 0.25.
        c.Curve_X = new AnimationCurve(new Keyframe(0, 0, 1, 1), new Keyframe(1, 1, 1, 1));
        c.Curve_Y = new AnimationCurve(new Keyframe(0, 0, 1, 1), new Keyframe(1, 1, 1, 1));
        c.Curve_Z = new AnimationCurve(new Keyframe(0, 0, 1, 1), new Keyframe(1, 1, 1, 1));
        return c;
    }

    static Texture Tex(string name) {
        // Paths are relative to the resource folder Host.Start sets; a texture that is not found
        // comes back as null.
        return Resources.Load<Texture>("Textures/" + name);
    }

    static AudioClip Clip(string name) {
        return Resources.Load<AudioClip>("Sounds/" + name);
    }

    static Camera MainCamera() {
        GameObject g = Top("Main Camera");
        // The MainCamera tag lets Camera.main find this camera.
        g.tag = "MainCamera";
        // Looking toward +z from z -10, it sees what lies at greater z; a lower z is nearer, so an
        // object at z -2 is hit by taps before one at z -1.5.
        g.transform.position = new Vector3(0, 0, -10);
        Camera cam = Add<Camera>(g);
        cam.orthographic = true;
        return cam;
    }

    /// <summary>A short effect: half a second of emission, each particle living half a second.</summary>
    static ParticleSystem Particles(GameObject g) {
        ParticleSystem ps = Add<ParticleSystem>(g);
        ps.duration = ps.startLifetime = 0.5f;
        return ps;
    }

    static SoundManager Sound() {
        GameObject g = Top("SoundManager");
        Add<AudioSource>(g);
        SoundManager sm = Add<SoundManager>(g);
        // Each sound field holds the clip of its name; PlayRIPSound plays the third tune.
        foreach (FieldInfo f in typeof(SoundManager).GetFields()) {
            // Only plain AudioClip fields match; the AudioClip[] field ASArray has another type
            // and is filled by hand below, and a field with no sound file of its name gets null.
            if (f.FieldType == typeof(AudioClip)) {
                f.SetValue(sm, Clip(f.Name));
            }
        }
        sm.ASArray = new AudioClip[] { Clip("Menu"), Clip("Game"), Clip("RIP") };
        // Off texture at index 0, on texture at index 1.
        sm.SoundButtonTexture = new Texture[] { Tex("SoundOff"), Tex("SoundOn") };
        return sm;
    }

    /// <summary>A main screen panel, waiting above the screen where closing puts it back.</summary>
    static Transform Panel(GameObject main, string name, string title, out Transform initial) {
        // Panel and marker both sit at y 12, past the top edge at y 5, so the panel starts out of
        // sight exactly at its marker; z -0.5 puts it in front of objects at z 0.
        initial = Obj(name + "Initial", main, 0, 12).transform;
        GameObject panel = Obj(name, main, 0, 12, -0.5f);
        Text(name + "Text", panel, -2, 1, title);
        return panel.transform;
    }

    // ---- the HUD prefab (PRIDALINHud loads it from Resources) ----

    static GameObject Hud() {
        // Not made through Top, so no Done ever handles it.
        GameObject hud = new GameObject("Hud");
        Add<PRIDALINHud>(hud);
        Quad("StatusImg", hud, 0, 0.5f).GetComponent<Renderer>().sharedMaterial = new Material(Shader.Find("PRIDALIN/Special/Color_AlphaFromR"));
        Text("StatusText", hud, 0, -0.5f, "");
        // The HUD carries its own orthographic camera at z -10 for its status image and text.
        Add<Camera>(Obj("HudCamera", hud, 0, 0, -10)).orthographic = true;
        return hud;
    }

    // ---- 2: the loading scene, which goes on to LoadingManager.SceneIndex ----

    static void Loading() {
        MainCamera();
        GameObject g = Top("Loading");
        Text("LoadingText", g, -1, 0, "LOADING...");
        // The gun holder at y -2 is the only field the loading scene wires.
        Add<LoadingManager>(g).MainWeaponParent = Obj("MainGunParent", g, 0, -2).transform;
        Done();
    }

    // ---- 0 and 1: the main screen ----

    static void MainScreen() {
        Camera cam = MainCamera();

        // These three get a root each and no wired fields.
        Add<PRIDALINPromotion>(Top("PRIDALINPromotion"));
        Add<PRIDALINAdManager>(Top("PRIDALINAdManager"));
        Add<BugReportListener>(Top("BugReportListener"));

        GameObject alertGo = Top("PRIDALINStartAlert");
        PRIDALINStartAlert alert = Add<PRIDALINStartAlert>(alertGo);
        // The alert has its own orthographic camera besides the main one.
        alert.ThisCamera = Add<Camera>(Obj("Camera", alertGo, 0, 0, -10));
        alert.ThisCamera.orthographic = true;
        // CommonParent starts at y 35, far above the view, so the alert's title, message and
        // buttons are out of sight until it moves.
        GameObject common = Obj("CommonParent", alertGo, 0, 35, -1.651632f);
        alert.CommonParent = common.transform;
        alert.Title = Text("PRIDALINStartAlert_Title_Text", common, -2, 2, "");
        alert.Message = Text("PRIDALINStartAlert_Message", common, -2, 1, "");
        alert.TitleRenderer = Add<MeshRenderer>(Obj("PRIDALINStartAlert_UpperPanel", common, 0, 2.5f));
        alert.MainBGRenderer = Add<MeshRenderer>(Obj("PRIDALINStartAlert_BG", common, 0, 0, 0.1f));
        GameObject btns = Obj("Btns", common, 0, -2);
        // The No button carries its own collider and empty text; alert.No is a separate text child
        // of it.
        GameObject no = Button("PRIDALINStartAlert_No_Btn", btns, -2, 0, "");
        alert.ButtonRenderer = no.GetComponent<Renderer>();
        alert.No = Text("Label_Text", no, 0, 0, "");
        // The Yes button's label is made the same way, and its parent is reached through it for
        // the shared material below.
        alert.Yes = Text("Label_Text", Button("PRIDALINStartAlert_Yes_Btn", btns, 2, 0, ""), 0, 0, "");
        alert.MaxMessageSize = 6;
        // Each panel has its material; the two buttons share one.
        alert.TitleRenderer.sharedMaterial = new Material(Shader.Find("Unlit/Transparent"));
        // Each renderer gets a new material of the same shader, so changing one panel leaves the
        // others alone.
        alert.MainBGRenderer.sharedMaterial = new Material(Shader.Find("Unlit/Transparent"));
        alert.ButtonRenderer.sharedMaterial = alert.Yes.transform.parent.GetComponent<Renderer>().sharedMaterial = new Material(Shader.Find("Unlit/Transparent"));
        // The alert data holds fixed texts for the game name and the two buttons.
        alert.alertdata = new AlertData();
        alert.alertdata.url = "market://details?id=com.example.moregames";
        alert.alertdata.gameName = "MORE GAMES";
        alert.alertdata.buttonNoText = "NO";
        alert.alertdata.buttonYesText = "YES";

        // The sound manager is built before the main screen's root, so the title and the sound
        // quad below can use it.
        SoundManager sm = Sound();

        GameObject main = Top("MainScreen");
        SplashScreenManager ssm = Add<SplashScreenManager>(main);
        ssm.MainCam = cam;
        ssm.PanelCurve = Curve();
        // A screen cover at z -1, in front of the buttons at z 0, made inactive at once so taps
        // reach the buttons behind it.
        ssm.ColliderMain = Obj("ColliderMain", main, 0, 0, -1);
        ScreenCover(ssm.ColliderMain);
        ssm.ColliderMain.SetActive(false);
        // The title is a tappable text with a VocalPlayer on the shared sound manager.
        Add<VocalPlayer>(Button("Title", main, -3, 3.5f, "ZOMBIES")).SM = sm;
        Text("PointTextAtMainScreen", main, -3, 2, "0");
        // One quad serves as both sound button fields, as this scene has no play area.
        sm.SoundButton = sm.SoundButtonPlayArea = Quad("SoundLableMainScreen", main, 7.5f, 4, 0);
        Add<ObjectFinder>(main);
        GameObject more = Button("MoreButton", main, 6, -4, "MORE GAMES");
        Add<MoreBtnEvent>(more);
        WebserviceDemo demo = Add<WebserviceDemo>(main);
        demo.MoreBtn = more;
        demo.moreBtnRenderr = more.GetComponent<Renderer>();

        // Each Panel call returns the moving panel and writes its initial marker straight into the
        // manager's out field.
        ssm.HelpScreen = Panel(main, "HelpScreen", "HOW TO PLAY", out ssm.HelpScreenInitial);
        // The help, share and reset panels get one button each; the bug report panel has only its
        // title.
        Add<HelpTapToContinue>(Button("TapToContinue", ssm.HelpScreen.gameObject, 0, -3, "TAP TO CONTINUE")).SSM = ssm;
        ssm.BRScreen = Panel(main, "BugReportScreen", "REPORT A BUG", out ssm.BRScreenInitial);
        ssm.ShareScreen = Panel(main, "ShareScreen", "SHARE", out ssm.ShareScreenInitial);
        Button("BackFromShare", ssm.ShareScreen.gameObject, 0, -3, "BACK");
        ssm.ResetScreen = Panel(main, "ResetScreen", "RESET THE GAME?", out ssm.ResetScreenInitial);
        Button("8ResetNo", ssm.ResetScreen.gameObject, 0, -3, "NO");

        // Here the back key manager gets only the splash manager; the game scene wires the same
        // component to other fields.
        Add<AndroidHardwareBackManager>(Top("BackKey")).SSM = ssm;

        // The exit popup the back key opens.
        GameObject exit = Top("ExitPopUp");
        ExitPopManager epm = Add<ExitPopManager>(exit);
        epm.PopUpCurve = epm.PopDownCurve = Curve();
        // The dim backdrop at z -1.5 covers the screen behind the popup and starts inactive.
        epm.TranspernetBG = Obj("TranspernetBG", exit, 0, 0, -1.5f);
        ScreenCover(epm.TranspernetBG);
        epm.TranspernetBG.SetActive(false);
        epm.TargetScale = Obj("TargetScale", exit, 0, 0).transform;
        // At z -2 the popup is nearer the camera than the backdrop, so its buttons take taps
        // first.
        GameObject popUp = Obj("MainPopUp", exit, 0, 0, -2);
        Text("ExitText", popUp, -2, 1, "EXIT THE GAME?");
        // Both choices carry the same component wired to the same manager; they differ only by
        // name and place.
        Add<ExitPopUpSelecton>(Button("NoToExitPopUp", popUp, -2, -1, "NO")).EPM = epm;
        Add<ExitPopUpSelecton>(Button("YesToExitPopUp", popUp, 2, -1, "YES")).EPM = epm;
        // Scale zero keeps it out of sight; TargetScale, left at scale 1, is the full-size marker.
        popUp.transform.localScale = Vector3.zero;
        epm.MainPopUp = popUp.transform;
        Add<AndroidHardwareBack>(exit).EPM = epm;
        Done();
    }

    // ---- 3: the game scene: the upgrade screen, and the play area it starts ----

    static readonly string[] partButtons = {
        "1Button_Add_Health", "2Button_Add_Damage", "3Button_Add_Accuracy", "4Button_Add_FireRate",
        "5Button_Add_No_Of_Pellets", "6Button_Add_AmmoCapacity", "7Button_Add_Reload_Speed", "8Button_Add_Bayonet",
        "9Button_Add_Grenade_Launcher", "10Button_Add_RocketLauncher", "11Button_Incendiary_Upgrade",
        "12Button_Add_Ice_Pellets", "13Button_Add_Poison_Pellets", "14Button_Add_Healing_Pellets" };
    static readonly string[] partNames = {
        "HEALTH", "DAMAGE", "ACCURACY", "FIRE RATE", "PELLETS", "AMMO", "RELOAD", "BAYONET",
        "GRENADES", "ROCKETS", "INCENDIARY", "ICE", "POISON", "HEALING" };
    static readonly string[] zombieTypes = { "WalkingZombies", "RunningZombies", "ShooterZombies", "GrenadeZombies", "RocketZombies" };
    static readonly string[] powerNames = {
        "2FreezePower", "3GrenadePower", "4HealPower", "5MissilePower", "6SheildPower", "7RadiationPower", "8WheelPower",
        "1DollerPower(1)", "1DollerPower(2)", "1DollerPower(3)" };

    static void Game() {
        Camera cam = MainCamera();
        // The game controller is made first so the upgrade screen, pause menu and level manager
        // can all take it.
        GameControllerX gc = Add<GameControllerX>(Top("GameController"));

        SoundManager sm = Sound();

        GameObject fsGo = Top("FadeScreen");
        FadeScreen fs = Add<FadeScreen>(fsGo);
        fs.Fader = Quad("Fader", fsGo, 0, 0, -5);
        fs.Fader.SetActive(false);
        // Both fader markers sit at the centre; only their scales differ, 0 and 20.
        fs.FaderInitial = Sized("FaderInitial", fsGo, 0, 0, 0);
        fs.FaderTarget = Sized("FaderTarget", fsGo, 0, 0, 20);
        fs.FadeCurve = Curve();

        CoinManager cm = Add<CoinManager>(Top("CoinManager"));
        cm.DefaultCoin = 500;

        // -- the upgrade screen --
        GameObject up = Top("UpgradeScreen");
        WeaponUpgradeSystem wus = Add<WeaponUpgradeSystem>(up);
        UpgradeScreenAnimation usa = Add<UpgradeScreenAnimation>(up);
        WeaponUpgradeProperty wup = Add<WeaponUpgradeProperty>(up);
        // The panel starts at y -12, below the bottom edge at -5; its markers at -12 and 0 give
        // the path it slides up.
        GameObject panel = Obj("UpgradePanel", up, 0, -12);
        GameObject menu = Button("1Button_Menu", up, -7, 4.3f, "MENU");
        GameObject shop = Button("2Button_Shop", up, -4, 4.3f, "SHOP");
        GameObject play = Button("3Button_Play", up, 7, -4.3f, "PLAY");
        // Delays below pair with these by index: panel at 0, menu 0.2, shop 0.3, play 0.4 seconds.
        usa.Buttons = new GameObject[] { panel, menu, shop, play };
        // Starting at 1 leaves the panel at full scale while the three buttons start at zero
        // scale.
        for (int i = 1; i < 4; i++) {
            usa.Buttons[i].transform.localScale = Vector3.zero;
        }
        usa.Delays = new float[] { 0, 0.2f, 0.3f, 0.4f };
        // One linear curve object serves both fields.
        usa.PopUpCurve = usa.ButtonsInCurvel = Curve();
        usa.UpgradePanelInitial = Obj("UpgradePanelInitial", up, 0, -12);
        usa.UpgradePanelTarget = Obj("UpgradePanelTarget", up, 0, 0);
        usa.FS = fs;
        usa.SM = sm;
        usa.WUS = wus;
        usa.LoadingScreen = Text("LoadingScreen", up, -1, 0, "LOADING...").gameObject;
        usa.LoadingScreen.SetActive(false);
        wus.UpgradeCam = cam;
        wus.USA = usa;
        wus.GC = gc;
        wus.WUP = wup;

        // The gun holder is a child of the panel, so the gun slides in with it; the gun sits at
        // the holder's origin, matching WeaponSwitcher's UpgradePosition, which is left at zero.
        GameObject upgradeGun = Obj("UpgradeGunHolder", panel, 4.5f, 0.5f);
        GameObject gun = Quad("MainWeapon", upgradeGun, 0, 0);
        wup.gunProp = new GunProperty();
        wup.gunProp.Upgrade_Prop = new UpgradeProperty[14];
        wup.GPP = new GunPartProperty[14];
        for (int i = 0; i < 14; i++) {
            // Two columns of seven: x is -7 for i 0 to 6 and -2.5 for 7 to 13, y runs from 3.2
            // down to -2.8; i 9 lands at (-2.5, 1.2).
            GameObject btn = Button(partButtons[i], panel, -7 + (i / 7) * 4.5f, 3.2f - (i % 7), partNames[i]);
            TouchOverButton over = Add<TouchOverButton>(btn);
            over.WUProp = wup;
            // The index ties the button to entry i of Upgrade_Prop and GPP.
            over.PowerIndex = i;
            UpgradeProperty prop = new UpgradeProperty();
            prop.Name = partNames[i];
            // Four levels each with the price doubling: level 1 costs 100, level 4 costs 800.
            prop.price = new int[] { 100, 200, 400, 800 };
            prop.Description = new string[4];
            for (int l = 0; l < 4; l++) {
                prop.Description[l] = partNames[i] + " LEVEL " + (l + 1);
            }
            // Formed from the button name, as Action_3Button_Add_Accuracy for i 2.
            prop.FunctionName = "Action_" + partButtons[i];
            wup.gunProp.Upgrade_Prop[i] = prop;
            GunPartProperty gpp = new GunPartProperty();
            gpp.Name = partNames[i];
            // Parts spread along the gun at x 0.1i - 0.7, from -0.7 for part 1 to 0.6 for part 14.
            gpp.GunPart = Quad("GunPart" + (i + 1), gun, 0.1f * i - 0.7f, 0.2f);
            gpp.GunPartUpgradeTextureArray = new Texture[4];
            gpp.PartPositionArray = new Vector3[4];
            gpp.PartScaleArray = new Vector3[4];
            for (int l = 0; l < 4; l++) {
                // Names follow GunPart, part number, underscore, level, both counted from 1:
                // GunPart3_2 for i 2 and level index 1.
                gpp.GunPartUpgradeTextureArray[l] = Tex("GunPart" + (i + 1) + "_" + (l + 1));
                // All four levels share the part's starting position and unit scale.
                gpp.PartPositionArray[l] = gpp.GunPart.transform.localPosition;
                gpp.PartScaleArray[l] = Vector3.one;
            }
            // The button object fills both fields.
            gpp.UpgradeButton = gpp.UpgradeButtonTexture = btn;
            // The bar sits right of the label at x 1.6, flattened to a fifth of its height.
            gpp.BarScaler = Quad("Bar", btn, 1.6f, 0);
            gpp.BarScaler.transform.localScale = new Vector3(1, 0.2f, 1);
            wup.GPP[i] = gpp;
        }
        wup.UpgradeButtonTextureArray = new Texture[] { Tex("UpgradeOn"), Tex("UpgradeOff") };
        wup.PriceText = Text("PriceText", panel, 2.5f, -2.5f, "");
        wup.DescriptionText = Text("DescriptionText", panel, 2.5f, -3.2f, "");
        // One text shows coins for both the upgrade property and the coin manager.
        wup.CoinText = cm.CoinTextAtUpgradeScreen = Text("CoinTextUpgrade", panel, 4, 4.3f, "");
        cm.LevelNoUpgrade = Text("LevelTextUpgrade", panel, 1, 4.3f, "");
        wup.CM = cm;
        wup.ScaleCurve = Curve();
        cm.WUP = wup;
        cm.PlayButton = play;

        // The shop slides in from the right, in front of the upgrade panel; the full version pop-up scales up in front.
        GameObject shopScreen = Obj("ShopScreen", up, 20, 0, -1);
        // The shop starts at x 20, past the right edge near 8.9; its markers at x 20 and 0 give
        // the slide, and its cover catches taps the shop buttons miss.
        ScreenCover(shopScreen);
        usa.ShopScreenGO = shopScreen;
        usa.ShopInitialPosition = Obj("ShopInitialPosition", up, 20, 0, -1);
        usa.ShopTargetPosition = Obj("ShopTargetPosition", up, 0, 0, -1);
        ShopingCenter sc = Add<ShopingCenter>(up);
        wus.SC = sc;
        sc.CM = cm;
        sc.WUP = wup;
        // Five product ids; the first four carry the same amounts as the coin pack labels below,
        // the fifth is the full version.
        sc.ProductIDs = new string[] { "coins_10000", "coins_40000", "coins_100000", "coins_220000", "full_version" };
        string[] packs = { "10000", "40000", "100000", "220000" };
        sc.CoinsButtons = new GameObject[4];
        sc.AllCoinText = new TextMesh[4];
        sc.Coins = new GameObject[4];
        for (int i = 0; i < 4; i++) {
            // Packs spread at x -5 + 3.3i, so at -5, -1.7, 1.6 and 4.9, each with a buy button,
            // its amount above and a coin quad above that.
            sc.CoinsButtons[i] = Button("Button_Coins" + packs[i], shopScreen, -5 + 3.3f * i, 1, "BUY");
            sc.AllCoinText[i] = Text("CoinPackText", shopScreen, -5 + 3.3f * i, 2, packs[i]);
            sc.Coins[i] = Quad("CoinPack", shopScreen, -5 + 3.3f * i, 2.8f);
        }
        // Left empty: the scene has no infinite-coin texts or images.
        sc.InfiniteTextMesh = new TextMesh[0];
        sc.InfiniteImage = new GameObject[0];
        sc.FullversionButton = Button("Button_FullVersion", shopScreen, -4, -1.5f, "FULL VERSION").transform;
        // The same text goes into both the text and the shadow field, and likewise for the ad
        // text.
        sc.FullVersionText = sc.FullVersionTextShadow = Text("FullVersionText", shopScreen, -4, -2.3f, "");
        sc.RemoveAdButton = Button("Button_RemoveAd", shopScreen, 0, -1.5f, "REMOVE ADS").transform;
        sc.AdText = sc.AdTextShadows = Text("AdText", shopScreen, 0, -2.3f, "");
        Button("Button_RestorePurchase", shopScreen, 4, -1.5f, "RESTORE");
        Button("Button_BackFromShop", shopScreen, -7, 4.3f, "BACK");
        wup.CoinTextShopScreen = Text("CoinTextShop", shopScreen, 4, 4.3f, "");
        // The popup at z -2 starts at zero scale, with markers of scale 0 and 1, and a screen
        // cover at z -1.5 kept inactive behind it.
        usa.FullVersion = Obj("FullVersionPopUp", up, 0, 0, -2);
        Text("FullVersionQuestion", usa.FullVersion, -3, 1, "BUY THE FULL VERSION?");
        Button("YesToFullVersion", usa.FullVersion, -2, -1, "YES");
        Button("NoToFullVersion", usa.FullVersion, 2, -1, "NO");
        usa.FullVersion.transform.localScale = Vector3.zero;
        usa.FullVersionInitial = Sized("FullVersionInitial", up, 0, 0, 0);
        usa.FullVersionTarget = Sized("FullVersionTarget", up, 0, 0, 1);
        usa.FullVersionColliderBG = Obj("FullVersionColliderBG", up, 0, 0, -1.5f);
        ScreenCover(usa.FullVersionColliderBG);
        usa.FullVersionColliderBG.SetActive(false);

        // -- the play area, started by GameControllerX.StartTheGame --
        GameObject area = new GameObject("PlayArea");
        // Made with new GameObject instead of Top and switched off here, so Done leaves it and
        // everything under it inactive.
        area.SetActive(false);
        gc.PlayArea = area;
        CountDownTime cdt = Add<CountDownTime>(area);
        UpgradeInPlayArea uipa = Add<UpgradeInPlayArea>(area);
        WeaponSwitcher ws = Add<WeaponSwitcher>(area);
        RandomNumberController rnc = Add<RandomNumberController>(area);
        // A range of 5 to 30 for the random number controller that the countdown and every power
        // receive.
        rnc.min = 5;
        rnc.max = 30;

        // Controls at z -1 lie in front of the ground at z 5, so a tap on a button is hit before
        // anything in the field.
        GameObject controls = Obj("Controls", area, 0, 0, -1);
        UIController uic = Add<UIController>(controls);
        PauseTheGame ptg = Add<PauseTheGame>(controls);
        // Fire keeps the default 0.5 second lockout; jump waits 0.8.
        GameObject fire = GameButton("FireButton", controls, 6.5f, -3.5f, "FIRE");
        GameObject jump = GameButton("JumpButton", controls, 3.5f, -4.2f, "JUMP", 0.8f);
        GameObject melee = GameButton("MilleAttackButton", controls, 6.5f, -2.3f, "HIT", 0.5f);
        GameObject pause = GameButton("PauseButton", controls, 7.5f, 4.3f, "PAUSE", 0.5f);
        uic.AmmoText = Text("AmmoText", controls, 5, -4.5f, "4");
        TextMesh killsLeft = Text("KillsLeftText", controls, -1, 4.3f, "");
        cm.LevelNoPlayArea = Text("LevelTextPlayArea", controls, -4, 4.3f, "");
        // The play area coin text is shared by the coin manager and the upgrade property.
        cm.CoinTextAtPlayAreaScreen = wup.CoinTextPlayeArea = Text("CoinTextPlayArea", controls, 2, 4.3f, "");
        cm.EarnedPointsTextAtPlayArea = Text("PointsTextPlayArea", controls, 4.5f, 4.3f, "");
        cm.InfiniteImageAtPlayArea = Quad("InfiniteImage", controls, 2, 4.3f);
        cm.InfiniteImageAtPlayArea.SetActive(false);
        GameObject reloading = Text("ReloadingText", controls, 3, -3.5f, "RELOADING...").gameObject;
        reloading.SetActive(false);

        GameObject joyGo = Obj("Joystick", controls, 0, 0);
        MobileJoystick joy = Add<MobileJoystick>(joyGo);
        joy.movementbg = Quad("JoystickBG", joyGo, 0, 0);
        joy.movementjoystick = Quad("JoystickKnob", joyGo, 0, 0);
        // The joystick's background and knob start hidden by their renderers; it reads touches
        // through the main camera.
        joy.movementbg.GetComponent<Renderer>().enabled = joy.movementjoystick.GetComponent<Renderer>().enabled = false;
        joy.JoyStickCam = cam;

        // The pause menu drops in from above while the pause button goes up, and back on resume.
        GameObject pauseMenu = Obj("PauseMenu", controls, 0, 10);
        GameButton("ResumeButton", pauseMenu, 0, 1.5f, "RESUME", 0.5f);
        GameButton("MenuButton", pauseMenu, 0, 0.5f, "UPGRADE MENU", 0.5f);
        GameButton("HomeButton", pauseMenu, 0, -0.5f, "HOME", 0.5f);
        // The pause menu's sound button takes over both sound button fields of the sound manager.
        sm.SoundButton = sm.SoundButtonPlayArea = Button("SoundButton", pauseMenu, 0, -1.5f, "SOUND");
        // The three arrays pair by index: the menu goes from y 10 to 0, the pause button from 4.3
        // to 10.
        ptg.MainButtons = new Transform[] { pauseMenu.transform, pause.transform };
        ptg.ButtonsInitials = new Transform[] { Obj("PauseMenuInitial", controls, 0, 10).transform, Obj("PauseButtonInitial", controls, 7.5f, 4.3f).transform };
        ptg.MainButtonsTarget = new Transform[] { Obj("PauseMenuTarget", controls, 0, 0).transform, Obj("PauseButtonTarget", controls, 7.5f, 10).transform };
        ptg.AnimationLength = 0.5f;
        ptg.DownCurve = ptg.UpCurve = Curve();
        ptg.GC = gc;
        // The exit window at z -1 starts at zero scale, with markers of scale 0 and 1; the shade
        // quad at z -0.5 starts inactive.
        GameObject exit = Obj("ExitWindow", controls, 0, 0, -1);
        Text("ExitQuestion", exit, -1.5f, 1, "EXIT?");
        GameButton("YesToExit", exit, -2, -1, "YES", 0.5f);
        GameButton("NoToExit", exit, 2, -1, "NO", 0.5f);
        exit.transform.localScale = Vector3.zero;
        ptg.ExitWindowTR = exit.transform;
        ptg.ExitWindowInitial = Sized("ExitWindowInitial", controls, 0, 0, 0).transform;
        ptg.ExitWindowTarget = Sized("ExitWindowTarget", controls, 0, 0, 1).transform;
        ptg.BlackGO = Quad("ExitShade", controls, 0, 0, -0.5f);
        ptg.BlackGO.SetActive(false);

        // After level 25 the completion screen comes down; its button goes home.
        GameObject completed = Obj("GameCompletedScreen", controls, 0, 12, -1);
        Text("GameCompletedText", completed, -2, 1, "ALL LEVELS DONE!");
        GameButton("HomeButtonOnGC", completed, 0, -1, "HOME", 0.5f);
        GameObject completedBG = Quad("GameCompletedBG", controls, 0, 0, -0.5f);
        completedBG.SetActive(false);

        // The countdown's numbers pop up one after another.
        GameObject countDown = Obj("CountDown", area, -0.5f, 1, -1);
        cdt.MainCountDownObject = countDown;
        string[] counts = { "3", "2", "1", "GO!" };
        cdt.CounterObjects = new GameObject[4];
        for (int i = 0; i < 4; i++) {
            cdt.CounterObjects[i] = Text("Count" + counts[i], countDown, 0, 0, counts[i]).gameObject;
            cdt.CounterObjects[i].transform.localScale = Vector3.zero;
        }
        // Two target scales: 1 for the numbers and 1.5 named for GO!.
        cdt.TargetScales = new GameObject[] { Sized("CountScale", countDown, 0, 0, 1), Sized("GoScale", countDown, 0, 0, 1.5f) };
        // Counts and delays pair by index: 3 at 0 s, 2 at 1 s, 1 at 2 s and GO! at 3 s, each
        // starting at zero scale.
        cdt.Dealys = new float[] { 0, 1, 2, 3 };
        cdt.PopUpCurve = Curve();
        cdt.ControllerObj = controls;
        cdt.RNC = rnc;
        cdt.SM = sm;
        cdt.FS = fs;

        // The ground: the player, the zombies and the powers stand at local y 0, behind the controls.
        GameObject ground = Obj("Ground", area, 0, -2.5f, 5);
        // The ground sits at (0, -2.5, 5), so a child at local y 0 stands at world y -2.5.
        GameObject playerGo = Obj("Player", ground, 0, 0);
        // The player starts facing right.
        playerGo.transform.localScale = new Vector3(-1, 1, 1);
        PlayerController pc = Add<PlayerController>(playerGo);
        // Body at 0.8 and health bar at 2 sit above the feet at the player's origin.
        pc.Body = Quad("Body", playerGo, 0, 0.8f).transform;
        pc.HealthBar = Quad("HealthBar", playerGo, 0, 2).transform;
        // The player's x stays within -8 to 8, inside the view's edges near 8.9.
        pc.MinX = -8;
        pc.MaxX = 8;
        WeaponController wc = Add<WeaponController>(playerGo);
        PlayerAnimationManager pam = Add<PlayerAnimationManager>(playerGo);
        PelletsController pel = Add<PelletsController>(playerGo);
        PlayerPowerPickUpManager pick = Add<PlayerPowerPickUpManager>(playerGo);
        GameObject shield = Quad("Shield", playerGo, 0, 1);
        shield.SetActive(false);
        // The gun holder is at (0.5, 1) on the player, the muzzle one unit further along it.
        GameObject gunHolder = Obj("GunHolderPlayArea", playerGo, 0.5f, 1);
        GameObject muzzle = Obj("MuzzleFlash", gunHolder, 1, 0);
        MuzzleFlashParticle mfp = Add<MuzzleFlashParticle>(muzzle);
        mfp.PS = Particles(muzzle);
        mfp.Player = playerGo;

        GameObject zombies = Obj("ZombieParent", ground, 0, 0);
        GameObject powers = Obj("PowerParent", ground, 0, 0);
        GameObject effects = Obj("Effects", area, 0, 0, 0);
        pc.CJS = joy;
        pc.SM = sm;
        pc.CM = cm;
        pc.WC = wc;
        pc.PelControlll = pel;
        pc.MuzzleFlash = muzzle;
        pc.ZombieParent = zombies;
        pc.PowerParent = powers;
        joy.PC = pc;
        cdt.PC = pc;
        cdt.ZombiesParent = zombies;

        BulletShellPoolManager bspm = Add<BulletShellPoolManager>(Obj("BulletShells", ground, 0, 0));
        // Three shells, each with its own short particle effect, all starting inactive.
        bspm.ParticleArray = new GameObject[3];
        for (int i = 0; i < 3; i++) {
            GameObject shell = Obj("Shell", bspm.gameObject, 0, 0);
            Add<BulletParticles>(shell).PS = Particles(shell);
            shell.SetActive(false);
            bspm.ParticleArray[i] = shell;
        }
        // The offset equals the gun holder's place on the player, (0.5, 1).
        bspm.OffSet = new Vector3(0.5f, 1, 0);
        pc.BSPM = bspm;

        // Four pellet kinds in the order of part buttons 11 to 14, with intervals 20, 15, 10 and 5
        // by level.
        pel.PDP = new PelletsDataProperty[4];
        string[] pellets = { "Incendiary", "Ice", "Poison", "Healing" };
        for (int i = 0; i < 4; i++) {
            pel.PDP[i] = new PelletsDataProperty();
            pel.PDP[i].Name = pellets[i];
            pel.PDP[i].CanUseThisPower = new bool[4];
            pel.PDP[i].Interval = new int[] { 20, 15, 10, 5 };
        }
        // Parallel arrays with one slot for each pellet kind.
        pel.PowerName = new string[4];
        pel.UpgradeLevel = new int[4];
        pel.RepeatInterval = new int[4];
        pel.CurrentActivePellets = new bool[4];

        // The launchers on the gun fire a grenade or a rocket every n-th shot once upgraded.
        LaunchersFromMainGun[] launchers = {
            Add<LaunchersFromMainGun>(Obj("01GrenadeLaucher", gunHolder, 0, 0.3f)),
            Add<LaunchersFromMainGun>(Obj("02RocketLauncher", gunHolder, 0, -0.3f)) };
        // Each pool holds two projectiles; grenades get a minimum distance of 1.5 and rockets 1,
        // both against the zombie parent.
        GrenadeLauncherPoolManager glpm = Add<GrenadeLauncherPoolManager>(Obj("GrenadeLauncherPool", effects, 0, 0));
        RocketLauncherPoolManager rlpm = Add<RocketLauncherPoolManager>(Obj("RocketLauncherPool", effects, 0, 0));
        glpm.GrenedArray = new GameObject[2];
        rlpm.RocketArray = new GameObject[2];
        for (int i = 0; i < 2; i++) {
            GameObject grenade = Quad("LauncherGrenade", effects, 0, 0);
            GrenadeParticleActivator gpa = Add<GrenadeParticleActivator>(grenade);
            gpa.PS = Particles(grenade);
            gpa.SM = sm;
            gpa.GDM = Add<GrenadeDistanceManager>(grenade);
            gpa.GDM.ZombieRoot = zombies.transform;
            gpa.GDM.MinimumDistance = 1.5f;
            grenade.SetActive(false);
            glpm.GrenedArray[i] = grenade;
            GameObject rocket = Quad("LauncherRocket", effects, 0, 0);
            RocketActivator ra = Add<RocketActivator>(rocket);
            ra.ZombieRoot = zombies.transform;
            ra.MinimumDistance = 1;
            rocket.SetActive(false);
            rlpm.RocketArray[i] = rocket;
        }
        glpm.GrenadeCurve = rlpm.RocketCurve = Curve();
        // All three reference transforms are the player itself, for both pools.
        glpm.PlayerReferencePosition = glpm.RefDirection = glpm.PlayerJumpReferencePosition = playerGo.transform;
        rlpm.PlayerReferencePosition = rlpm.RefDirection = rlpm.PlayerJumpReferencePosition = playerGo.transform;
        glpm.PC = rlpm.PC = pc;
        // Launcher 0 gets only the grenade pool, launcher 1 only the rocket pool.
        launchers[0].GLPM = glpm;
        launchers[1].RLPM = rlpm;
        foreach (LaunchersFromMainGun l in launchers) {
            // Level 1 fires every 5th shot, level 4 every 2nd.
            l.RepeatInterval = new int[] { 5, 4, 3, 2 };
        }

        wc.SM = sm;
        wc.GLPM = glpm;
        wc.RLPM = rlpm;
        wc.ReloadingObject = reloading;
        // The animation manager works on the main gun object itself, wherever it is parented.
        pam.Weapon = gun.transform;
        pam.RecoilCurve = Curve();

        uic.ScaleCurve = Curve();
        uic.PC = pc;
        uic.ControllerCam = cam;
        uic.WC = wc;
        uic.PAM = pam;
        uic.Launcher = launchers;
        uic.PTG = ptg;
        uic.SM = sm;
        uic.GC = gc;
        uic.Jumpbtn = jump.transform;
        uic.CJS = joy;
        uic.ZombieParent = zombies;
        // The magazine starts full, as its text says.
        uic.BulletCounter = 4;

        uipa.PC = pc;
        uipa.BCV = fire.GetComponent<ButtonClickValidation>();
        uipa.UIC = uic;
        uipa.WC = wc;
        uipa.CJS = joy;
        // Four levels per array: the player factors fall from 0.8 to 0.2, the zombie factors rise
        // from 1.5 to 3.
        uipa.PlayerDamageFactor = new float[] { 0.8f, 0.6f, 0.4f, 0.2f };
        uipa.ZombieDamageFactor = new float[] { 1.5f, 2, 2.5f, 3 };
        uipa.NoOfPalletsArray = new GameObject[4];
        for (int i = 0; i < 4; i++) {
            // Pellet quads stacked at y 0 to 0.3 on the gun holder, all inactive.
            uipa.NoOfPalletsArray[i] = Quad("Pellet" + (i + 1), gunHolder, 0.6f, 0.1f * i);
            uipa.NoOfPalletsArray[i].SetActive(false);
        }
        uipa.WS = ws;
        uipa.Launcher = launchers;
        // One gun object moves between the two holders; the upgrade scale is shared with
        // WeaponSwitcher, so the gun comes back at the size it left, while the play area halves
        // it.
        uipa.MainWeapon = ws.MainWeapon = gun;
        uipa.PlayAreaParent = gunHolder;
        uipa.UpgradeParent = ws.UpgradeParent = upgradeGun;
        uipa.PowerParent = powers;
        uipa.PlayAreaScale = new Vector3(0.5f, 0.5f, 1);
        uipa.UpgradeScale = ws.UpgradeScale = Vector3.one;
        uipa.PelControlll = pel;

        // The killer wheel rolls across the ground from the left.
        GameObject wheel = Quad("KillerWheel", ground, -12, 0);
        KillerWheelManager kwm = Add<KillerWheelManager>(wheel);
        // The wheel runs from x -12 to 12, both past the view edges, so it enters and leaves out
        // of sight.
        kwm.WheelInitialPosition = Obj("WheelInitial", ground, -12, 0);
        kwm.WheelTargetPosition = Obj("WheelTarget", ground, 12, 0);
        kwm.RotationSpeed = 720;
        kwm.WheelCurve = Curve();
        kwm.SM = sm;

        // Each level's zombie types by name; each zombie parks above its spawn point.
        LevelManager lm = Add<LevelManager>(Top("LevelManager"));
        GameObject shots = Obj("ZombieShots", ground, 0, 0.5f);
        ShooterZombieBulletPoolManager bullets = Add<ShooterZombieBulletPoolManager>(shots);
        ShooterZombieGrenadePoolManager grenades = Add<ShooterZombieGrenadePoolManager>(shots);
        ShooterZombieRocketPoolManager rockets = Add<ShooterZombieRocketPoolManager>(shots);
        // Bullets and rockets get a target x of 20, grenades 5.
        bullets.TargetXPoint = rockets.TargetXPoint = 20;
        grenades.TargetXPoint = 5;
        bullets.ZombieBullets = new GameObject[2];
        grenades.ZombieGranads = new GameObject[2];
        rockets.ZombieRocket = new GameObject[2];
        for (int i = 0; i < 2; i++) {
            // Bullets are bare objects with no renderer; rockets and grenades are quads.
            bullets.ZombieBullets[i] = Obj("ZombieBullet", shots, 0, 0);
            Add<ZombieBullet>(bullets.ZombieBullets[i]).PC = pc;
            rockets.ZombieRocket[i] = Quad("ZombieRocket", shots, 0, 0);
            Add<ZombieRocket>(rockets.ZombieRocket[i]).PC = pc;
            grenades.ZombieGranads[i] = Quad("ZombieGrenade", shots, 0, 0);
            GrenadeDistanceFromPlayer gdp = Add<GrenadeDistanceFromPlayer>(grenades.ZombieGranads[i]);
            gdp.GrenadeCurve = Curve();
            gdp.PS = Particles(grenades.ZombieGranads[i]);
            gdp.MainPlayerToGetDistance = playerGo;
            gdp.PC = pc;
            gdp.SM = sm;
            // All six pool objects start inactive.
            foreach (GameObject g in new GameObject[] { bullets.ZombieBullets[i], rockets.ZombieRocket[i], grenades.ZombieGranads[i] }) {
                g.SetActive(false);
            }
        }
        lm.AllTypesZombie = new GameObject[zombieTypes.Length];
        List<GameObject> spawns = new List<GameObject>();
        for (int t = 0; t < zombieTypes.Length; t++) {
            // Five type parents tagged ZombyTypes, kept in the level manager's array in
            // zombieTypes order.
            GameObject type = Obj(zombieTypes[t], zombies, 0, 0);
            type.tag = "ZombyTypes";
            lm.AllTypesZombie[t] = type;
            for (int i = 0; i < 2; i++) {
                // Types 3 and 4 get a name suffix: the second grenade zombie is Zombie2_Grenade.
                string suffix = t == 3 ? "_Grenade" : t == 4 ? "_Rocket" : "";
                // Built at y 20, the height where ZombieController parks a zombie, so each one
                // starts parked.
                GameObject zombie = Obj("Zombie" + (i + 1) + suffix, type, 0, 20);
                zombie.tag = "Zombies";
                // The collider is centred at y 0.8, the height of the body quad.
                zombie.AddComponent<BoxCollider>().center = new Vector3(0, 0.8f, 0);
                ZombieController zc = Add<ZombieController>(zombie);
                zc.ZHM = Add<ZombieHealthManager>(zombie);
                zc.ZHM.ZC = zc;
                zc.PC = pc;
                zc.LM = lm;
                zc.SM = sm;
                zc.KWM = kwm;
                zc.MainZombie = Quad("Body", zombie, 0, 0.8f);
                // Running zombies, type 1, move at 2, the rest at 1.
                zc.Speed = t == 1 ? 2 : 1;
                // Each zombie has its own spawn point, the first at x -7 and the second at 7, ten
                // in all; the zombie and type parents sit at 0, so the point's local x matches the
                // zombie's.
                zc.SpawnPoint = Obj("SpawnPoint", ground, i == 0 ? -7 : 7, 20);
                spawns.Add(zc.SpawnPoint);
                // The spot sits under the effects root at the ground's own offset, so it lies on
                // the ground; ZombieController moves only its x.
                GameObject spot = Quad("BloodSpot", effects, 0, -2.5f, 5);
                spot.GetComponent<Renderer>().enabled = false;
                BloodSpotFade blood = Add<BloodSpotFade>(spot);
                blood.FadingSpeed = 2;
                blood.UpCurve = Curve();
                // Both text fields point at one +1 text that rises from y 1 to 2.5.
                blood.PointTextMesh = blood.AlphaText = Text("PointText", spot, 0, 1, "+1");
                blood.PointText = blood.PointTextMesh.gameObject;
                blood.PointText.SetActive(false);
                blood.PointTextI = Obj("PointTextInitial", spot, 0, 1);
                blood.PointTextT = Obj("PointTextTarget", spot, 0, 2.5f);
                zc.BloodSpot = blood;
                // Types 2 to 4 also shoot, all sharing the same three pools.
                if (t >= 2) {
                    ShooterZombieController szc = Add<ShooterZombieController>(zombie);
                    szc.ZC = zc;
                    szc.PC = pc;
                    szc.SZBPM = bullets;
                    szc.SZGPM = grenades;
                    szc.SZRPM = rockets;
                    szc.SM = sm;
                }
            }
        }

        // The powers drop on their timers from above their targets; the dollar powers after a level.
        PowerAISystem pais = Add<PowerAISystem>(Obj("PowerAISystem", area, 0, 0));
        // The shuffler picks from 12 positions, 0 to 5 at -3.5 to -7.5 and 6 to 11 at 3.5 to 7.5
        // in 0.8 steps; i 8 gives 3.5 + 1.6 = 5.1.
        SpawnShuffler ssf = Add<SpawnShuffler>(Obj("SpawnShuffler", area, 0, 0));
        ssf.min = 0;
        ssf.max = 12;
        ssf.PossiblePosition = new float[12];
        for (int i = 0; i < 12; i++) {
            ssf.PossiblePosition[i] = (i < 6 ? -1 : 1) * (3.5f + 0.8f * (i % 6));
        }
        // It gets all ten zombie spawn points.
        ssf.SpawnPoints = spawns.ToArray();
        PowerParticleManager ppm = Add<PowerParticleManager>(Obj("PowerParticles", ground, 0, 0));
        ppm.PowerParticleArray = new GameObject[3];
        for (int i = 0; i < 3; i++) {
            GameObject p = Quad("PowerParticle", ppm.gameObject, 0, 0);
            Add<PowerPickupParticles>(p).PS = Particles(p);
            p.SetActive(false);
            ppm.PowerParticleArray[i] = p;
        }
        CoinParticleManager cpm = Add<CoinParticleManager>(Obj("CoinParticles", ground, 0, 0));
        // One coin burst for each dollar power a finished level drops.
        cpm.CoinParticles = new GameObject[3];
        for (int i = 0; i < 3; i++) {
            GameObject burst = Obj("CoinBurst", cpm.gameObject, 0, 0);
            CoinParticlesAnimation cpa = Add<CoinParticlesAnimation>(burst);
            cpa.ExplosionCurve = Curve();
            cpa.CoinInitialPosition = Obj("CoinInitial", burst, 0, 0);
            cpa.Coins = new GameObject[3];
            cpa.TargetCoins = new GameObject[3];
            for (int c = 0; c < 3; c++) {
                cpa.Coins[c] = Text("Coin", burst, 0, 0, "$").gameObject;
                Coin coin = Add<Coin>(cpa.Coins[c]);
                coin.Player = playerGo.transform;
                coin.CM = cm;
                coin.SM = sm;
                // Each burst holds three coins worth 10, aimed at targets x -1, 0 and 1.
                coin.CoinValue = 10;
                cpa.TargetCoins[c] = Obj("CoinTarget", burst, c - 1, 0);
            }
            burst.SetActive(false);
            cpm.CoinParticles[i] = burst;
        }
        GameObject powerUp = Text("PowerUpLabel", ground, 0, 0, "HEALTH UP").gameObject;
        // The power-up label starts with its renderer off; both of its markers sit at the ground
        // origin.
        powerUp.GetComponent<Renderer>().enabled = false;
        PowerUpAnimator pua = Add<PowerUpAnimator>(powerUp);
        pua.PowerUP_I = Obj("PowerUpInitial", ground, 0, 0);
        pua.PowerUP_T = Obj("PowerUpTarget", ground, 0, 0);
        pua.UPCurve = Curve();

        GameObject missiles = Obj("MissileLauncher", ground, 0, 0);
        MissileLauncher ml = Add<MissileLauncher>(missiles);
        ml.DownCurve = Curve();
        ml.PlayerReferece = playerGo.transform;
        ml.Delays = new float[] { 0, 0.2f, 0.4f };
        ml.Missiles = new GameObject[3];
        ml.MissilesTarget = new GameObject[3];
        ml.MissilesInitials = new GameObject[3];
        ml.MPs = new MissileParticles[3];
        for (int i = 0; i < 3; i++) {
            // Missiles at x -2, 0 and 2 start at y 12, above the view, and drop to y 0, with
            // delays 0, 0.2 and 0.4.
            ml.Missiles[i] = Quad("Missile", missiles, 2 * i - 2, 12);
            ml.Missiles[i].GetComponent<Renderer>().enabled = false;
            ml.MissilesTarget[i] = Obj("MissileTarget", missiles, 2 * i - 2, 0);
            ml.MissilesInitials[i] = Obj("MissileInitial", missiles, 2 * i - 2, 12);
            ml.MPs[i] = Add<MissileParticles>(ml.Missiles[i]);
            ml.MPs[i].PS = Particles(ml.Missiles[i]);
            ml.MPs[i].SM = sm;
        }
        MissileDamageArea mda = Add<MissileDamageArea>(missiles);
        // The line runs at body height 0.8 from x -8; its end starts on the source and its target
        // marker lies at 8, covering the player's whole range.
        mda.MissileSource = Obj("MissileSource", missiles, -8, 0.8f);
        mda.MissileTarget = Obj("MissileLineEnd", missiles, -8, 0.8f);
        mda.MissileTargetInitial = Obj("MissileLineInitial", missiles, -8, 0.8f);
        mda.MissileTargetTarget = Obj("MissileLineTarget", missiles, 8, 0.8f);
        mda.LineCastCurve = Curve();
        ml.MDA = mda;

        GameObject cluster = Obj("GrenadeCluster", ground, 0, 0);
        GrenadeExposion ge = Add<GrenadeExposion>(cluster);
        GrenadeDistanceManager clusterDamage = Add<GrenadeDistanceManager>(cluster);
        clusterDamage.ZombieRoot = zombies.transform;
        // The three cluster grenades share one distance manager of minimum distance 2 and aim at x
        // -2, 0 and 2 at height 1.4.
        clusterDamage.MinimumDistance = 2;
        ge.ExplosionCurve = Curve();
        ge.Grenades = new GameObject[3];
        ge.GrenadesTarget = new GameObject[3];
        for (int i = 0; i < 3; i++) {
            ge.Grenades[i] = Quad("ClusterGrenade", cluster, 0, 0);
            GrenadeSingleExplosion gse = Add<GrenadeSingleExplosion>(ge.Grenades[i]);
            gse.PS = Particles(ge.Grenades[i]);
            gse.GDM = clusterDamage;
            gse.SM = sm;
            ge.Grenades[i].SetActive(false);
            ge.GrenadesTarget[i] = Obj("ClusterTarget", cluster, 2 * i - 2, 1.4f);
        }

        PowerController[] all = new PowerController[powerNames.Length];
        ssf.PowerTargets = new GameObject[powerNames.Length];
        ssf.PowersOriginal = new GameObject[powerNames.Length];
        for (int i = 0; i < powerNames.Length; i++) {
            // Powers spread evenly from x -6 to 6; with ten of them the step is 12/9, so power 1
            // sits near -4.67.
            float x = -6 + 12f * i / (powerNames.Length - 1);
            // The label drops the leading digit and the word Power and upper-cases the rest:
            // 2FreezePower shows FREEZE, 1DollerPower(2) shows DOLLER(2).
            TextMesh label = Text(powerNames[i], powers, x, 20, powerNames[i].Substring(1).Replace("Power", "").ToUpperInvariant());
            PowerController p = Add<PowerController>(label.gameObject);
            // Each power spawns at y 20 above its x and lands at y 0.
            p.PowerSpawnPosition = Obj("PowerSpawn", powers, x, 20);
            p.InitialTargetPosition = Obj("PowerTarget", powers, x, 0);
            p.KWM = kwm;
            p.PC = pc;
            p.RNC = rnc;
            p.CM = cm;
            p.PPM = ppm;
            p.CPM = cpm;
            p.PowerUpObject = powerUp;
            p.ZombieSetRoot = zombies;
            p.PlayerPowerPick = pick;
            p.ML = ml;
            p.GE = ge;
            p.SSF = ssf;
            p.PAIS = pais;
            p.SM = sm;
            p.PowerDownCurve = Curve();
            p.LM = lm;
            p.MainPlayer = playerGo.transform;
            all[i] = p;
            ssf.PowerTargets[i] = p.InitialTargetPosition;
            ssf.PowersOriginal[i] = label.gameObject;
        }
        // The AI system and the pickup manager share one array of all ten powers.
        pais.Powers = pick.Powers = all;
        pick.PC = pc;
        pick.Shield = shield;

        // Read from the project's data folder under Root when the scene builds; if the file is not
        // found, File.ReadAllText throws and the build stops there.
        lm.LevelData = new TextAsset(File.ReadAllText(Path.Combine(Root, "002_PRIDALIN", "Data", "LevelData.txt")));
        lm.LevelDataArray = new string[0];
        lm.KillLimitText = killsLeft;
        lm.AllPowerArray = new GameObject[7];
        lm.CoinPowerArray = new GameObject[3];
        // Powers 0 to 6 are the regular ones and 7 to 9 the three dollar powers, in powerNames
        // order.
        for (int i = 0; i < 10; i++) {
            if (i < 7) {
                lm.AllPowerArray[i] = all[i].gameObject;
            } else {
                lm.CoinPowerArray[i - 7] = all[i].gameObject;
            }
        }
        lm.LevelNoPlayArea = cm.LevelNoPlayArea;
        lm.PowerPerent = powers;
        lm.PauseButton = pause;
        lm.CM = cm;
        lm.GC = gc;
        lm.GameCompletedScreen = completed;
        // The completion screen starts at y 12; its markers at 12 and 0 bring it down, and its
        // backdrop starts inactive.
        lm.GameCompletedScreenInitial = Obj("GameCompletedInitial", controls, 0, 12);
        lm.GameCompletedScreenTarget = Obj("GameCompletedTarget", controls, 0, 0);
        lm.GameCompletedScreenBG = completedBG;
        lm.GameCompletedCurve = Curve();
        lm.CJS = joy;
        uic.LM = lm;

        // A back key root for this scene, wired to the upgrade system, UI controller and pause
        // menu instead of a splash manager.
        AndroidHardwareBackManager back = Add<AndroidHardwareBackManager>(Top("BackKey"));
        back.WUS = wus;
        back.UIC = uic;
        back.PTG = ptg;
        // Switches on every root of this scene; the play area, made without Top, stays off.
        Done();
    }
}
