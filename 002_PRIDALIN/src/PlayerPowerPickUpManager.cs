using UnityEngine;
using PRIDALIN;

/// <summary>
/// Picks up the powers that have landed (local y at or below 1 after a drop) when the player
/// reaches them, and keeps the shield.
/// </summary>
public class PlayerPowerPickUpManager : MonoBehaviour {
    public static bool IsShielded;
    public PlayerController PC;
    public PowerController[] Powers;
    public GameObject Shield;
    const float PickUpDistance = 1f;
    const float ShieldTime = 10f;

    void Awake() {
        IsShielded = false;
    }

    void Update() {
        if (!PC.IsPlayerAlive || UIController.IsGamePaused) {
            return;
        }
        for (int i = 0; i < Powers.Length; i++) {
            Transform power = Powers[i].transform;
            if (!Powers[i].CanPowerDown && power.localPosition.y <= 1 && Mathf.Abs(power.position.x - PC.transform.position.x) < PickUpDistance) {
                Animation2D.StopAndRemoveAllAnimations(power);
                Powers[i].ActivateSpecificPower();
            }
        }
    }

    public void ConvertToShield() {
        IsShielded = true;
        if (Shield) {
            Shield.SetActive(true);
        }
        CancelInvoke("RemoveShield");
        Invoke("RemoveShield", ShieldTime);
    }

    void RemoveShield() {
        IsShielded = false;
        if (Shield) {
            Shield.SetActive(false);
        }
    }
}
