using UnityEngine;

/// <summary>
/// The gun's upgrade values in play (set by UpgradeInPlayArea) and its reloading look.
/// </summary>
public class WeaponController : MonoBehaviour {
    public SoundManager SM;
    public GrenadeLauncherPoolManager GLPM;
    public RocketLauncherPoolManager RLPM;
    public GameObject ReloadingObject;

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
    }

    public void HideReloading() {
        ReloadingObject.SetActive(false);
    }
}
