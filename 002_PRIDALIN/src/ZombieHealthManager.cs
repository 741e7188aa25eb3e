using UnityEngine;

/// <summary>
/// A zombie's health; it dies when the hits bring it to zero.
/// </summary>
public class ZombieHealthManager : MonoBehaviour {
    /// <summary>Multiplies the player's shot damage; the damage upgrade sets it.</summary>
    public static float DamageUpgrade = 1f;
    public ZombieController ZC;
    public float MaxHealth = 3f;
    public float Health = 3f;

    public void ResetHealth() {
        Health = MaxHealth;
    }

    public void TakeDamage(float damage) {
        if (!ZC.IsOnGround()) {
            return;
        }
        Health -= damage;
        if (Health <= 0) {
            ZC.KillZombie(false);
        }
    }
}
