/*
 * Runs the game's own scenes by index through Application.LoadLevel and uses them as a player
 * would. It presses objects found by name and advances time with EngineHost. One test walks the
 * main screen's panels, the upgrade screen, the countdown into play and both exits through the
 * loading scene. The others check a refused shop purchase, the promotion alert, and a full
 * scripted session run through Host against a temporary prefs folder. Scene changes are checked by
 * comparing LoadedAfterFrames with the expected scene indices, in order.
 */
using System;
using System.IO;
using PRIDALIN;
using PRIDALIN.Promotion;
using UnityEngine;
using Xunit;

/// <summary>
/// The screens and the scene flow, on the scenes the start builds (host/Scenes.cs): 1 main screen,
/// 2 loading, 3 game scene, registered by GameScene.
/// </summary>
public class ScreensTests : GameScene {

    /// <summary>
    /// GameObject.Find only returns active objects, so a button that is inactive or misnamed
    /// reaches Click as null.
    /// </summary>
    static void Press(string name) {
        EngineHost.Click(GameObject.Find(name));
    }

    [Fact]
    public void PanelsCloseUpgradeScreenPlaysCountdownAndLoadingLeads() {
        Application.LoadLevel(1);
        EngineHost.Step();
        SplashScreenManager ssm = SplashScreenManager.Instance;
        // Each panel, opened as its opener would (none is written), closes on the back key...
        foreach ((string status, Transform panel) in new[] { ("HelpScreen", ssm.HelpScreen), ("BugReportScreen", ssm.BRScreen), ("ShareScreen", ssm.ShareScreen), ("ResetScreen", ssm.ResetScreen) }) {
            // Setting z to -0.5 brings the panel into view. Back must slide it to y 12 within 1 s
            // and clear SplashStatus to the empty string.
            panel.localPosition = new Vector3(0, 0, -0.5f);
            AndroidHardwareBackManager.SplashStatus = status;
            EngineHost.PressKey(KeyCode.Escape);
            EngineHost.RunSeconds(1f);
            Assert.Equal(12f, panel.localPosition.y, 2);
            Assert.Equal("", AndroidHardwareBackManager.SplashStatus);
        }
        // ...and on its own button, input held off while it slides away.
        foreach ((Transform panel, string button) in new[] { (ssm.ShareScreen, "BackFromShare"), (ssm.ResetScreen, "8ResetNo"), (ssm.HelpScreen, "TapToContinue") }) {
            // Each panel's own button must disable input at once and enable it again once the
            // panel reaches y 12.
            panel.localPosition = new Vector3(0, 0, -0.5f);
            Press(button);
            Assert.False(InputX.enabled);
            EngineHost.RunSeconds(1f);
            Assert.Equal(12f, panel.localPosition.y, 2);
            Assert.True(InputX.enabled);
        }

        // The upgrade screen comes in; Play takes it out and the play area counts down into play.
        Application.LoadLevel(3);
        // 1.5 s lets the upgrade panel reach y 0 and the Play button reach full scale before it is
        // pressed.
        EngineHost.RunSeconds(1.5f);
        GameObject upgrade = GameObject.Find("UpgradeScreen"), panelIn = GameObject.Find("UpgradePanel");
        Assert.Equal(0f, panelIn.transform.localPosition.y, 2);
        Assert.Equal(Vector3.one, GameObject.Find("3Button_Play").transform.localScale);
        Press("3Button_Play");
        // One second after Play, the upgrade screen is hidden, its panel is below y -11 and the
        // main weapon has moved under GunHolderPlayArea. Input stays off during the countdown.
        EngineHost.RunSeconds(1f);
        Assert.False(upgrade.activeSelf);
        Assert.True(panelIn.transform.localPosition.y < -11f);
        Assert.Equal("GunHolderPlayArea", GameObject.Find("MainWeapon").transform.parent.name);
        Assert.False(InputX.enabled);
        // Count3 is growing 0.5 s later. After another 5 s the CountDown object is gone and input
        // is back, so the countdown ends before 6.5 s.
        EngineHost.RunSeconds(0.5f);
        Assert.True(GameObject.Find("Count3").transform.localScale.x > 0);
        EngineHost.RunSeconds(5f);
        Assert.Null(GameObject.Find("CountDown"));
        Assert.True(InputX.enabled);
        Assert.True(GameObject.Find("Player").GetComponent<PlayerController>().IsPlayerAlive);

        // Exit to the menu from the pause screen: the loading scene, then a fresh upgrade screen.
        EngineHost.PressKey(KeyCode.Q);
        EngineHost.RunSeconds(1f);
        Press("MenuButton");
        EngineHost.RunSeconds(0.6f);
        Press("YesToExit");
        // The loading scene, 2, comes first and holds SceneIndex 3 as its target. Scene 3 then
        // loads with the pause flag cleared.
        Assert.Equal(2, LoadedAfterFrames());
        Assert.Equal(3, LoadingManager.SceneIndex);
        Assert.NotNull(GameObject.Find("LoadingText"));
        Assert.Equal(3, LoadedAfterFrames());
        Assert.False(UIController.IsGamePaused);
        EngineHost.RunSeconds(1.5f);
        Assert.True(GameObject.Find("UpgradeScreen").activeSelf);

        // The upgrade screen's menu button leads through the loading scene to the main screen.
        Press("1Button_Menu");
        Assert.Equal(2, LoadedAfterFrames());
        Assert.Equal(1, LoadedAfterFrames());
    }

    [Fact]
    public void APackPressedInTheShownShopAsksTheStore_WhichAnswersUnpaidAndGrantsNothing() {
        LoadGame();
        EngineHost.RunSeconds(1f);
        Press("2Button_Shop");
        EngineHost.RunSeconds(1.5f);
        // One Step is enough for the store's answer. The log must show the refusal, and both the
        // balance and the upgrade screen's coin text stay at 500.
        Press("Button_Coins40000");
        EngineHost.Step();
        Assert.Contains("[Store] purchase coins_40000: not paid", EngineHost.Logs);
        Assert.Equal(500, CM.CurrentCoins);
        Assert.Equal("500", UpgradeCoinText.text);
        // BACK takes the shop out, and the upgrade screen stays.
        Press("Button_BackFromShop");
        // LoadedAfterFrames still gives 3, so closing the shop loads no scene, and the shop has
        // moved to x 20.
        Assert.Equal(3, LoadedAfterFrames());
        Assert.Equal(20f, GameObject.Find("ShopScreen").transform.localPosition.x, 2);
    }

    [Fact]
    public void MoreButtonShowsThePromotionAlert_NoClosesIt_YesOpensItsUrl() {
        // The alert's Action is called while the alert is still sliding in, and the test expects
        // it to be ignored. After 1.6 s No brings the banner back, and 1.1 s later the alert is
        // hidden with no URL opened.
        Application.LoadLevel(0);
        EngineHost.RunSeconds(1.5f);
        PRIDALINStartAlert alert = PRIDALINStartAlert.Instance;
        PRIDALINAndroidNativeBridge bridge = PRIDALINAndroidNativeBridge.Instance;
        Press("MoreButton");
        Assert.True(alert.gameObject.activeSelf);
        Assert.Equal("MORE GAMES", alert.Title.text);
        Assert.False(bridge.IsBannerShown);
        alert.Action(); // still sliding in: ignored
        EngineHost.RunSeconds(1.6f);
        Press("PRIDALINStartAlert_No_Btn");
        Assert.True(bridge.IsBannerShown);
        EngineHost.RunSeconds(1.1f);
        Assert.False(alert.gameObject.activeSelf);
        Assert.Empty(EngineHost.OpenedUrls);

        // The second opening checks that Yes opens exactly the alert data's url, and only that
        // one.
        Press("MoreButton");
        EngineHost.RunSeconds(1.6f);
        Press("PRIDALINStartAlert_Yes_Btn");
        Assert.Equal(new[] { alert.alertdata.url }, EngineHost.OpenedUrls);
    }

    [Fact]
    public void TheStartRunsTheReadmeExample() {
        // A fresh temporary folder per run keeps the saved prefs apart from other tests, and
        // finally deletes it even when an assertion fails.
        string dir = Path.Combine(Path.GetTempPath(), "pridalin-host-" + Guid.NewGuid().ToString("N"));
        try {
            Host.Start(Path.Combine(dir, "prefs"));
            StringWriter output = new StringWriter();
            // The script upgrades ammo capacity from the upgrade screen, plays past the countdown,
            // fires twice, pauses and resumes, then prints the prefs.
            Host.Run(new StringReader("wait 1\nscene 3\nwait 2\npress 6Button_Add_AmmoCapacity\nwait 1.5\npress 3Button_Play\nwait 7\n"
                + "press FireButton\nwait 0.5\npress FireButton\npress PauseButton\nwait 1\npress ResumeButton\nwait 1.5\nprefs\nquit\n"), output);
            string o = output.ToString();
            int at = 0;
            // The lines must appear in this order. Each IndexOf search starts at the previous
            // match, so the coins must go 500 then 400 and the ammo 6, 5, 4 before the saved 400
            // is printed.
            foreach (string step in new[] { "shows CoinTextUpgrade: 500", "shows CoinTextUpgrade: 400", "shows AmmoText: 6", "shows Count3: 3",
                    "shows CountGO!: GO!", "shows AmmoText: 5", "shows AmmoText: 4", "shows ResumeButton: RESUME",
                    "hides ResumeButton: RESUME", "shows PauseButton: PAUSE", "CollectedCoins = 400" }) {
                at = o.IndexOf(step, at);
                Assert.True(at >= 0, step + " missing in order:\n" + o);
            }
            // The marker "! " must not appear anywhere in the output.
            Assert.DoesNotContain("! ", o);
        } finally {
            Directory.Delete(dir, true);
        }
    }
}
