/*
 * Drives the game scene set up by the GameScene base through its main rules. Each test seeds saved
 * progress with PlayerPrefs or PlayerPrefsX, then calls LoadGame and usually StartPlay. It acts on
 * the managers the base exposes and advances time only through EngineHost, so every timed effect
 * is checked at a known moment. Most tests call HoldZombies and then set zombie positions with
 * Place before acting, so hits and kills depend only on those positions. The assertions read both
 * manager state and the on-screen TextMesh values, so a change in either the rule or its display
 * fails the test.
 */
using System.Linq;
using PRIDALIN;
using UnityEngine;
using Xunit;

/// <summary>The rules the game rests on, and their error paths.</summary>
public class Part002RuleTests : GameScene {

    [Fact]
    public void LevelLineIsParsedAndKillsStopCountingAtItsLimit() {
        // With 3 completed levels, the level read at start must give a kill limit of 10 and
        // exactly two zombie types. The zombie root must hold one child per type, in the same
        // order as CurrentLevelZombieArray.
        PlayerPrefsX.SetInt("CompletedLevels", 3);
        LoadGame();
        StartPlay();
        Assert.Equal(10, LM.KillLimit);
        Assert.Equal(new[] { "WalkingZombies", "RunningZombies" }, LM.CurrentLevelZombieArray);
        Assert.Equal(new[] { "WalkingZombies", "RunningZombies" }, ZombieRoot.transform.Cast<Transform>().Select(t => t.name).ToArray());
        // Starting from 9 means a single kill reaches the limit of 10 and completes the level. The
        // second kill checks that the counter stays at 10 instead of moving to 11, and that the
        // kill text then reads "0".
        LM.KilledCounter = 9;
        Place(3).KillZombie(false);
        Assert.True(LevelManager.IsLevelCompleted);
        Place(4, 1).KillZombie(false);
        Assert.Equal(10, LM.KilledCounter);
        Assert.Equal("0", KillText.text);
    }

    [Fact]
    public void FinishingLevel25ShowsTheCompletionScreen() {
        // With 25 levels completed the kill limit is 60, so one radiation kill from 59 finishes
        // this level. The saved count becomes "26" while both level texts still show 25.
        PlayerPrefsX.SetInt("CompletedLevels", 25);
        LoadGame();
        StartPlay();
        HoldZombies();
        Assert.Equal(60, LM.KillLimit);
        LM.KilledCounter = 59;
        NextZombie().SendMessage("ZombyKilledByRadiationPower");
        // The completion screen is checked only after 8.1 s, so everything asserted next must be
        // in place by then: the joystick is off, the status is "GameCompleted" and the Play button
        // is hidden.
        EngineHost.RunSeconds(8.1f);
        Assert.Equal("26", PlayerPrefs.GetString("CompletedLevels"));
        Assert.True(CompletedBG.activeSelf);
        Assert.False(Joy.enabled);
        Assert.Equal("GameCompleted", AndroidHardwareBackManager.PlayAreaStatus);
        Assert.Equal("25", UpgradeLevelText.text);
        Assert.Equal("25", LevelText.text);
        Assert.False(PlayButton.activeSelf);
        Assert.False(InputX.enabled);
        // Input stays off for a further 0.7 s. By then the completion screen has reached its local
        // origin.
        EngineHost.RunSeconds(0.7f);
        Assert.True(InputX.enabled);
        Assert.Equal(Vector3.zero, LM.GameCompletedScreen.transform.localPosition);
        // HOME goes through the loading scene to the main screen.
        EngineHost.Click(LM.GameCompletedScreen.transform.Find("HomeButtonOnGC").gameObject);
        // The first scene loaded after HOME must be index 2 and the next one index 0.
        Assert.Equal(2, LoadedAfterFrames());
        Assert.Equal(0, LoadedAfterFrames());
    }

    [Fact]
    public void UnreadableSavedValuesFallBackToTheDefaults() {
        // Each saved value is unreadable: two are non-numeric and one is empty. The game must fall
        // back to level 1 and 500 coins and write both back as the strings "1" and "500".
        PlayerPrefs.SetString("CompletedLevels", "x");
        PlayerPrefs.SetString("CollectedCoins", "many");
        PlayerPrefs.SetString("TotalEarnedPoints", "");
        LoadGame();
        StartPlay();
        Assert.Equal(1, LM.CurrentLevelNo);
        Assert.Equal("1", PlayerPrefs.GetString("CompletedLevels"));
        Assert.Equal(500, CM.CurrentCoins);
        Assert.Equal("500", PlayerPrefs.GetString("CollectedCoins"));
        Assert.Equal("500", PointsText.text);
    }

    [Fact]
    public void UpgradeCostsItsLevelsPriceAndStopsAtLevel4() {
        // The first gun part is saved at level 4 and the second at level 3. With 350 coins only
        // the third part's button is enabled: the first is at the cap and the second cannot yet be
        // bought.
        SaveUpgrades(4, 3);
        PlayerPrefsX.SetInt("CollectedCoins", 350);
        LoadGame();
        Assert.False(WUP.GPP[0].UpgradeButton.GetComponent<Collider>().enabled);
        Assert.False(WUP.GPP[1].UpgradeButton.GetComponent<Collider>().enabled);
        Assert.True(WUP.GPP[2].UpgradeButton.GetComponent<Collider>().enabled);
        // Calling the upgrade directly skips the disabled button, yet the part stays at level 4
        // and no coins are spent. The cap is therefore enforced inside UpgradeSpecificPartOfGun
        // itself.
        WUP.UpgradeSpecificPartOfGun(0);
        Assert.Equal(4, WUP.gunProp.Upgrade_Prop[0].CurrentUpgradNo);
        Assert.Equal(350, CM.CurrentCoins);

        // After SaveCoinsAfterPurchase(50) and a fresh CheckUpgradeAwailibity, the second part
        // becomes affordable. Pressing it leaves exactly 0 coins and sets the damage upgrade to 4.
        CM.SaveCoinsAfterPurchase(50);
        WUP.CheckUpgradeAwailibity();
        EngineHost.Click(WUP.GPP[1].UpgradeButton);
        Assert.Equal(0, CM.CurrentCoins);
        Assert.Equal(4, WeaponUpgradeProperty.DamageUpgrade);
        // After the 1.2 s bar animation, the now-maxed part's button is off again and its bar
        // scale x has grown to 5.
        EngineHost.RunSeconds(1.2f);
        Assert.False(WUP.GPP[1].UpgradeButton.GetComponent<Collider>().enabled);
        Assert.Equal(5, WUP.GPP[1].BarScaler.transform.localScale.x, 3);
    }

    [Fact]
    public void ReloadRefillsTheUpgradedMagazineAfterTheUpgradedTime() {
        // These ten saved levels give a magazine of 6 rounds, as the ammo text shows after the
        // reload.
        SaveUpgrades(0, 0, 0, 4, 0, 1, 2, 0, 0, 1);
        LoadGame();
        StartPlay();
        HoldZombies();
        // Six shots are fired 0.3 s apart. Before each click the test expects rocket 0 to be
        // active only ahead of the sixth shot.
        for (int i = 0; i < 6; i++) {
            Assert.Equal(i == 5, WC.RLPM.RocketArray[0].activeSelf);
            EngineHost.Click(FireButton);
            EngineHost.RunSeconds(0.3f);
        }
        Assert.Equal("0", AmmoText.text);
        Assert.False(WC.RLPM.RocketArray[0].activeSelf);
        // Firing with an empty magazine must not take the bullet counter below 0.
        EngineHost.Click(FireButton);
        Assert.Equal(0, UIC.BulletCounter);
        // Within 1.7 s the reload completes: the ammo text shows 6 again and IsReloading is
        // cleared.
        EngineHost.RunSeconds(1.7f);
        Assert.Equal("6", AmmoText.text);
        Assert.False(UIC.IsReloading);
    }

    [Fact]
    public void EachRocketAndGrenadeIsEndedByItsOwnTimer_JumpLaunchesAimAsFarAsOnTheGround() {
        LoadGame();
        StartPlay();
        HoldZombies();
        // Moving every zombie to x 100 keeps them out of reach, so each rocket can only end
        // through its own timer.
        for (int i = 0; i < Zombies().Length; i++) Place(100, i); // out of reach: no hit ends a rocket
        // The second rocket and grenade are launched 0.5 s after the first, while the W key's jump
        // is active. Their targets must still be 15 units from the rocket spawn and 8 units from
        // the player along x.
        EngineHost.PressKey(KeyCode.W);
        WC.RLPM.LaunchTheRocket();
        WC.GLPM.LaunchTheGrenade();
        EngineHost.RunSeconds(0.5f);
        WC.RLPM.LaunchTheRocket();
        WC.GLPM.LaunchTheGrenade();
        Assert.True(PC.isJump);
        Assert.Equal(15, Mathf.Abs(WC.RLPM.RocketTargetPosition.x - WC.RLPM.RocketSpawnPosition.x), 3);
        Assert.Equal(8, Mathf.Abs(WC.GLPM.GrenadeTargetPosition.x - Player.transform.position.x), 3);
        // Timeline: launches happen at 0 s and 0.5 s. By 1.6 s every grenade's renderer is off,
        // and by 2.1 s every rocket object is inactive.
        EngineHost.RunSeconds(1.1f);
        Assert.All(WC.GLPM.GrenedArray, g => Assert.False(g.GetComponent<Renderer>().enabled)); // exploded
        EngineHost.RunSeconds(0.5f);
        Assert.All(WC.RLPM.RocketArray, r => Assert.False(r.activeSelf));
    }

    [Fact]
    public void ShotHitsTheNearestZombieInFrontAndUsesUpAPellet() {
        PlayerPrefsX.SetInt("CompletedLevels", 3);
        LoadGame();
        StartPlay();
        HoldZombies();
        // Zombies are placed at x -2, 3, 5 and 7.5. The first shot lowers only the nearest zombie
        // in front, at x 3, from 3 health to 2. The zombie behind and the two farther ones stay at
        // 3.
        ZombieController behind = Place(-2), near = Place(3, 1), far = Place(5, 2), farther = Place(7.5f, 3);
        PC.Firing();
        Assert.Equal(new float[] { 3, 2, 3, 3 }, new[] { behind, near, far, farther }.Select(z => z.ZHM.Health).ToArray());
        // With pellets 1 and 3 set, the next shot freezes the near zombie and clears pellet 1, and
        // player health stays at 5. The shot after that raises health from 5 to 8 and removes the
        // near zombie.
        Pellets.CurrentActivePellets[1] = Pellets.CurrentActivePellets[3] = true;
        PC.Health = 5;
        PC.Firing();
        Assert.True(near.IsFreezed);
        Assert.False(Pellets.CurrentActivePellets[1]);
        Assert.Equal(5, PC.Health);
        PC.Firing();
        Assert.Equal(8, PC.Health);
        Assert.False(near.IsOnField);
        // Pellet 0 makes the next shot remove the zombie at x 5, and the last sound played must be
        // the explosion.
        Pellets.CurrentActivePellets[0] = true;
        PC.Firing();
        Assert.False(far.IsOnField);
        Assert.Equal("ZombieExplositionSound", LastSound());
        // At the starting accuracy the zombie at x 7.5 is out of range, so its health stays at 3.
        // Raising AccuracyLevel to 1 lets the next shot lower it to 2.
        PC.Firing();
        Assert.Equal(3, farther.ZHM.Health);
        WC.AccuracyLevel = 1;
        PC.Firing();
        Assert.Equal(2, farther.ZHM.Health);
    }

    [Fact]
    public void EachPowerHasTheEffectOfItsName() {
        PlayerPrefsX.SetInt("CompletedLevels", 3);
        LoadGame();
        StartPlay();
        HoldZombies();
        int coins = CM.CurrentCoins;
        // The coin power is moved to the local origin before activation, and 0.5 s later the
        // balance has risen by exactly 30.
        Powers["1DollerPower(2)"].transform.localPosition = Vector3.zero;
        Powers["1DollerPower(2)"].ActivateSpecificPower();
        EngineHost.RunSeconds(0.5f);
        Assert.Equal(coins + 30, CM.CurrentCoins);

        // Zombie b is raised to y 2, while a stays at y 0. Freeze and radiation both affect a
        // only, and each plays its own sound.
        ZombieController a = Place(3), b = Place(5, 1);
        b.transform.localPosition = new Vector3(5, 2, 0);
        Powers["2FreezePower"].ActivateSpecificPower();
        Assert.True(a.IsFreezed);
        Assert.False(b.IsFreezed);
        Assert.Equal("FreezeSound", LastSound());
        Powers["7RadiationPower"].ActivateSpecificPower();
        Assert.False(a.IsOnField);
        Assert.True(b.IsOnField);
        Assert.Equal("RadiationSound", LastSound());

        // Health 5 plus the heal power gives 8, the same rise as the heal pellet in the shooting
        // test.
        PC.Health = 5;
        Powers["4HealPower"].ActivateSpecificPower();
        Assert.Equal(8, PC.Health);
        Powers["6SheildPower"].ActivateSpecificPower();
        Assert.True(PlayerPowerPickUpManager.IsShielded);

        // Each attack power is moved to x 2 near a zombie placed at x 3. Activation must send it
        // to y 20, and within 4 s the kill counter must rise. The power's name is the assertion
        // message, so a failure shows which power did not kill.
        foreach (string power in new[] { "3GrenadePower", "5MissilePower", "8WheelPower" }) {
            int killed = LM.KilledCounter;
            Place(3, 2);
            Powers[power].transform.localPosition = new Vector3(2, 0, 0);
            Powers[power].ActivateSpecificPower();
            Assert.Equal(20, Powers[power].transform.localPosition.y);
            EngineHost.RunSeconds(4f);
            Assert.True(LM.KilledCounter > killed, power);
        }
        // 0.2 s after the last power, the wheel must sit at local x -12.
        EngineHost.RunSeconds(0.2f);
        Assert.Equal(-12, Wheel.transform.localPosition.x);
    }

    [Fact]
    public void ShieldStopsEveryDamageUntilItEnds() {
        // Level 22 is used with the shield switched on directly. A zombie at x 1 and a bullet, a
        // rocket and a grenade fired at the player must together leave health at 10 for 3 s.
        PlayerPrefsX.SetInt("CompletedLevels", 22);
        LoadGame();
        StartPlay();
        HoldZombies();
        Pick.ConvertToShield();
        Place(1);
        BulletPool.FireBulletFromPool(4, -1);
        RocketPool.FireRocketFromPool(-4, 1);
        GrenadePool.FireGrenadeFromPool(3, -1);
        EngineHost.RunSeconds(3f);
        Assert.Equal(10, PC.Health);
        Assert.True(Shield.activeSelf);
        // By 11.1 s in total the shield has ended and its object is hidden. The same attacks have
        // then lowered health below 10, so the shield lasts more than 3 s but less than 11.1 s.
        EngineHost.RunSeconds(8.1f);
        Assert.False(PlayerPowerPickUpManager.IsShielded);
        Assert.False(Shield.activeSelf);
        Assert.True(PC.Health < 10);
    }

    [Fact]
    public void BackKeyInEachPlayAreaState() {
        LoadGame();
        StartPlay();
        HoldZombies();
        // The first Escape pauses the game. After the second, the game is still paused 1.2 s
        // later. Only the third Escape, after another 1.2 s, unpauses it.
        EngineHost.PressKey(KeyCode.Escape);
        Assert.True(UIController.IsGamePaused);
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.RunSeconds(1.2f);
        Assert.True(UIController.IsGamePaused);
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.RunSeconds(1.2f);
        Assert.False(UIController.IsGamePaused);

        // In the "HomeOrLevel" state, Escape must shrink the exit window to zero scale within 0.7
        // s and clear the status to the empty string.
        PTG.ExitConfirmDownAnimation();
        AndroidHardwareBackManager.PlayAreaStatus = "HomeOrLevel";
        EngineHost.RunSeconds(0.5f);
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.RunSeconds(0.7f);
        Assert.Equal(Vector3.zero, PTG.ExitWindowTR.localScale);
        Assert.Equal("", AndroidHardwareBackManager.PlayAreaStatus);

        // In the "GameCompleted" state, Escape disables input at once. Within 0.5 s it sets the
        // loading target from 3 to scene 0.
        AndroidHardwareBackManager.PlayAreaStatus = "GameCompleted";
        LoadingManager.SceneIndex = 3;
        EngineHost.PressKey(KeyCode.Escape);
        Assert.False(InputX.enabled);
        EngineHost.RunSeconds(0.5f);
        Assert.Equal(0, LoadingManager.SceneIndex);
    }
}
