using UnityEngine;

/// <summary>
/// Puts the main gun back on the upgrade screen when the play area closes, as
/// UpgradeInPlayArea.GunSwitching does for the upgrade side.
/// </summary>
public class WeaponSwitcher : MonoBehaviour {
    public GameObject MainWeapon;
    public GameObject UpgradeParent;
    public Vector3 UpgradePosition;
    public Vector3 UpgradeScale = Vector3.one;

    public void FromPlayAreaToUpgrade() {
        MainWeapon.transform.parent = UpgradeParent.transform;
        MainWeapon.transform.localPosition = UpgradePosition;
        MainWeapon.transform.localScale = UpgradeScale;
    }
}
