using UnityEngine;

/// <summary>
/// Takes back the powers left lying: PowerLifeTime seconds after a power lands, every power still
/// on the ground and not picked up goes back to its spawn point and gets its next drop time. The
/// dollar powers, which drop only when the level is over, stay.
/// </summary>
public class PowerAISystem : MonoBehaviour {
    public PowerController[] Powers;
    const float PowerLifeTime = 6f;

    public void StartPowerAISystem() {
        CancelInvoke("TakeBackUnpickedPowers");
        Invoke("TakeBackUnpickedPowers", PowerLifeTime);
    }

    void TakeBackUnpickedPowers() {
        for (int i = 0; i < Powers.Length; i++) {
            if (!Powers[i].CanPowerDown && Powers[i].transform.localPosition.y <= 1 && !Powers[i].name.Contains("DollerPower")) {
                Powers[i].SendMessage("ResetRemianingPower");
                Powers[i].SendMessage("ShowPowerRealesEffect");
            }
        }
    }
}
