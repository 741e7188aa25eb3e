using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using PRIDALIN;
using UnityEngine;

/// <summary>
/// Builds the game scene (build index 3: the upgrade screen and, inactive under it, the play area)
/// from the game's classes, their public fields joined as the scene joins them, and sets back the
/// game's static state. Camera: orthographic, size 5, at z -10 (1280x720: 72 px a unit). Ground is
/// y 0; the player stands at x 0 facing right (x scale -1); zombies drop from spawn points at
/// x 2..6.5; buttons lie at z -1. The level data is the game's file 002_PRIDALIN/Data/LevelData.txt.
/// </summary>
public abstract class GameScene : EngineTest {

    public static readonly string LevelDataFile = Path.Combine(Root, "002_PRIDALIN", "Data", "LevelData.txt");
    public static readonly string[] ZombieTypes = { "WalkingZombies", "RunningZombies", "ShooterZombies", "GrenadeZombies", "RocketZombies" };
    public static readonly string[] PowerNames = { "1DollerPower(1)", "1DollerPower(2)", "1DollerPower(3)", "2FreezePower", "3GrenadePower", "4HealPower", "5MissilePower", "6SheildPower", "7RadiationPower", "8WheelPower" };
    public static readonly string[] UpgradeButtons = { "1Button_Add_Health", "2Button_Add_Damage", "3Button_Add_Accuracy", "4Button_Add_FireRate", "5Button_Add_No_Of_Pellets", "6Button_Add_AmmoCapacity", "7Button_Add_Reload_Speed", "8Button_Add_Bayonet", "9Button_Add_Grenade_Launcher", "10Button_Add_RocketLauncher", "11Button_Incendiary_Upgrade", "12Button_Add_Ice_Pellets", "13Button_Add_Poison_Pellets", "14Button_Add_Healing_Pellets" };

    protected Camera Cam;
    protected GameObject PlayArea, ZombieRoot, Player, PlayButton, FireButton, JumpButton, MeleeButton, PauseButton, ResumeButton, MenuButton, SoundButton, NoButton, YesButton, Shield, Reloading, CompletedBG;
    protected TextMesh AmmoText, KillText, CoinText, UpgradeCoinText, PointsText, LevelText, UpgradeLevelText, PriceText;
    protected SoundManager SM;
    protected AudioSource Audio;
    protected CoinManager CM;
    protected WeaponUpgradeProperty WUP;
    protected GameControllerX GC;
    protected LevelManager LM;
    protected PlayerController PC;
    protected MobileJoystick Joy;
    protected UIController UIC;
    protected WeaponController WC;
    protected UpgradeInPlayArea UIPA;
    protected PelletsController Pellets;
    protected PauseTheGame PTG;
    protected PlayerPowerPickUpManager Pick;
    protected SpawnShuffler Shuffler;
    protected KillerWheelManager Wheel;
    protected BulletShellPoolManager Shells;
    protected MuzzleFlashParticle Muzzle;
    protected PowerUpAnimator PowerUp;
    protected CoinParticleManager CPM;
    protected PowerParticleManager PPM;
    protected LaunchersFromMainGun[] Launchers;
    protected ShooterZombieBulletPoolManager BulletPool;
    protected ShooterZombieRocketPoolManager RocketPool;
    protected ShooterZombieGrenadePoolManager GrenadePool;
    protected Dictionary<string, PowerController> Powers = new Dictionary<string, PowerController>();
    readonly List<Component> made = new List<Component>();

    protected GameScene() {
        foreach (FieldInfo f in typeof(WeaponUpgradeProperty).GetFields(BindingFlags.Public | BindingFlags.Static)) {
            f.SetValue(null, 0);
        }
        LevelManager.IsLevelCompleted = UIController.IsGamePaused = PlayerController.IsAutoRedirect = false;
        PlayerPowerPickUpManager.IsShielded = ShopingCenter.IsFullVersion = ShooterZombieController.CanRestartShooting = false;
        SoundManager.IsSoundOn = true;
        ZombieHealthManager.DamageUpgrade = 1f;
        UIController.InputCommand = AndroidHardwareBackManager.PlayAreaStatus = null;
    }

    /// <summary>Straight 0 to 1 over the tween, on every axis.</summary>
    public static PRIDALINAnimationCurve Curve() {
        Func<AnimationCurve> line = () => new AnimationCurve(new Keyframe(0, 0, 1, 1), new Keyframe(1, 1, 1, 1));
        return new PRIDALINAnimationCurve { Curve_X = line(), Curve_Y = line(), Curve_Z = line() };
    }

    /// <summary>The gun data as the shop keeps it: 14 parts priced 100/200/300/400, at these levels.</summary>
    public static GunProperty Gun(params int[] levels) {
        return new GunProperty {
            Upgrade_Prop = UpgradeButtons.Select((name, i) => new UpgradeProperty {
                Name = name, price = new[] { 100, 200, 300, 400 }, Description = new[] { "one", "two", "three", "four" },
                FunctionName = "Action_" + name, CurrentUpgradNo = i < levels.Length ? levels[i] : 0
            }).ToArray()
        };
    }

    public static void SaveUpgrades(params int[] levels) {
        PlayerPrefsX.SetString("GunUpgradeData", Convert.ToBase64String(Gun(levels).Serialized()));
    }

    /// <summary>Registers the scenes (1 main screen, 2 loading, 3 this game scene) and opens scene 3
    /// after the first second (LevelManager sends a scene opened sooner to the main screen).</summary>
    protected void LoadGame() {
        EngineHost.RunSeconds(1f);
        EngineHost.RegisterScene(1, "1MainScreenScene", null);
        EngineHost.RegisterScene(2, "LoadingScene", null);
        EngineHost.RegisterScene(3, "GameScene", BuildGame);
        Application.LoadLevel(3);
        EngineHost.RunSeconds(1.1f);
    }

    /// <summary>Play on the upgrade screen, then the countdown up to the player's welcome.</summary>
    protected void StartPlay() {
        EngineHost.Click(PlayButton);
        EngineHost.RunSeconds(6.5f);
    }

    protected GameObject Obj(string name, Transform parent, float x = 0, float y = 0, float z = 0) {
        GameObject g = new GameObject(name);
        g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    protected T On<T>(GameObject g) where T : Component {
        T c = g.GetComponent<T>() ?? g.AddComponent<T>();
        made.Add(c);
        return c;
    }

    GameObject Shown(string name, Transform parent, float x = 0, float y = 0) {
        GameObject g = Obj(name, parent, x, y);
        g.AddComponent<MeshRenderer>();
        return g;
    }

    TextMesh Text(string name, Transform parent) {
        return On<TextMesh>(Obj(name, parent));
    }

    GameObject Button(string name, Transform parent, float x, float y) {
        GameObject b = Shown(name, parent, x, y);
        b.transform.localPosition = new Vector3(x, y, -1);
        b.AddComponent<BoxCollider>();
        On<ButtonClickValidation>(b).Dealy = 0.3f;
        return b;
    }

    /// <summary>An inactive pool of n objects, each with a renderer and a particle system.</summary>
    GameObject[] Pool(string name, Transform parent, int n, Action<GameObject> make) {
        GameObject[] pool = new GameObject[n];
        for (int i = 0; i < n; i++) {
            pool[i] = Shown(name + i, parent);
            ParticleSystem ps = On<ParticleSystem>(pool[i]);
            ps.duration = ps.startLifetime = 0.5f;
            make(pool[i]);
            pool[i].SetActive(false);
        }
        return pool;
    }

    static Texture Tex(string name) { return Resources.Load<Texture2D>(name); }

    void BuildGame() {
        made.Clear();
        Powers.Clear();
        GameObject game = new GameObject("Game");
        game.SetActive(false);
        Transform g = game.transform;
        Cam = On<Camera>(Obj("Camera", g, 0, 0, -10));
        Cam.tag = "MainCamera";
        Cam.orthographic = true;
        SM = On<SoundManager>(Obj("SoundManager", g));
        Audio = On<AudioSource>(SM.gameObject);
        SM.ASArray = new[] { Resources.Load<AudioClip>("Menu"), Resources.Load<AudioClip>("Game"), Resources.Load<AudioClip>("RIP") };
        SM.SoundButtonTexture = new[] { Tex("SoundOff"), Tex("SoundOn") };
        CM = On<CoinManager>(Obj("CoinManager", g));
        GC = On<GameControllerX>(Obj("GameController", g));
        PlayArea = GC.PlayArea = Obj("PlayArea", g);
        PlayArea.SetActive(false);
        Transform p = PlayArea.transform;

        // The upgrade screen: WeaponUpgradeSystem, its animation and the 14 upgrade parts.
        GameObject up = Obj("UpgradeScreen", g);
        On<WeaponUpgradeSystem>(up);
        UpgradeScreenAnimation usa = On<UpgradeScreenAnimation>(up);
        WUP = On<WeaponUpgradeProperty>(up);
        FadeScreen fs = On<FadeScreen>(Obj("Fade", g));
        fs.Fader = Obj("Fader", fs.transform);
        fs.FaderInitial = Obj("FaderInitial", fs.transform);
        fs.FaderTarget = Obj("FaderTarget", fs.transform);
        PlayButton = Button("3Button_Play", up.transform, 6, -4);
        usa.Buttons = new[] { Obj("UpgradePanel", up.transform), PlayButton };
        usa.Delays = new[] { 0f, 0.1f };
        usa.UpgradePanelInitial = Obj("PanelInitial", up.transform, 0, 10);
        usa.UpgradePanelTarget = Obj("PanelTarget", up.transform);
        usa.LoadingScreen = Obj("LoadingScreen", up.transform);
        usa.LoadingScreen.SetActive(false);
        GameObject upgradeParent = Obj("GunOnUpgrade", up.transform);
        GameObject mainWeapon = Obj("MainGunParent", upgradeParent.transform);
        GameObject gun = Obj("Gun", mainWeapon.transform);
        WUP.gunProp = Gun();
        WUP.GPP = new GunPartProperty[14];
        for (int i = 0; i < 14; i++) {
            GameObject button = Button(UpgradeButtons[i], up.transform, -8 + (i % 7) * 2.2f, 2 - (i / 7) * 1.5f);
            On<TouchOverButton>(button).PowerIndex = i;
            WUP.GPP[i] = new GunPartProperty {
                Name = UpgradeButtons[i], GunPart = Shown("Part" + i, mainWeapon.transform), UpgradeButton = button,
                GunPartUpgradeTextureArray = Enumerable.Range(1, 4).Select(n => Tex("Part" + i + "Level" + n)).ToArray(),
                PartPositionArray = new Vector3[4], PartScaleArray = Enumerable.Repeat(Vector3.one, 4).ToArray(),
                UpgradeButtonTexture = Shown("ButtonImage" + i, button.transform), BarScaler = Obj("Bar" + i, up.transform)
            };
        }
        WUP.UpgradeButtonTextureArray = new[] { Tex("CanUpgrade"), Tex("CannotUpgrade") };
        WUP.PriceText = PriceText = Text("Price", up.transform);
        WUP.DescriptionText = Text("Description", up.transform);
        WUP.CoinText = UpgradeCoinText = Text("CoinTextUpgrade", up.transform);
        WUP.CoinTextShopScreen = Text("CoinTextShop", up.transform);

        // Coins and points.
        CM.CoinTextAtPlayAreaScreen = WUP.CoinTextPlayeArea = CoinText = Text("CoinTextPlayArea", p);
        CM.CoinTextAtUpgradeScreen = UpgradeCoinText;
        CM.EarnedPointsTextAtPlayArea = PointsText = Text("PointsText", p);
        CM.PlayButton = PlayButton;
        CM.InfiniteImageAtPlayArea = Obj("Infinite", p);
        CM.LevelNoPlayArea = LevelText = Text("LevelTextPlayArea", p);
        CM.LevelNoUpgrade = UpgradeLevelText = Text("LevelTextUpgrade", up.transform);

        // The player, the joystick and the controls.
        Player = Obj("Player", p);
        Player.transform.localScale = new Vector3(-1, 1, 1);
        PC = On<PlayerController>(Player);
        Joy = On<MobileJoystick>(Obj("Joystick", p));
        Joy.movementbg = Shown("JoystickBG", p);
        Joy.movementjoystick = Shown("JoystickKnob", p);
        GameObject controller = Obj("Controller", p);
        UIC = On<UIController>(controller);
        FireButton = Button("FireButton", controller.transform, 7, -4);
        JumpButton = Button("JumpButton", controller.transform, 5, -4);
        MeleeButton = Button("MilleAttackButton", controller.transform, 3, -4);
        PauseButton = Button("PauseButton", controller.transform, 7.5f, 4.2f);
        FireButton.GetComponent<ButtonClickValidation>().Dealy = 0.5f;
        AmmoText = Text("AmmoText", p);
        AmmoText.text = "4";
        UIC.BulletCounter = 4;
        UIC.AmmoText = AmmoText;
        UIC.Jumpbtn = JumpButton.transform;
        WC = On<WeaponController>(Obj("Weapon", p));
        WC.ReloadingObject = Reloading = Obj("Reloading", p);
        Reloading.SetActive(false);
        On<PlayerAnimationManager>(Obj("PlayerAnimation", p)).Weapon = gun.transform;

        // The pause screen: its buttons slide down from y 8; the exit window scales up from 0.
        PTG = On<PauseTheGame>(Obj("Pause", p));
        ResumeButton = Button("ResumeButton", controller.transform, 0, 8);
        MenuButton = Button("MenuButton", controller.transform, -2, 8);
        GameObject homeButton = Button("HomeButton", controller.transform, 2, 8);
        SoundButton = Button("SoundButton", controller.transform, 4, 8);
        PTG.MainButtons = new[] { ResumeButton.transform, MenuButton.transform, homeButton.transform, SoundButton.transform };
        PTG.ButtonsInitials = PTG.MainButtons.Select(b => Obj(b.name + "Initial", p, b.localPosition.x, 8, -1).transform).ToArray();
        PTG.MainButtonsTarget = PTG.MainButtons.Select(b => Obj(b.name + "Target", p, b.localPosition.x, 1, -1).transform).ToArray();
        PTG.AnimationLength = 0.5f;
        PTG.ExitWindowTR = Obj("ExitWindow", p, 0, -2, -2).transform;
        NoButton = Button("NoToExit", PTG.ExitWindowTR, -1, 0);
        YesButton = Button("YesToExit", PTG.ExitWindowTR, 1, 0);
        PTG.ExitWindowTR.localScale = Vector3.zero;
        PTG.ExitWindowInitial = Obj("ExitInitial", p).transform;
        PTG.ExitWindowInitial.localScale = Vector3.zero;
        PTG.ExitWindowTarget = Obj("ExitTarget", p).transform;
        PTG.BlackGO = Obj("Black", p);
        PTG.BlackGO.SetActive(false);
        SM.SoundButton = SM.SoundButtonPlayArea = SoundButton;
        On<AndroidHardwareBackManager>(Obj("BackKey", g));

        // The launchers on the gun: grenades every 5th/4th/3rd/2nd shot by level, rockets likewise.
        ZombieRoot = Obj("Zombies", p);
        GrenadeLauncherPoolManager glpm = On<GrenadeLauncherPoolManager>(Obj("GrenadeLauncher", p));
        glpm.GrenedArray = Pool("LauncherGrenade", p, 2, o => {
            GrenadeParticleActivator a = On<GrenadeParticleActivator>(o);
            a.PS = o.GetComponent<ParticleSystem>();
            a.GDM = GroundedZombies(o, 2);
        });
        glpm.PlayerReferencePosition = glpm.RefDirection = glpm.PlayerJumpReferencePosition = Player.transform;
        RocketLauncherPoolManager rlpm = On<RocketLauncherPoolManager>(Obj("RocketLauncher", p));
        rlpm.RocketArray = Pool("LauncherRocket", p, 2, o => {
            RocketActivator a = On<RocketActivator>(o);
            a.ZombieRoot = ZombieRoot.transform; a.MinimumDistance = 1;
        });
        rlpm.PlayerReferencePosition = rlpm.RefDirection = rlpm.PlayerJumpReferencePosition = Player.transform;
        Launchers = UIC.Launcher = new[] { On<LaunchersFromMainGun>(Obj("01GrenadeLaucher", p)), On<LaunchersFromMainGun>(Obj("02RocketLauncher", p)) };
        foreach (LaunchersFromMainGun l in Launchers) {
            l.RepeatInterval = new[] { 5, 4, 3, 2 };
        }
        Shells = On<BulletShellPoolManager>(Obj("Shells", p));
        Shells.ParticleArray = Pool("Shell", p, 2, o => On<BulletParticles>(o).PS = o.GetComponent<ParticleSystem>());
        Muzzle = On<MuzzleFlashParticle>(Obj("MuzzleFlash", p));
        Muzzle.PS = On<ParticleSystem>(Muzzle.gameObject);
        Muzzle.PS.duration = 0.1f;
        Muzzle.Player = Player;
        PC.MuzzleFlash = Muzzle.gameObject;

        // The countdown, the random drop times and the upgrades applied in play.
        CountDownTime count = On<CountDownTime>(Obj("CountDown", p));
        count.Dealys = new[] { 0f, 1f, 2f, 3f };
        count.CounterObjects = Enumerable.Range(0, 4).Select(i => Obj("Count" + i, count.transform)).ToArray();
        count.TargetScales = new[] { Obj("CountScale", p), Obj("GoScale", p) };
        count.ZombiesParent = ZombieRoot;
        count.ControllerObj = controller;
        count.MainCountDownObject = count.gameObject;
        RandomNumberController rnc = On<RandomNumberController>(Obj("RandomNumbers", p));
        rnc.min = 1; rnc.max = 10;
        UIPA = On<UpgradeInPlayArea>(Obj("PlayUpgrades", p));
        UIPA.Launcher = Launchers;
        UIPA.BCV = FireButton.GetComponent<ButtonClickValidation>();
        UIPA.PlayerDamageFactor = new[] { 0.8f, 0.6f, 0.5f, 0.4f };
        UIPA.ZombieDamageFactor = new[] { 1.5f, 2f, 2.5f, 3f };
        UIPA.NoOfPalletsArray = Enumerable.Range(0, 4).Select(i => Obj("Pellet" + i, gun.transform)).ToArray();
        foreach (GameObject pellet in UIPA.NoOfPalletsArray) pellet.SetActive(false);
        UIPA.MainWeapon = mainWeapon;
        UIPA.PlayAreaParent = Obj("GunOnPlay", Player.transform);
        UIPA.UpgradeParent = upgradeParent;
        UIPA.PlayAreaScale = UIPA.UpgradeScale = Vector3.one;
        WeaponSwitcher ws = On<WeaponSwitcher>(UIPA.gameObject);
        ws.MainWeapon = mainWeapon; ws.UpgradeParent = upgradeParent;
        Pellets = On<PelletsController>(Obj("Pellets", p));
        Pellets.PDP = new[] { "Incendiary", "Ice", "Poison", "Healing" }.Select(n => new PelletsDataProperty { Name = n, Interval = new[] { 8, 6, 4, 2 } }).ToArray();
        Pellets.PowerName = new string[4];
        Pellets.UpgradeLevel = new int[4];
        Pellets.RepeatInterval = new int[4];
        Pellets.CurrentActivePellets = new bool[4];

        // The level.
        LM = On<LevelManager>(Obj("Level", p));
        LM.LevelData = new TextAsset(File.ReadAllText(LevelDataFile));
        LM.LevelDataArray = new string[0];
        LM.KillLimitText = KillText = Text("KillLimitText", p);
        LM.LevelNoPlayArea = LevelText;
        LM.PauseButton = PauseButton;
        LM.GameCompletedScreen = Obj("GameCompleted", p, 0, 10, -3);
        Button("HomeButtonOnGC", LM.GameCompletedScreen.transform, 0, 0);
        LM.GameCompletedScreenInitial = Obj("GameCompletedInitial", p, 0, 10);
        LM.GameCompletedScreenTarget = Obj("GameCompletedTarget", p);
        LM.GameCompletedScreenBG = CompletedBG = Shown("GameCompletedBG", p);
        CompletedBG.SetActive(false);

        // The powers and what they set off.
        GameObject powerRoot = LM.PowerPerent = UIPA.PowerParent = PC.PowerParent = Obj("Powers", p);
        Pick = On<PlayerPowerPickUpManager>(Player);
        Pick.Shield = Shield = Obj("Shield", Player.transform);
        Shield.SetActive(false);
        PowerAISystem ai = On<PowerAISystem>(Obj("PowerAI", p));
        Wheel = On<KillerWheelManager>(Shown("Wheel", p, -9));
        Wheel.WheelInitialPosition = Obj("WheelInitial", p, -9);
        Wheel.WheelTargetPosition = Obj("WheelTarget", p, 9);
        Wheel.RotationSpeed = 360;
        GrenadeExposion GE = On<GrenadeExposion>(Obj("PowerGrenades", p));
        GE.Grenades = Enumerable.Range(0, 2).Select(i => {
            GameObject o = Shown("PowerGrenade" + i, GE.transform);
            GrenadeSingleExplosion e = On<GrenadeSingleExplosion>(o);
            e.PS = On<ParticleSystem>(o);
            e.GDM = GroundedZombies(o, 2);
            o.SetActive(false);
            return o;
        }).ToArray();
        GE.GrenadesTarget = new[] { Obj("GrenadeTarget0", GE.transform, -1.5f, 1.4f), Obj("GrenadeTarget1", GE.transform, 1, 1.4f) };
        MissileLauncher ml = On<MissileLauncher>(Obj("Missiles", p));
        ml.Missiles = new[] { Shown("Missile0", ml.transform, -1, 10), Shown("Missile1", ml.transform, 1, 10) };
        ml.MissilesTarget = ml.Missiles.Select(m => Obj(m.name + "Target", ml.transform, m.transform.localPosition.x)).ToArray();
        ml.MissilesInitials = ml.Missiles.Select(m => Obj(m.name + "Initial", ml.transform, m.transform.localPosition.x, 10)).ToArray();
        ml.Delays = new[] { 0f, 0.2f };
        ml.PlayerReferece = Player.transform;
        ml.MPs = ml.Missiles.Select(m => { MissileParticles mp = On<MissileParticles>(m); mp.PS = On<ParticleSystem>(m); return mp; }).ToArray();
        MissileDamageArea MDA = On<MissileDamageArea>(Obj("MissileDamage", p));
        MDA.MissileSource = Obj("MissileSource", p, -9.5f);
        MDA.MissileTarget = Obj("MissileLine", p, -9);
        MDA.MissileTargetInitial = Obj("MissileLineInitial", p, -9);
        MDA.MissileTargetTarget = Obj("MissileLineTarget", p, 9);
        PowerUp = On<PowerUpAnimator>(Shown("PowerUpLabel", p));
        PowerUp.PowerUP_T = Obj("PowerUpTarget", p);
        PowerUp.PowerUP_I = Obj("PowerUpInitial", p);
        PPM = On<PowerParticleManager>(Obj("PowerParticles", p));
        PPM.PowerParticleArray = Pool("PowerParticle", p, 2, o => On<PowerPickupParticles>(o).PS = o.GetComponent<ParticleSystem>());
        CPM = On<CoinParticleManager>(Obj("CoinParticles", p));
        CPM.CoinParticles = Pool("CoinBurst", p, 2, o => {
            CoinParticlesAnimation a = On<CoinParticlesAnimation>(o);
            a.Coins = Enumerable.Range(0, 3).Select(i => Shown("Coin" + i, o.transform)).ToArray();
            foreach (GameObject c in a.Coins) {
                Coin coin = On<Coin>(c);
                coin.Player = Player.transform;
                coin.MinimumDistance = 1.5f;
            }
            a.TargetCoins = new[] { Obj("CoinTarget0", o.transform, -0.5f), Obj("CoinTarget1", o.transform), Obj("CoinTarget2", o.transform, 0.5f) };
            a.CoinInitialPosition = Obj("CoinInitial", o.transform);
        });
        List<GameObject> targets = new List<GameObject>();
        foreach (string name in PowerNames) {
            PowerController power = On<PowerController>(Obj(name, powerRoot.transform, 0, 20));
            Powers[name] = power;
            power.PowerSpawnPosition = Obj(name + "Spawn", powerRoot.transform, 0, 20);
            power.InitialTargetPosition = Obj(name + "Target", powerRoot.transform, 2 + targets.Count * 0.5f);
            targets.Add(power.InitialTargetPosition);
            power.PowerUpObject = PowerUp.gameObject; power.ZombieSetRoot = ZombieRoot; power.MainPlayer = Player.transform;
        }
        Pick.Powers = ai.Powers = Powers.Values.ToArray();
        LM.AllPowerArray = Powers.Values.Select(x => x.gameObject).ToArray();
        LM.CoinPowerArray = LM.AllPowerArray.Take(3).ToArray();

        // The zombies: five types of two, shooters named by what they fire; spawn points at x 2..6.5.
        Shuffler = On<SpawnShuffler>(Obj("Shuffler", p));
        Shuffler.PossiblePosition = Enumerable.Range(0, 10).Select(i => 2 + i * 0.5f).ToArray();
        Shuffler.min = 0; Shuffler.max = 10;
        Shuffler.SpawnPoints = Enumerable.Range(0, 4).Select(i => Obj("Spawn" + i, p, 3 + i)).ToArray();
        Shuffler.PowerTargets = targets.Skip(3).Take(4).ToArray();
        Shuffler.PowersOriginal = LM.AllPowerArray.Skip(3).ToArray();
        BulletPool = On<ShooterZombieBulletPoolManager>(Obj("ZombieBullets", p));
        BulletPool.ZombieBullets = Pool("ZombieBullet", p, 2, o => On<ZombieBullet>(o));
        BulletPool.TargetXPoint = 12;
        RocketPool = On<ShooterZombieRocketPoolManager>(Obj("ZombieRockets", p));
        RocketPool.ZombieRocket = Pool("ZombieRocket", p, 2, o => On<ZombieRocket>(o));
        RocketPool.TargetXPoint = 12;
        GrenadePool = On<ShooterZombieGrenadePoolManager>(Obj("ZombieGrenades", p));
        GrenadePool.ZombieGranads = Pool("ZombieGrenade", p, 2, o => {
            GrenadeDistanceFromPlayer d = On<GrenadeDistanceFromPlayer>(o);
            d.PS = o.GetComponent<ParticleSystem>();
            d.MainPlayerToGetDistance = Player;
        });
        GrenadePool.TargetXPoint = 3;
        LM.AllTypesZombie = new GameObject[5];
        for (int t = 0; t < 5; t++) {
            GameObject type = LM.AllTypesZombie[t] = Obj(ZombieTypes[t], ZombieRoot.transform);
            type.tag = "ZombyTypes";
            for (int i = 0; i < 2; i++) {
                GameObject zo = Obj(t < 2 ? "Zombie" : "Zombie_" + new[] { "Bullet", "Grenade", "Rocket" }[t - 2], type.transform, 0, 20);
                zo.tag = "Zombies";
                zo.AddComponent<BoxCollider>();
                ZombieController z = On<ZombieController>(zo);
                z.ZHM = On<ZombieHealthManager>(zo);
                z.ZHM.ZC = z;
                z.MainZombie = Obj("Body", zo.transform);
                z.SpawnPoint = Shuffler.SpawnPoints[(t * 2 + i) % 4];
                z.MinDropDelay = 1; z.MaxDropDelay = 3;
                z.Attack2Scale = new Vector3(1.2f, 0.9f, 1);
                z.BloodSpot = On<BloodSpotFade>(Shown("BloodSpot" + t + i, p));
                z.BloodSpot.PointText = Obj("Point", z.BloodSpot.transform);
                z.BloodSpot.AlphaText = z.BloodSpot.PointTextMesh = On<TextMesh>(z.BloodSpot.PointText);
                z.BloodSpot.PointText.SetActive(false);
                z.BloodSpot.PointTextT = Obj("PointTarget", z.BloodSpot.transform, 0, 1);
                z.BloodSpot.PointTextI = Obj("PointInitial", z.BloodSpot.transform);
                z.BloodSpot.FadingSpeed = 2;
                z.BloodSpot.GetComponent<Renderer>().enabled = false;
                if (t >= 2) {
                    On<ShooterZombieController>(zo).ZC = z;
                }
            }
        }
        PC.ZombieParent = UIC.ZombieParent = ZombieRoot;

        // A field left unset takes the scene's one component of its type; a curve is a straight
        // line; a sound is a clip named as its field.
        foreach (Component c in made) {
            foreach (FieldInfo f in c.GetType().GetFields().Where(f => f.GetValue(c) == null)) {
                Component[] only = made.Where(f.FieldType.IsInstanceOfType).Distinct().ToArray();
                if (f.FieldType == typeof(PRIDALINAnimationCurve)) f.SetValue(c, Curve());
                else if (f.FieldType == typeof(AudioClip)) f.SetValue(c, Resources.Load<AudioClip>(f.Name));
                else if (typeof(Component).IsAssignableFrom(f.FieldType) && f.FieldType != typeof(Transform) && only.Length == 1) f.SetValue(c, only[0]);
            }
        }
        game.SetActive(true);
    }

    /// <summary>A GrenadeDistanceManager on an explosive: the grounded zombies within reach of it.</summary>
    GrenadeDistanceManager GroundedZombies(GameObject o, float reach) {
        GrenadeDistanceManager gdm = On<GrenadeDistanceManager>(o);
        gdm.ZombieRoot = ZombieRoot.transform;
        gdm.MinimumDistance = reach;
        return gdm;
    }

    /// <summary>The zombies of the level's types (the others are gone).</summary>
    protected ZombieController[] Zombies() {
        return ZombieRoot.GetComponentsInChildren<ZombieController>();
    }

    /// <summary>Puts a zombie of the level on the ground at x, in place of its drop.</summary>
    protected ZombieController Place(float x, int index = 0) {
        ZombieController z = Zombies()[index];
        z.CancelInvoke();
        z.IsOnField = true;
        z.transform.localPosition = new Vector3(x, 0, 0);
        z.ZHM.ResetHealth();
        return z;
    }

    /// <summary>Runs frames until a zombie of the level stands on the ground (at most 10 s).</summary>
    protected ZombieController NextZombie() {
        for (int i = 0; i < 300; i++) {
            ZombieController z = Zombies().FirstOrDefault(x => x.IsOnGround());
            if (z != null) return z;
            EngineHost.Step();
        }
        throw new InvalidOperationException("no zombie came");
    }

    /// <summary>The zombies stop walking (they still drop, attack in reach and die).</summary>
    protected void HoldZombies() {
        foreach (ZombieController z in Zombies()) z.Speed = 0;
    }

    /// <summary>The last sound played: the SoundManager field name of its clip.</summary>
    protected string LastSound() {
        return Audio.lastPlayed != null ? Audio.lastPlayed.name : null;
    }

    protected static Touch TouchAt(Vector3 screen, TouchPhase phase, int finger = 0) {
        return new Touch { fingerId = finger, position = screen, phase = phase };
    }
}
