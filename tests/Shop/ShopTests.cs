/*
 * Builds small scenes by hand for the shop, the ad manager, the two exit dialogs and the promotion
 * alert. It wires each component's fields to new GameObjects and TextMeshes, then drives them with
 * direct calls, clicks and EngineHost time. A purchase succeeds only when Billing.SetPaid has
 * marked its product first, and its result is checked after at least one EngineHost step. The
 * constructor and Dispose reset the static flags and singleton instances these components keep.
 * Because those values are shared by every test, each test can rely on no ad manager, no
 * promotion, no alert, no full version and no ad removal at the start.
 */
using System.Reflection;
using PRIDALIN;
using PRIDALIN.Ads;
using PRIDALIN.Promotion;
using StoreBilling;
using UnityEngine;
using Xunit;

/// <summary>The shop's purchases through the store stand-in, the ads on the bridge stand-in, the exit dialogs
/// and the promotion alert, each in a scene built as the game's screens join them. A shop purchase and the promotion alert
/// are also run on the start's scenes (ScreensTests).</summary>
public class ShopTests : Part001Test {

    /// <summary>
    /// The four coin packs come first, in the order of the four Purchase methods, and the full
    /// version comes last. EachPaidPack uses indices 0 to 3 in parallel with its buys and amounts
    /// arrays.
    /// </summary>
    static readonly string[] Ids = { "coins10000", "coins40000", "coins100000", "coins220000", "fullversion" };

    public ShopTests() {
        PRIDALINAdManager.Instance = null;
        PRIDALINAdManager.isAdCalled = false;
        ShopingCenter.IsFullVersion = ShopingCenter.IsAdRemoved = false;
        PRIDALINPromotion.Instance = null;
        PRIDALINStartAlert.Instance = null;
    }

    /// <summary>
    /// The base Dispose runs first, and the statics are cleared afterwards.
    /// </summary>
    public override void Dispose() {
        base.Dispose();
        ShopingCenter.IsFullVersion = ShopingCenter.IsAdRemoved = false;
        PRIDALINAdManager.Instance = null;
        PRIDALINAdManager.isAdCalled = false;
    }

    static PRIDALINAndroidNativeBridge Bridge { get { return PRIDALINAndroidNativeBridge.Instance; } }

    static TextMesh Text(string name, Transform parent = null) {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        return go.AddComponent<TextMesh>();
    }

    /// <summary>
    /// The MeshRenderer added to the box lets the exit dialog test read a button's material colour.
    /// </summary>
    static GameObject Button(string name, float x, Transform parent = null) {
        GameObject go = MakeBox(name, new Vector3(x, 0, 0), parent);
        go.AddComponent<MeshRenderer>();
        return go;
    }

    /// <summary>
    /// The keyframes at (0,0) and (1,1), each with slope 1, make a straight line, so on all three
    /// axes the curve's value equals its time.
    /// </summary>
    static PRIDALINAnimationCurve Linear() {
        AnimationCurve c = new AnimationCurve(new Keyframe(0, 0, 1, 1), new Keyframe(1, 1, 1, 1));
        return new PRIDALINAnimationCurve { Curve_X = c, Curve_Y = c, Curve_Z = c };
    }

    /// <summary>The upgrade screen's shop: WeaponUpgradeSystem sends the shop buttons to ShopingCenter.</summary>
    static ShopingCenter MakeShop() {
        // The shop gets only two coin buttons and one entry in each pack array. Step(2) lets the
        // new components run their start-up before the shop is returned.
        Camera cam = MakeCamera();
        CoinManager cm = new GameObject("CoinManager").AddComponent<CoinManager>();
        cm.CoinTextAtPlayAreaScreen = Text("CoinsPlay");
        cm.CoinTextAtUpgradeScreen = Text("CoinsUpgrade");
        cm.EarnedPointsTextAtPlayArea = Text("Points");
        cm.LevelNoPlayArea = Text("LevelPlay");
        cm.LevelNoUpgrade = Text("LevelUpgrade");
        ShopingCenter sc = new GameObject("ShopingCenter").AddComponent<ShopingCenter>();
        sc.CM = cm;
        sc.ProductIDs = Ids;
        sc.FullVersionText = Text("FullText");
        sc.FullVersionTextShadow = Text("FullShadow");
        sc.AdText = Text("AdText");
        sc.AdTextShadows = Text("AdShadow");
        sc.RemoveAdButton = Button("Button_RemoveAd", -4).transform;
        sc.FullversionButton = Button("Button_FullVersion", -2).transform;
        sc.Coins = new[] { new GameObject("PackCoins") };
        sc.CoinsButtons = new[] { Button("Button_Coins10000", 0), Button("Button_Coins40000", 2) };
        sc.AllCoinText = new[] { Text("PackText") };
        sc.InfiniteTextMesh = new[] { Text("InfiniteText") };
        sc.InfiniteImage = new[] { new GameObject("InfiniteImage") };
        WeaponUpgradeSystem wus = new GameObject("UpgradeScreen").AddComponent<WeaponUpgradeSystem>();
        wus.UpgradeCam = cam;
        wus.SC = sc;
        EngineHost.Step(2);
        return sc;
    }

    static int SavedCoins() {
        int coins;
        // The bool that GetInt returns is ignored, so only the value written to coins is used.
        PlayerPrefsX.GetInt("CollectedCoins", out coins);
        return coins;
    }

    [Fact]
    public void UnpaidAnswers_GrantNothing() {
        // No product is marked paid, so every purchase and the restore must leave the starting 10
        // coins both in memory and in storage. No flag may be set, the full version key must not
        // be stored, and the first coin button must stay enabled.
        ShopingCenter sc = MakeShop();
        sc.Purchase10000Coins();
        sc.Purchase40000Coins();
        sc.Purchase100000Coins();
        sc.Purchase220000Coins();
        sc.PurchaseFullVersion();
        sc.PurchaseRemoveAd();
        sc.RestorePurchesedItem();
        EngineHost.Step(2);
        Assert.Equal(10, sc.CM.CurrentCoins);
        Assert.Equal(10, SavedCoins());
        Assert.False(ShopingCenter.IsFullVersion || ShopingCenter.IsAdRemoved || PRIDALINAdManager.isAdRemoved);
        Assert.False(PlayerPrefs.HasKey("FullVersion"));
        Assert.False(sc.InfiniteImage[0].activeSelf);
        Assert.True(sc.CoinsButtons[0].GetComponent<Collider>().enabled);
    }

    [Fact]
    public void EachPaidPack_AddsItsAmount() {
        ShopingCenter sc = MakeShop();
        System.Action[] buys = { sc.Purchase10000Coins, sc.Purchase40000Coins, sc.Purchase100000Coins, sc.Purchase220000Coins };
        int[] amounts = { 10000, 40000, 100000, 220000 };
        // Each pack is marked paid just before it is bought, and one Step delivers the answer.
        for (int i = 0; i < 4; i++) {
            Billing.SetPaid(Ids[i]);
            int before = sc.CM.CurrentCoins;
            buys[i]();
            EngineHost.Step();
            Assert.Equal(before + amounts[i], sc.CM.CurrentCoins);
        }
        // 10 + 10000 + 40000 + 100000 + 220000 = 370010, so every pack has also been saved.
        Assert.Equal(370010, SavedCoins());
    }

    [Fact]
    public void FullVersion_IsStoredAndFollowedNextStart_InputBackOnAnswer() {
        ShopingCenter sc = MakeShop();
        Billing.SetPaid("fullversion");
        sc.PurchaseFullVersion();
        InputX.enabled = false; // the Yes button's popdown, before the answer
        // The store's answer must re-enable input. It also sets the flag, marks the button text
        // "Purchased", disables that button, hides the coin pack and shows the infinite image.
        EngineHost.Step();
        Assert.True(InputX.enabled);
        Assert.True(ShopingCenter.IsFullVersion);
        Assert.Equal("Purchased", sc.FullVersionText.text);
        Assert.False(sc.FullversionButton.GetComponent<Collider>().enabled);
        Assert.False(sc.Coins[0].activeSelf);
        Assert.True(sc.InfiniteImage[0].activeSelf);

        ShopingCenter.IsFullVersion = false; // a new session: only the stored flag is left
        // PurchasedChecking must restore the full version from the stored flag alone. Ad removal
        // stays off and its button stays enabled.
        sc.PurchasedChecking();
        Assert.True(ShopingCenter.IsFullVersion);
        Assert.False(ShopingCenter.IsAdRemoved);
        Assert.True(sc.RemoveAdButton.GetComponent<Collider>().enabled);
    }

    [Fact]
    public void Restore_GrantsTheOwnedFullVersionAndRemoveAds_NotCoinPacks() {
        // A new ad manager shows the banner straight away.
        new GameObject("AdManager").AddComponent<PRIDALINAdManager>();
        Assert.True(Bridge.IsBannerShown);
        ShopingCenter sc = MakeShop();
        // The coin pack is also marked paid, yet restore leaves the balance at 10. Only the full
        // version and ad removal are granted, and the banner is hidden.
        Billing.SetPaid("coins10000");
        Billing.SetPaid("fullversion");
        Billing.SetPaid(PRIDALINInAppConstants.ads);
        sc.RestorePurchesedItem();
        EngineHost.Step();
        Assert.Equal(10, sc.CM.CurrentCoins);
        Assert.True(ShopingCenter.IsFullVersion && ShopingCenter.IsAdRemoved && PRIDALINAdManager.isAdRemoved);
        Assert.Equal("Purchased", sc.AdText.text);
        Assert.False(Bridge.IsBannerShown);
        // Once ads are removed, ShowAds(true) no longer brings the banner back.
        PRIDALINAdManager.ShowAds(true);
        Assert.False(Bridge.IsBannerShown);
    }

    [Fact]
    public void RemovedAdsFlag_ReadsBackOnlyAs999() {
        // Writing 1 under the ad-removal key does not count as removed. Setting the flag stores
        // 999 and reads back as true, and clearing it reads back as false.
        string key = StringExtended.EncodeTo64("RemoveAd");
        PlayerPrefsX.SetInt(key, 1);
        Assert.False(PRIDALINAdManager.isAdRemoved);
        PRIDALINAdManager.isAdRemoved = true;
        int stored;
        Assert.True(PlayerPrefsX.GetInt(key, out stored) && stored == 999);
        Assert.True(PRIDALINAdManager.isAdRemoved);
        PRIDALINAdManager.isAdRemoved = false;
        Assert.False(PRIDALINAdManager.isAdRemoved);
    }

    [Fact]
    public void Ads_SetUpOnce_BannerFollowsTheBugReporter_UpgradeScreenShowsAnInterstitial() {
        // Two managers are created, and after one Step only the first remains as both Instance and
        // the single object.
        PRIDALINAdManager manager = new GameObject("A").AddComponent<PRIDALINAdManager>();
        new GameObject("B").AddComponent<PRIDALINAdManager>();
        EngineHost.Step();
        Assert.Same(manager, PRIDALINAdManager.Instance);
        Assert.Single(Object.FindObjectsOfType(typeof(PRIDALINAdManager)));
        Assert.True(Bridge.IsAdMobSetUp && Bridge.IsBannerShown);
        // The bug reporter hides the banner while it is open and shows it again on close.
        PRIDALINBugReporter.Instance.ShowBugReporer();
        Assert.False(Bridge.IsBannerShown);
        PRIDALINBugReporter.Instance.CloseBugReporter();
        Assert.True(Bridge.IsBannerShown);

        // 1.6 s after the upgrade screen starts, one interstitial has been shown and another is
        // loaded.
        MakeShop();
        EngineHost.RunSeconds(1.6f);
        Assert.Equal(1, Bridge.InterstitialsShown);
        Assert.True(Bridge.InterstitialLoaded); // the next one
    }

    [Fact]
    public void RemovedAds_NothingIsSetUpOrShown() {
        // With ad removal set before the manager exists, there is no ad setup, no banner even
        // after ShowAds(true) and the bug reporter's close, and no interstitial within 2 s of the
        // upgrade screen.
        PRIDALINAdManager.isAdRemoved = true;
        new GameObject("A").AddComponent<PRIDALINAdManager>();
        Assert.False(Bridge.IsAdMobSetUp);
        PRIDALINAdManager.ShowAds(true);
        PRIDALINBugReporter.Instance.CloseBugReporter();
        MakeShop();
        EngineHost.RunSeconds(2);
        Assert.False(Bridge.IsBannerShown || Bridge.InterstitialLoaded);
        Assert.Equal(0, Bridge.InterstitialsShown);
    }

    /// <summary>The exit dialog with its Ok and Cancel buttons, hidden by its Start.</summary>
    static PRIDALINAdsScreen MakeDialog() {
        // Each quad gets a child named after it with "_Label". The buttons are matched to the
        // methods named in MethodToCall, and one Step runs the dialog's start.
        Camera cam = MakeCamera();
        GameObject root = new GameObject("PRIDALINAdsScreen");
        PRIDALINAdsScreen screen = root.AddComponent<PRIDALINAdsScreen>();
        screen.assignedCamera = cam;
        screen.TitleMessageQuad = Quad("1_TitleQuad", root);
        screen.AdsQuad = Quad("2_AdsQuad", root);
        screen.OkCanelQuad = Quad("3_OkCancelQuad", root);
        screen.buttons = new[] {
            new Buttons { BtnObj = Button("Ok", -2, root.transform), MethodToCall = "Action_Ok" },
            new Buttons { BtnObj = Button("Cancel", 2, root.transform), MethodToCall = "Action_Cancel" } };
        EngineHost.Step();
        return screen;
    }

    static Transform Quad(string name, GameObject root) {
        Transform q = new GameObject(name).transform;
        q.parent = root.transform;
        new GameObject(name + "_Label").transform.parent = q;
        return q;
    }

    [Fact]
    public void ExitDialog_ShowsAfter3s_CancelHidesIt_OkQuits() {
        PRIDALINAdsScreen screen = MakeDialog();
        GameObject ok = screen.buttons[0].BtnObj, cancel = screen.buttons[1].BtnObj;
        Assert.False(screen.gameObject.activeSelf);
        // ShowDialog is ignored before 3 s have passed since the start, so the dialog stays
        // hidden.
        screen.ShowDialog(true);
        Assert.False(screen.gameObject.activeSelf);

        EngineHost.RunSeconds(3);
        screen.ShowDialog(true);
        Assert.True(screen.gameObject.activeSelf);
        Assert.False(InputX.enabled);
        // Pressing Cancel gives it ActiveColor, and releasing it restores NormalColor. 0.2 s later
        // the dialog is hidden, input is back and no quit was requested.
        EngineHost.MouseDown(cancel);
        EngineHost.Step();
        Assert.Equal(screen.ActiveColor, cancel.GetComponent<Renderer>().material.color);
        EngineHost.MouseUp(cancel);
        EngineHost.Step();
        Assert.Equal(screen.NormalColor, cancel.GetComponent<Renderer>().material.color);
        EngineHost.RunSeconds(0.2f);
        Assert.False(screen.gameObject.activeSelf);
        Assert.True(InputX.enabled);
        Assert.False(EngineHost.QuitRequested);

        screen.ShowDialog(true);
        EngineHost.Click(ok);
        EngineHost.RunSeconds(0.2f);
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void ExitDialog_PressAndReleaseOnDifferentButtons_DoesNothing() {
        // Pressing Ok and releasing on Cancel must trigger neither action, so the dialog is still
        // shown 0.5 s later.
        PRIDALINAdsScreen screen = MakeDialog();
        EngineHost.RunSeconds(3);
        screen.ShowDialog(false);
        EngineHost.MouseDown(screen.buttons[0].BtnObj);
        EngineHost.Step();
        EngineHost.MouseUp(screen.buttons[1].BtnObj);
        EngineHost.Step();
        EngineHost.RunSeconds(0.5f);
        Assert.True(screen.gameObject.activeSelf);
        Assert.False(EngineHost.QuitRequested);
    }

    [Fact]
    public void ExitPopUp_NoClosesIt_AnyOtherButtonQuits() {
        MakeCamera();
        ExitPopManager epm = new GameObject("ExitPopManager").AddComponent<ExitPopManager>();
        epm.MainPopUp = new GameObject("PopUp").transform;
        // The popup starts at zero scale and grows towards the Target transform's default scale of
        // one. With both curves linear, 0.3 s is enough to reach it.
        epm.MainPopUp.localScale = Vector3.zero;
        epm.TargetScale = new GameObject("Target").transform;
        epm.TranspernetBG = new GameObject("BG");
        epm.TranspernetBG.SetActive(false);
        epm.PopUpCurve = epm.PopDownCurve = Linear();
        ExitPopUpSelecton no = Button("NoToExitPopUp", -2).AddComponent<ExitPopUpSelecton>();
        ExitPopUpSelecton yes = Button("YesToExitPopUp", 2).AddComponent<ExitPopUpSelecton>();
        no.EPM = yes.EPM = epm;
        new GameObject("Back").AddComponent<AndroidHardwareBack>().EPM = epm;
        EngineHost.Step();

        // Escape shows the backdrop and disables input at once. After the pop-up, the status is
        // "YesNoConfirm" and input is back.
        EngineHost.PressKey(KeyCode.Escape);
        Assert.True(epm.TranspernetBG.activeSelf);
        Assert.False(InputX.enabled);
        EngineHost.RunSeconds(0.3f);
        Assert.Equal(Vector3.one, epm.MainPopUp.localScale);
        Assert.Equal("YesNoConfirm", AndroidHardwareBack.CurrentGameStatus);
        Assert.True(InputX.enabled);
        // No shrinks the popup to zero, hides the backdrop and returns the status to
        // "SplashScreen" without quitting.
        EngineHost.Click(no.gameObject);
        EngineHost.RunSeconds(0.3f);
        Assert.False(epm.TranspernetBG.activeSelf);
        Assert.Equal(Vector3.zero, epm.MainPopUp.localScale);
        Assert.Equal("SplashScreen", AndroidHardwareBack.CurrentGameStatus);
        Assert.False(EngineHost.QuitRequested);
        // BackToGame called directly from "YesNoConfirm" must also return to "SplashScreen" within
        // 0.4 s.
        AndroidHardwareBack.CurrentGameStatus = "YesNoConfirm";
        epm.BackToGame();
        EngineHost.RunSeconds(0.4f);
        Assert.Equal("SplashScreen", AndroidHardwareBack.CurrentGameStatus);

        // After PopUpExit has finished opening, Yes requests the quit at once, with no further
        // wait.
        epm.PopUpExit();
        EngineHost.RunSeconds(0.3f);
        EngineHost.Click(yes.gameObject);
        Assert.True(EngineHost.QuitRequested);
    }

    /// <summary>The promotion service, the main screen's cover collider and the alert with its panel.</summary>
    static PRIDALINStartAlert MakeAlert() {
        // No and Yes are both named "Label_Text". Each of the three renderers gets its own Diffuse
        // material, whose colour the test reads back.
        Camera cam = MakeCamera();
        new GameObject("PRIDALINPromotion").AddComponent<PRIDALINPromotion>();
        SplashScreenManager ssm = new GameObject("SplashScreen").AddComponent<SplashScreenManager>();
        ssm.ColliderMain = new GameObject("ColliderMain");
        ssm.ColliderMain.SetActive(false);
        PRIDALINStartAlert alert = new GameObject("PRIDALINStartAlert").AddComponent<PRIDALINStartAlert>();
        alert.ThisCamera = cam;
        alert.CommonParent = new GameObject("CommonParent").transform;
        alert.CommonParent.parent = alert.transform;
        alert.Title = Text("Title", alert.CommonParent);
        alert.Message = Text("Message", alert.CommonParent);
        alert.No = Text("Label_Text", alert.CommonParent);
        alert.Yes = Text("Label_Text", alert.CommonParent);
        alert.TitleRenderer = alert.Title.GetComponent<Renderer>();
        alert.ButtonRenderer = alert.No.GetComponent<Renderer>();
        alert.MainBGRenderer = alert.Message.GetComponent<Renderer>();
        foreach (Renderer r in new[] { alert.TitleRenderer, alert.ButtonRenderer, alert.MainBGRenderer }) {
            r.sharedMaterial = new Material(Shader.Find("Diffuse"));
        }
        return alert;
    }

    static readonly Color Red = new Color(1, 0, 0, 1);

    /// <summary>
    /// Only the background message differs between calls, so each assertion is about how the
    /// message is handled.
    /// </summary>
    static AlertData Data(string message) {
        return new AlertData { url = "market://details?id=other.game", gameName = "Other Game", buttonNoText = "Later",
            buttonYesText = "Get it", backGroundMessage = message, headerColor = Red, headerTextColor = Color.white,
            buttonColor = Color.white, buttonTextColor = Color.black, backGroundColor = Color.white, backGroundTextColor = Color.yellow };
    }

    [Fact]
    public void PromotionAlert_TakesItsDataColoursAndLineBreaks_ShortMessageGetsTheDefault_HexToColorReadsThreeDigitBlack() {
        PRIDALINStartAlert alert = MakeAlert();
        // The cover collider is switched on before the alert starts. It must be off 1.05 s later.
        SplashScreenManager.Instance.ColliderMain.SetActive(true);
        EngineHost.Step();
        // The hidden alert's start has the cover collider switched off a second later.
        EngineHost.RunSeconds(1.05f);
        Assert.False(SplashScreenManager.Instance.ColliderMain.activeSelf);
        // A line break is inserted after "Free today." and the following space is kept. The header
        // takes the red colour and the message takes the yellow text colour.
        alert.Show(Data("Free today. Get it now"));
        Assert.Equal("Free today.\n Get it now", alert.Message.text);
        Assert.Equal(Red, alert.TitleRenderer.sharedMaterial.color);
        Assert.Equal(Color.yellow, alert.Message.color);
        // A message as short as "Hi" is replaced by the default two-line text.
        alert.Show(Data("Hi"));
        Assert.Equal("FREE for Limited Time!!\nDownload Now?", alert.Message.text);
        // HexToColor is private, so the test reaches it by reflection. "#000" gives opaque black.
        // In "#ff8000", ff gives 1, 80 gives 128/255 and 00 gives 0, with alpha 1.
        MethodInfo hex = typeof(PRIDALINStartAlert).GetMethod("HexToColor", BindingFlags.NonPublic | BindingFlags.Instance);
        Assert.Equal(new Color(0, 0, 0, 1), hex.Invoke(alert, new object[] { "#000" }));
        Assert.Equal(new Color(1, 128 / 255f, 0, 1), hex.Invoke(alert, new object[] { "#ff8000" }));
    }
}
