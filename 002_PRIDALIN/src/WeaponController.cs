using UnityEngine;
using PRIDALIN;

/// <summary>
/// The gun's upgrade values in play (set by UpgradeInPlayArea) and its reloading look.
/// </summary>
public class WeaponController : MonoBehaviour {
    public SoundManager SM;
    public GrenadeLauncherPoolManager GLPM;
    public RocketLauncherPoolManager RLPM;
    public GameObject ReloadingObject;
    /// <summary>Optional bar that fills along x over the reload time.</summary>
    public Transform ReloadBar;
    public PRIDALINAnimationCurve ReloadCurve;

    /// <summary>Each level lengthens the shot's reach (PlayerController.Firing).</summary>
    public int AccuracyLevel;
    /// <summary>Extra pellets each shot puts into its target.</summary>
    public int No_Of_Pellets;
    /// <summary>Length of the reload animation, the reload time.</summary>
    public float AnimationLenghtUpgrade = 3f;
    public int BayonetUpgrade;

    /// <summary>
    /// The magazine is empty: the reload sound plays, the reloading sign shows and the launchers'
    /// grenades and rockets are all freed for the next magazine.
    /// </summary>
    public void ShowReloading() {
        SM.PlayReloadingSound();
        ReloadingObject.SetActive(true);
        GLPM.ResetGrenateOnReload();
        RLPM.ResetRocketLauncherOnReload();
        if (ReloadBar) {
            ReloadBar.localScale = new Vector3(0, ReloadBar.localScale.y, ReloadBar.localScale.z);
            Animation2D.DoAnimate(ReloadBar, new Vector3(1, ReloadBar.localScale.y, ReloadBar.localScale.z), Animation2D.AnimationMode.LocalScale, false, 0f, ReloadCurve, AnimationLenghtUpgrade, new Vector3(1, 0, 0));
        }
    }

    public void HideReloading() {
        ReloadingObject.SetActive(false);
    }
}
