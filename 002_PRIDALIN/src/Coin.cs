using UnityEngine;

/// <summary>
/// One coin of a coin burst (CoinParticlesAnimation): the player reaching it collects it.
/// </summary>
public class Coin : MonoBehaviour {
    public Transform Player;
    public CoinManager CM;
    public SoundManager SM;
    public int CoinValue = 1;
    public float MinimumDistance = 0.75f;
    const float CheckInterval = 0.1f;

    void StartDistanceCalculation() {
        CancelInvoke("CalculateDistance");
        Invoke("CalculateDistance", CheckInterval);
    }

    /// <summary>Only horizontal distance counts, checked every CheckInterval while the coin shows.</summary>
    void CalculateDistance() {
        if (!gameObject.activeInHierarchy) {
            return;
        }
        if (Mathf.Abs(transform.position.x - Player.position.x) < MinimumDistance) {
            CM.IncreaseCoins(CoinValue);
            SM.PlayCoinCollectedSound();
            gameObject.SetActive(false);
            return;
        }
        Invoke("CalculateDistance", CheckInterval);
    }
}
