using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using PRIDALIN;
using UnityEngine;

/// <summary>
/// The game scene (build index 3: the upgrade screen and, inactive under it, the play area) as the
/// start builds it (host/Scenes.cs), its objects looked up for the tests, and the game's static
/// state set back. Camera: orthographic, size 5 (1280x720: 72 px a unit). The player stands on the
/// ground at x 0 facing right; zombies and powers drop on both sides, 3.5 to 7.5 away (SpawnShuffler).
/// </summary>
public abstract class GameScene : EngineTest {

    public static readonly string[] UpgradeButtons = { "1Button_Add_Health", "2Button_Add_Damage", "3Button_Add_Accuracy", "4Button_Add_FireRate", "5Button_Add_No_Of_Pellets", "6Button_Add_AmmoCapacity", "7Button_Add_Reload_Speed", "8Button_Add_Bayonet", "9Button_Add_Grenade_Launcher", "10Button_Add_RocketLauncher", "11Button_Incendiary_Upgrade", "12Button_Add_Ice_Pellets", "13Button_Add_Poison_Pellets", "14Button_Add_Healing_Pellets" };

    protected GameObject ZombieRoot, Player, PlayButton, FireButton, JumpButton, MeleeButton, PauseButton, ResumeButton, MenuButton, SoundButton, NoButton, YesButton, Shield, Reloading, CompletedBG;
    protected TextMesh AmmoText, KillText, CoinText, UpgradeCoinText, PointsText, LevelText, UpgradeLevelText, PriceText;
    protected SoundManager SM;
    protected AudioSource Audio;
    protected CoinManager CM;
    protected WeaponUpgradeProperty WUP;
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
    protected Dictionary<string, PowerController> Powers;

    protected GameScene() {
        foreach (FieldInfo f in typeof(WeaponUpgradeProperty).GetFields(BindingFlags.Public | BindingFlags.Static)) {
            f.SetValue(null, 0);
        }
        LevelManager.IsLevelCompleted = UIController.IsGamePaused = PlayerController.IsAutoRedirect = false;
        PlayerPowerPickUpManager.IsShielded = ShopingCenter.IsFullVersion = ShooterZombieController.CanRestartShooting = false;
        SoundManager.IsSoundOn = true;
        ZombieHealthManager.DamageUpgrade = 1f;
        UIController.InputCommand = AndroidHardwareBackManager.PlayAreaStatus = null;
        Scenes.Root = Root;
        Scenes.Register();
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

    /// <summary>Opens the main screen as the start does, then after its first second (LevelManager sends
    /// a game scene opened sooner to the main screen) the game scene.</summary>
    protected void LoadGame() {
        Application.LoadLevel(0);
        EngineHost.RunSeconds(1f);
        Application.LoadLevel(3);
        EngineHost.RunSeconds(1.1f);
        Join();
    }

    /// <summary>The scene loaded next, within 90 frames.</summary>
    protected static int LoadedAfterFrames() {
        int level = Application.loadedLevel;
        for (int i = 0; i < 90 && Application.loadedLevel == level; i++) {
            EngineHost.Step();
        }
        return Application.loadedLevel;
    }

    /// <summary>Looks up the game scene's objects, through the fields that join them.</summary>
    protected void Join() {
        GameControllerX gc = (GameControllerX)UnityEngine.Object.FindObjectOfType(typeof(GameControllerX));
        UIPA = gc.PlayArea.GetComponent<UpgradeInPlayArea>();
        UIC = UIPA.UIC; PC = UIPA.PC; WC = UIPA.WC; Joy = UIPA.CJS; Launchers = UIPA.Launcher; Pellets = UIPA.PelControlll;
        Player = PC.gameObject; ZombieRoot = PC.ZombieParent; Shells = PC.BSPM; SM = PC.SM; CM = PC.CM;
        Muzzle = PC.MuzzleFlash.GetComponent<MuzzleFlashParticle>();
        Audio = SM.GetComponent<AudioSource>();
        PTG = UIC.PTG; LM = UIC.LM; AmmoText = UIC.AmmoText; Reloading = WC.ReloadingObject; WUP = CM.WUP; PriceText = WUP.PriceText;
        CoinText = CM.CoinTextAtPlayAreaScreen; UpgradeCoinText = CM.CoinTextAtUpgradeScreen; PointsText = CM.EarnedPointsTextAtPlayArea;
        LevelText = CM.LevelNoPlayArea; UpgradeLevelText = CM.LevelNoUpgrade; KillText = LM.KillLimitText; CompletedBG = LM.GameCompletedScreenBG;
        PlayButton = CM.PlayButton; FireButton = UIPA.BCV.gameObject; JumpButton = UIC.Jumpbtn.gameObject; PauseButton = LM.PauseButton;
        SoundButton = SM.SoundButtonPlayArea; MeleeButton = UIC.transform.Find("MilleAttackButton").gameObject;
        ResumeButton = UIC.transform.Find("PauseMenu/ResumeButton").gameObject; MenuButton = UIC.transform.Find("PauseMenu/MenuButton").gameObject;
        NoButton = PTG.ExitWindowTR.Find("NoToExit").gameObject; YesButton = PTG.ExitWindowTR.Find("YesToExit").gameObject;
        Pick = Player.GetComponent<PlayerPowerPickUpManager>(); Shield = Pick.Shield;
        Powers = Pick.Powers.ToDictionary(p => p.name);
        PowerController power = Pick.Powers[0];
        Wheel = power.KWM; Shuffler = power.SSF; CPM = power.CPM; PPM = power.PPM; PowerUp = power.PowerUpObject.GetComponent<PowerUpAnimator>();
        ShooterZombieController shooter = LM.AllTypesZombie[2].transform.GetChild(0).GetComponent<ShooterZombieController>();
        BulletPool = shooter.SZBPM; RocketPool = shooter.SZRPM; GrenadePool = shooter.SZGPM;
    }

    /// <summary>Play on the upgrade screen, then the countdown up to the player's welcome.</summary>
    protected void StartPlay() {
        EngineHost.Click(PlayButton);
        EngineHost.RunSeconds(6.5f);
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
