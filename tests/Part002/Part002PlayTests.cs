/*
 * Drives the real game scene through EngineHost, one scene load per test: each test calls LoadGame
 * (which also runs Join) and, where play is needed, StartPlay, then clicks, touches, keys or
 * component calls, and asserts on the fields GameScene looked up. The base constructor resets the
 * static game state first, so flags from one test do not carry into the next. HoldZombies zeroes
 * walking speed so that Place and timed runs see zombies stay where they were put. PlayerPrefs
 * values set before LoadGame become the save the scene reads.
 */
using System.Linq;
using PRIDALIN;
using UnityEngine;
using Xunit;

/// <summary>The game played in the game scene: levels, coins, upgrades, shooting, pause, powers, zombies, sound,
/// joystick and effects.</summary>
public class Part002PlayTests : GameScene {

    [Fact]
    public void LevelIsLoadedPlayedToItsKillLimitAndCompleted() {
        LoadGame();
        StartPlay();
        // The level string is level number, kill limit and zombie type joined by '@'; level 1
        // gives a limit of 5 and one zombie type.
        Assert.Equal("1@5@WalkingZombies", LM.CurrentLevelFullString);
        Assert.Equal("5", KillText.text);
        Assert.Equal(new[] { "WalkingZombies" }, ZombieRoot.transform.Cast<Transform>().Select(t => t.name).ToArray());
        for (int i = 0; i < 5; i++) {
            // Each explosion counts as a kill, so five of them reach the limit of 5 and the
            // counter shows 0.
            NextZombie().SendMessage("ShowZombieExplosion");
        }
        Assert.True(LevelManager.IsLevelCompleted);
        Assert.Equal("0", KillText.text);
        Assert.All(LM.CoinPowerArray, d => Assert.True(d.activeSelf));
        // The level end disables the pause button's collider and lifts every power to y 20.
        Assert.False(PauseButton.GetComponent<Collider>().enabled);
        Assert.All(LM.AllPowerArray, p => Assert.Equal(20, p.transform.localPosition.y));
        // Zombies still on the field are killed without counting, so the later check that none is
        // on the field tests the level's own cleanup.
        foreach (ZombieController z in Zombies()) {
            z.KillZombie(false);
        }
        // Each bonus dollar bursts into coins; the coins left at the level's end are cleared.
        foreach (GameObject dollar in LM.CoinPowerArray) {
            dollar.GetComponent<PowerController>().ActivateSpecificPower();
        }
        // One coin burst becomes active for each dollar.
        Assert.Equal(LM.CoinPowerArray.Length, CPM.CoinParticles.Count(burst => burst.activeSelf));

        // After 8.1 s the level end has saved level 2, shown it on both level texts, lowered the
        // dollars to y 1 or below and turned every burst off.
        EngineHost.RunSeconds(8.1f);
        Assert.Equal("2", PlayerPrefs.GetString("CompletedLevels"));
        Assert.Equal("2", UpgradeLevelText.text);
        Assert.Equal("2", LevelText.text);
        Assert.DoesNotContain(Zombies(), z => z.IsOnField);
        Assert.All(LM.CoinPowerArray, d => Assert.True(d.transform.localPosition.y <= 1));
        Assert.All(CPM.CoinParticles, burst => Assert.False(burst.activeSelf));
    }

    [Fact]
    public void CoinsAndPointsAreLoadedShownIncreasedAndSaved() {
        // 50 saved coins and 7 saved points are what both screens must show on load.
        PlayerPrefsX.SetInt("CollectedCoins", 50);
        PlayerPrefsX.SetInt("TotalEarnedPoints", 7);
        LoadGame();
        Assert.Equal("50", UpgradeCoinText.text);
        Assert.Equal("7", PointsText.text);
        // The main screen points text is created only after the load, and within 0.2 s it takes
        // the saved 7 and is the object the finder returns.
        TextMesh mainScreenPoints = new GameObject("PointTextAtMainScreen").AddComponent<TextMesh>();
        ObjectFinder finder = new GameObject("Finder").AddComponent<ObjectFinder>();
        EngineHost.RunSeconds(0.2f);
        Assert.Equal("7", mainScreenPoints.text);
        Assert.Same(mainScreenPoints, finder.EarnedCoinAtSplashScreen);

        StartPlay();
        HoldZombies();
        // One coin burst at the player's own position is collected within 0.3 s: 50 + 30 = 80
        // coins and 7 + 30 = 37 points.
        CPM.ActivateCoinParticleFromPool(Player.transform.localPosition);
        EngineHost.RunSeconds(0.3f);
        Assert.Equal("80", CoinText.text);
        Assert.Equal("37", PointsText.text);
        Assert.Equal("CoinCollectedSound", LastSound());
        // The collected coins stay unsaved while the player plays: the save still holds 50.
        Assert.Equal("50", PlayerPrefs.GetString("CollectedCoins"));

        // With health at 1, ChangeToWhite writes coins (80) and points (37) to PlayerPrefs.
        PC.Health = 1;
        PC.ChangeToWhite();
        Assert.Equal("80", PlayerPrefs.GetString("CollectedCoins"));
        Assert.Equal("37", PlayerPrefs.GetString("TotalEarnedPoints"));
    }

    [Fact]
    public void UpgradeIsBoughtSavedAndLoadedBack() {
        PlayerPrefsX.SetInt("CollectedCoins", 500);
        LoadGame();
        // GPP[0] is the health upgrade, first in UpgradeButtons, priced 100 at its first level.
        GameObject health = WUP.GPP[0].UpgradeButton;
        // Hovering alone shows the price and the gun part, without buying anything.
        EngineHost.SetMouse(EngineHost.ScreenPointOf(health));
        EngineHost.Step();
        Assert.Equal("100", PriceText.text);
        Assert.True(WUP.GPP[0].GunPart.activeSelf);

        // The click spends 100 of 500 coins, and the remaining 400 is saved at once, unlike coins
        // collected in play.
        EngineHost.Click(health);
        Assert.Equal(400, CM.CurrentCoins);
        Assert.Equal("400", UpgradeCoinText.text);
        Assert.Equal("400", PlayerPrefs.GetString("CollectedCoins"));
        Assert.Equal(1, WeaponUpgradeProperty.HealthUpgrade);
        EngineHost.RunSeconds(1.2f);
        // After 1.2 s the bar for health level 1 has grown to an x scale of 2.
        Assert.Equal(2, WUP.GPP[0].BarScaler.transform.localScale.x, 3);

        // Reloading the scene alone (no Join of the main screen) reads the saved gun data back:
        // level 1, the same bar, the same 400 coins.
        Application.LoadLevel(3);
        EngineHost.RunSeconds(1.1f);
        Join();
        Assert.Equal(1, WUP.gunProp.Upgrade_Prop[0].CurrentUpgradNo);
        Assert.Equal(2, WUP.GPP[0].BarScaler.transform.localScale.x, 3);
        Assert.Equal("400", UpgradeCoinText.text);
        // A clone's upgrade levels are its own.
        WUP.gunProp.Clone().Upgrade_Prop[0].CurrentUpgradNo = 3;
        Assert.Equal(1, WUP.gunProp.Upgrade_Prop[0].CurrentUpgradNo);
    }

    [Fact]
    public void SavedUpgradesAreAppliedInPlay() {
        // The twelve levels follow UpgradeButtons order: health 2, damage 1, accuracy 3, fire rate
        // 4, pellets 2, ammo 3, reload 4, bayonet 1, grenade 1, rocket 2, incendiary 1, ice 1;
        // poison and healing get 0.
        SaveUpgrades(2, 1, 3, 4, 2, 3, 4, 1, 1, 2, 1, 1);
        LoadGame();
        StartPlay();
        HoldZombies();
        Assert.Equal(0.6f, PC.DamageFactor);
        Assert.Equal(1.5f, ZombieHealthManager.DamageUpgrade);
        Assert.Equal(3, WC.AccuracyLevel);
        Assert.Equal(0.3f, UIPA.BCV.Dealy, 4);
        Assert.Equal(2, WC.No_Of_Pellets);
        // Two pellets show the first two of the four pellet objects.
        Assert.Equal(new[] { true, true, false, false }, UIPA.NoOfPalletsArray.Select(x => x.activeSelf).ToArray());
        Assert.Equal(10, UIC.BulletCounter);
        Assert.Equal("10", AmmoText.text);
        Assert.Equal(1f, UIC.ReloadTimeUpgrade);
        Assert.Equal(1f, WC.AnimationLenghtUpgrade);
        Assert.Equal(1, WC.BayonetUpgrade);
        Assert.Equal(new[] { 1, 2 }, Launchers.Select(l => l.UpgradeLevel).ToArray());
        // Only incendiary and ice were bought, so the last two pellet slots have no power name and
        // a repeat interval of 0.
        Assert.Equal(new[] { "Incendiary", "Ice", null, null }, Pellets.PowerName);
        Assert.Equal(new[] { 20, 20, 0, 0 }, Pellets.RepeatInterval);
        // The main weapon is moved under the play area's parent.
        Assert.Same(UIPA.PlayAreaParent.transform, UIPA.MainWeapon.transform.parent);

        // Level 2 rockets come every 4th shot.
        for (int i = 0; i < 4; i++) {
            // Clicks are 0.3 s apart, at least the fire delay of 0.3 s set by fire rate 4, so each
            // click fires: 10 rounds become 6.
            EngineHost.Click(FireButton);
            EngineHost.RunSeconds(0.3f);
        }
        Assert.Equal(6, UIC.BulletCounter);
        Assert.True(WC.RLPM.RocketArray[0].activeSelf);
        // With grenades at level 1 no grenade has been thrown in these four shots.
        Assert.False(WC.GLPM.GrenedArray[0].activeSelf);
        // Grenades raised to level 3 (every 3rd shot) after 4 shots counted: the next shot throws one.
        Launchers[0].UpgradeLevel = 3;
        EngineHost.Click(FireButton);
        Assert.True(WC.GLPM.GrenedArray[0].activeSelf);
    }

    [Fact]
    public void FiringSpendsAmmoHitsKillsAndReloads() {
        LoadGame();
        StartPlay();
        HoldZombies();
        // With the default save the magazine holds 4 rounds.
        ZombieController z = Place(3);
        EngineHost.Click(FireButton);
        Assert.Equal("3", AmmoText.text);
        // One shot takes the zombie at x 3 down to health 2.
        Assert.Equal(2, z.ZHM.Health);
        Assert.Equal("PlayerShootingSound", LastSound());
        // A second click at once falls inside the fire delay, so no round is spent.
        EngineHost.Click(FireButton);
        Assert.Equal("3", AmmoText.text);
        EngineHost.RunSeconds(0.5f);
        // A touch that begins on the fire button fires the same as a click.
        EngineHost.SetTouches(TouchAt(EngineHost.ScreenPointOf(FireButton), TouchPhase.Began));
        EngineHost.Step();
        EngineHost.SetTouches();
        Assert.Equal("2", AmmoText.text);
        EngineHost.RunSeconds(0.5f);
        EngineHost.Click(FireButton);
        // The third shot that lands kills the zombie: it leaves the field, the kill counter is 1
        // and one round is left.
        Assert.False(z.IsOnField);
        Assert.Equal(1, LM.KilledCounter);
        Assert.Equal("1", AmmoText.text);

        EngineHost.RunSeconds(0.5f);
        // The click made with one round left leaves the gun reloading with the reload object shown
        // and its sound played.
        EngineHost.Click(FireButton);
        Assert.True(UIC.IsReloading);
        Assert.True(Reloading.activeSelf);
        Assert.Equal("ReloadingSound", LastSound());
        // The reload ends within 3 s and refills the magazine to 4.
        EngineHost.RunSeconds(3f);
        Assert.Equal("4", AmmoText.text);
        Assert.False(Reloading.activeSelf);

        // The second zombie of the level is put at x 1, within melee reach, and one melee hit
        // takes it down to health 2.
        ZombieController near = Place(1, 1);
        EngineHost.Click(MeleeButton);
        Assert.Equal(2, near.ZHM.Health);
        Assert.Equal("MileeAttackSound", LastSound());
        EngineHost.Click(JumpButton);
        // One frame after the jump click the player is airborne; within 1 s it has landed back at
        // y 0.
        EngineHost.Step();
        Assert.True(PC.isJump);
        Assert.True(Player.transform.localPosition.y > 0);
        EngineHost.RunSeconds(1f);
        Assert.False(PC.isJump);
        Assert.Equal(0, Player.transform.localPosition.y);
        // The wait lets the jump end, so W starts a new jump; Q pauses the game.
        EngineHost.RunSeconds(0.5f);
        EngineHost.PressKey(KeyCode.W);
        Assert.True(PC.isJump);
        EngineHost.PressKey(KeyCode.Q);
        Assert.True(UIController.IsGamePaused);
    }

    [Fact]
    public void PauseResumeAndExitToTheMenu() {
        LoadGame();
        StartPlay();
        // Zombies are not held here, so this one walks and its x shows whether time runs.
        ZombieController z = Place(5);
        EngineHost.Click(PauseButton);
        Assert.True(UIController.IsGamePaused);
        Assert.False(Joy.enabled);
        // While paused the zombie's x stays the same for a full second, and the resume button has
        // reached y 1.5.
        float x = z.transform.localPosition.x;
        EngineHost.RunSeconds(1f);
        Assert.Equal(1.5f, ResumeButton.transform.position.y, 3);
        Assert.Equal(x, z.transform.localPosition.x);

        EngineHost.Click(ResumeButton);
        // After resume the joystick and input come back and the zombie walks again toward the
        // player, so its x falls.
        EngineHost.RunSeconds(1.2f);
        Assert.False(UIController.IsGamePaused);
        Assert.True(Joy.enabled && InputX.enabled);
        Assert.True(z.transform.localPosition.x < x);
        // Showing the bug reporter pauses the game as well.
        PRIDALINBugReporter.Instance.ShowBugReporer();
        Assert.True(UIController.IsGamePaused);
        PRIDALINBugReporter.Instance.CloseBugReporter();

        EngineHost.Click(PauseButton);
        EngineHost.RunSeconds(0.6f);
        // Menu opens the exit window at full scale and sets the input command and back key status;
        // No shrinks it to zero and hides the black cover.
        EngineHost.Click(MenuButton);
        EngineHost.RunSeconds(0.6f);
        Assert.Equal("Menu", UIController.InputCommand);
        Assert.Equal("HomeOrLevel", AndroidHardwareBackManager.PlayAreaStatus);
        Assert.Equal(Vector3.one, PTG.ExitWindowTR.localScale);
        EngineHost.Click(NoButton);
        EngineHost.RunSeconds(0.7f);
        Assert.Equal(Vector3.zero, PTG.ExitWindowTR.localScale);
        Assert.False(PTG.BlackGO.activeSelf);

        EngineHost.Click(MenuButton);
        EngineHost.RunSeconds(0.6f);
        // Yes loads scene 2 within 90 frames with 3 as LoadingManager.SceneIndex, and the pause
        // flag is cleared.
        EngineHost.Click(YesButton);
        Assert.Equal(2, LoadedAfterFrames());
        Assert.Equal(3, LoadingManager.SceneIndex);
        Assert.False(UIController.IsGamePaused);
    }

    [Fact]
    public void APowerDropsOnItsTimerAndIsPickedUp() {
        LoadGame();
        RandomNumberController rnc = Powers["6SheildPower"].RNC;
        // The power timers are drawn between 1 and 10; the list then holds 8 distinct values.
        rnc.min = 1;
        rnc.max = 10;
        StartPlay();
        HoldZombies();
        Assert.Equal(8, rnc.UniqueRandomList.Distinct().Count());
        // Every spawn point stands at one of the shuffler's possible x values.
        Assert.All(Shuffler.SpawnPoints, s => Assert.Contains(s.transform.localPosition.x, Shuffler.PossiblePosition));
        PowerController shield = Powers["6SheildPower"], wheel = Powers["8WheelPower"];
        // The shield's target is moved to x 0, where the player stands, so it lands on the player
        // and is picked up.
        shield.InitialTargetPosition.transform.localPosition = Vector3.zero;

        float start = Time.time;
        // The run stops half a second before the sixth value in the list (the shield is still not
        // picked), then goes one second past it.
        EngineHost.RunSeconds(rnc.UniqueRandomList[5] - 0.5f);
        Assert.False(PlayerPowerPickUpManager.IsShielded);
        EngineHost.RunSeconds(1.5f);
        Assert.True(PlayerPowerPickUpManager.IsShielded);
        Assert.True(Shield.activeSelf);
        // A picked power is taken away to y 20 and may drop again.
        Assert.Equal(20, shield.transform.localPosition.y);
        Assert.True(shield.CanPowerDown);

        // Every other power has landed away from the player by 9.6 s; unpicked, they are taken back.
        EngineHost.RunSeconds(start + 9.6f - Time.time);
        Assert.Equal(0, wheel.transform.localPosition.y);
        // A power left on the ground for 6.1 s more goes back to y 20, and the wheel was never
        // released.
        EngineHost.RunSeconds(6.1f);
        Assert.Equal(20, wheel.transform.localPosition.y);
        Assert.False(Wheel.isRealesed);
    }

    [Fact]
    public void ZombiesWalkAttackShootAndKillThePlayer() {
        // Saving 22 completed levels makes level 22 load, the level the death restart must come
        // back to.
        PlayerPrefsX.SetInt("CompletedLevels", 22);
        LoadGame();
        StartPlay();
        HoldZombies();
        ZombieController walker = Place(4);
        // At speed 1 the walker from x 4 is near x 3 after 1 s, with its x scale negative while it
        // walks toward the player.
        walker.Speed = 1;
        EngineHost.RunSeconds(1f);
        Assert.InRange(walker.transform.localPosition.x, 2.9f, 3.1f);
        Assert.True(walker.transform.localScale.x < 0);
        // 2.1 s later it stops at x 1, within reach, and its attack has taken the player's health
        // to 9 and played the hurt sound.
        EngineHost.RunSeconds(2.1f);
        Assert.Equal(1, walker.transform.localPosition.x, 3);
        Assert.Equal(9, PC.Health);
        Assert.Equal(walker.Attack2Scale, walker.MainZombie.transform.localScale);
        Assert.False(SM.CanZombieAttackSound);
        Assert.Equal("PlayerHurtSound", LastSound());
        walker.Speed = 0;
        walker.KillZombie(false);

        // Indices 4, 6 and 8 of the level 22 zombies are shooters; each is put at x 5 with its
        // timed calls cancelled so only the direct ShootThePlayer call shoots.
        foreach (int shooter in new[] { 4, 6, 8 }) {
            ShooterZombieController s = Place(5, shooter).GetComponent<ShooterZombieController>();
            s.CancelInvoke();
            s.ZC.Speed = 0.01f;
            EngineHost.Step();
            float health = PC.Health;
            s.ShootThePlayer();
            // Shooting stops the shooter, and 2.5 s later it has its speed of 0.01 back and has
            // cost the player at least 1 health.
            Assert.Equal(0, s.ZC.Speed);
            EngineHost.RunSeconds(2.5f);
            Assert.Equal(0.01f, s.ZC.Speed);
            Assert.True(PC.Health <= health - 1);
            s.ZC.KillZombie(true);
        }
        // Killing the shooters leaves no bullet or rocket of theirs active.
        Assert.DoesNotContain(BulletPool.ZombieBullets.Concat(RocketPool.ZombieRocket), b => b.activeSelf);

        PC.Health = 1;
        // With 1 health left, a zombie at x 1 kills the player within 0.1 s.
        Place(1);
        EngineHost.RunSeconds(0.1f);
        Assert.False(PC.IsPlayerAlive);
        Assert.Equal("PlayerDeathSound", LastSound());
        EngineHost.RunSeconds(4f);
        Assert.True(PlayerController.IsAutoRedirect);
        // Auto redirect is on 4 s after death; 7 s later the scene has been loaded again, so Join
        // is needed before checking the player is alive on level 22.
        EngineHost.RunSeconds(7f);
        Join();
        Assert.True(PC.IsPlayerAlive);
        Assert.False(PlayerController.IsAutoRedirect);
        Assert.Equal(22, LM.CurrentLevelNo);
    }

    [Fact]
    public void SoundsTheirThrottlesAndTheSoundButton() {
        LoadGame();
        VocalPlayer vocal = new GameObject("Title").AddComponent<VocalPlayer>();
        vocal.gameObject.AddComponent<BoxCollider>();
        // The title object stands at y 3, and within 1.1 s it has played its title sound.
        vocal.transform.position = new Vector3(0, 3, 0);
        vocal.SM = SM;
        EngineHost.RunSeconds(1.1f);
        Assert.Equal("TitleSound", LastSound());
        int played = Audio.playCount;
        // A click right after the title sound plays nothing; 2 s later a click plays once more.
        EngineHost.Click(vocal.gameObject);
        Assert.Equal(played, Audio.playCount);
        EngineHost.RunSeconds(2f);
        EngineHost.Click(vocal.gameObject);
        Assert.Equal(played + 1, Audio.playCount);

        StartPlay();
        Assert.Equal("SoundOn", SoundButton.GetComponent<Renderer>().material.mainTexture.name);
        played = Audio.playCount;
        SM.PlayZombieDownSound();
        // Two zombie down sounds in the same frame play only once; after 1.1 s a third one plays.
        SM.PlayZombieDownSound();
        Assert.Equal(played + 1, Audio.playCount);
        EngineHost.RunSeconds(1.1f);
        SM.PlayZombieDownSound();
        Assert.Equal(played + 2, Audio.playCount);

        EngineHost.Click(PauseButton);
        EngineHost.RunSeconds(0.6f);
        // The sound button, reached through the pause menu, sets the listener volume to 0 and
        // shows the off texture; a click 0.4 s later turns sound back on.
        EngineHost.Click(SoundButton);
        Assert.False(SoundManager.IsSoundOn);
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal("SoundOff", SoundButton.GetComponent<Renderer>().material.mainTexture.name);
        EngineHost.RunSeconds(0.4f);
        EngineHost.Click(SoundButton);
        Assert.True(SoundManager.IsSoundOn);
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void JoystickMovesAndTurnsThePlayer() {
        LoadGame();
        StartPlay();
        HoldZombies();
        // SimpleMobileControls and DemoJoyStick are added and given the game's joystick, so both
        // are checked against its position.
        SimpleMobileControls controls = new GameObject("Controls").AddComponent<SimpleMobileControls>();
        controls.moveTouchPad = Joy;
        DemoJoyStick demo = new GameObject("Demo").AddComponent<DemoJoyStick>();
        demo.joystick1 = Joy;
        // A touch beginning at x 300 of the 1280 x 720 screen shows the joystick background.
        EngineHost.SetTouches(TouchAt(new Vector3(300, 360, 0), TouchPhase.Began));
        EngineHost.Step();
        Assert.True(Joy.movementbg.GetComponent<Renderer>().enabled);
        // Moving the touch 50 px right holds the stick past 0.3 for 1 s: the player walks past x 1
        // with its x scale negative, and the demo object also passes x 1.
        EngineHost.SetTouches(TouchAt(new Vector3(350, 360, 0), TouchPhase.Moved));
        EngineHost.RunSeconds(1f);
        Assert.True(Joy.position.x > 0.3f);
        Assert.Equal(Joy.position, controls.JoyStickPosition);
        Assert.True(Player.transform.localPosition.x > 1f);
        Assert.True(Player.transform.localScale.x < 0);
        Assert.True(demo.transform.position.x > 1f);

        float x = Player.transform.localPosition.x;
        // Moving the touch to x 200, left of where it began, walks the player back and turns its x
        // scale positive.
        EngineHost.SetTouches(TouchAt(new Vector3(200, 360, 0), TouchPhase.Moved));
        EngineHost.RunSeconds(0.5f);
        Assert.True(Player.transform.localPosition.x < x);
        Assert.True(Player.transform.localScale.x > 0);

        // An ended touch followed by none at all puts the stick back to zero and hides its
        // background.
        EngineHost.SetTouches(TouchAt(new Vector3(200, 360, 0), TouchPhase.Ended));
        EngineHost.Step();
        EngineHost.SetTouches();
        EngineHost.RunSeconds(0.2f);
        Assert.Equal(Vector2.zero, Joy.position);
        Assert.False(Joy.movementbg.GetComponent<Renderer>().enabled);
    }

    [Fact]
    public void EffectsOfShotsKillsAndPowers() {
        LoadGame();
        StartPlay();
        HoldZombies();
        ZombieController z = Place(3);
        // Firing directly, without the button, starts the muzzle flash and the first shell; both
        // are off after 0.6 s.
        PC.Firing();
        Assert.True(Muzzle.PS.isPlaying);
        Assert.True(Shells.ParticleArray[0].activeSelf);
        EngineHost.RunSeconds(0.6f);
        Assert.False(Muzzle.PS.isPlaying);
        Assert.False(Shells.ParticleArray[0].activeSelf);

        // The blood spot appears at the zombie's x 3 with its point text, and both are hidden
        // after 1.2 s.
        z.KillZombie(false);
        Assert.Equal(3, z.BloodSpot.transform.position.x);
        Assert.True(z.BloodSpot.GetComponent<Renderer>().enabled);
        Assert.True(z.BloodSpot.PointText.activeSelf);
        EngineHost.RunSeconds(1.2f);
        Assert.False(z.BloodSpot.GetComponent<Renderer>().enabled);
        Assert.False(z.BloodSpot.PointText.activeSelf);

        PowerController heal = Powers["4HealPower"];
        // The heal power is put at x 4 and used directly: the power-up sprite shows and rises past
        // y 0.5, its particle is off after 0.6 s and the sprite is hidden after 1.2 s.
        heal.transform.localPosition = new Vector3(4, 0, 0);
        heal.ActivateSpecificPower();
        Assert.True(PowerUp.GetComponent<Renderer>().enabled);
        Assert.True(PPM.PowerParticleArray[0].activeSelf);
        EngineHost.RunSeconds(0.6f);
        Assert.True(PowerUp.transform.localPosition.y > 0.5f);
        Assert.False(PPM.PowerParticleArray[0].activeSelf);
        EngineHost.RunSeconds(0.6f);
        Assert.False(PowerUp.GetComponent<Renderer>().enabled);

        CPM.ActivateCoinParticleFromPool(new Vector3(6, 0, 0));
        EngineHost.RunSeconds(0.8f);
        // A coin burst at x 6 spreads its coins to x 5, 6 and 7 within 0.8 s.
        Assert.Equal(new[] { 5f, 6f, 7f }, CPM.CoinParticles[0].GetComponent<CoinParticlesAnimation>().Coins.Select(c => c.transform.position.x).ToArray());

        GameObject burst = new GameObject("Burst");
        // The burst lasts 0.2 s and does not loop, so after 0.6 s it has destroyed itself; the
        // holder with no children destroys itself too.
        burst.AddComponent<ParticleSystem>().loop = false;
        burst.GetComponent<ParticleSystem>().duration = 0.2f;
        burst.GetComponent<ParticleSystem>().startLifetime = 0.2f;
        burst.AddComponent<CFX_AutoDestructShuriken>();
        GameObject holder = new GameObject("Holder");
        holder.AddComponent<CFX_AutodestructWhenNoChildren>();
        GameObject frames = new GameObject("ShopCoin");
        FramesAnimation coinFrames = frames.AddComponent<FramesAnimation>();
        frames.AddComponent<MeshRenderer>();
        // At 2 frames a second, 0.6 s lies in the second frame, so the coin shows Coin2.
        coinFrames.FramesPerSecond = 2;
        coinFrames.Frames = new Texture[] { Resources.Load<Texture2D>("Coin1"), Resources.Load<Texture2D>("Coin2") };
        frames.AddComponent<ShopScreenCoinAnimation>().CoinFrames = coinFrames;
        EngineHost.RunSeconds(0.6f);
        // A destroyed Unity object compares as false, which is how these two checks see the
        // destruction.
        Assert.False(burst);
        Assert.False(holder);
        Assert.Equal("Coin2", frames.GetComponent<Renderer>().material.mainTexture.name);
    }
}
