using UnityEngine;
using PRIDALIN;

/// <summary>
/// The gun's kick on each shot: it jumps back by RecoilOffset and slides home over RecoilTime.
/// </summary>
public class PlayerAnimationManager : MonoBehaviour {
    public Transform Weapon;
    static readonly Vector3 RecoilOffset = new Vector3(0.2f, 0, 0);
    const float RecoilTime = 0.15f;
    public PRIDALINAnimationCurve RecoilCurve;
    Vector3 weaponHome;

    void Start() {
        weaponHome = Weapon.localPosition;
    }

    public void PlayAttackAnimationByDoAnimate() {
        Animation2D.StopAndRemoveAllAnimations(Weapon);
        Weapon.localPosition = weaponHome + RecoilOffset;
        Animation2D.DoAnimate(Weapon, weaponHome, Animation2D.AnimationMode.LocalPosition, false, 0f, RecoilCurve, RecoilTime, new Vector3(1, 1, 1));
    }
}
