using UnityEngine;

/// <summary>
/// One zombie: waits parked above its spawn point, drops to the ground (y 0), walks toward the
/// player at Speed and attacks on reaching it. When killed it counts for the level, leaves its
/// blood spot and comes again from its spawn point while the level goes on. An x scale above
/// zero means facing right (+x), as the shooter pools read it. The released killer wheel kills
/// the zombies it rolls over.
/// </summary>
public class ZombieController : MonoBehaviour {
    public PlayerController PC;
    public LevelManager LM;
    public SoundManager SM;
    public ZombieHealthManager ZHM;
    public BloodSpotFade BloodSpot;
    public KillerWheelManager KWM;
    public GameObject SpawnPoint;
    public GameObject MainZombie;
    public Vector3 Walk1Scale = Vector3.one;
    public Vector3 Attack2Scale = Vector3.one;

    public float Speed = 1f;
    const float SpawnHeight = 20f;
    const float DropSpeed = 20f;
    const float AttackDistance = 1f;
    const float AttackInterval = 1f;
    const float FreezeTime = 5f;
    const float MinDropDelay = 1f;
    const float MaxDropDelay = 5f;

    public bool IsFreezed;
    /// <summary>Dropping or on the ground; false while parked at the spawn point.</summary>
    public bool IsOnField;
    bool isAttacking;
    float attackTimer;

    void Update() {
        if (!IsOnField || UIController.IsGamePaused || !PC.IsPlayerAlive) {
            return;
        }
        Vector3 pos = transform.localPosition;
        if (pos.y > 0) {
            pos.y = Mathf.Max(0, pos.y - DropSpeed * Time.deltaTime);
            transform.localPosition = pos;
            return;
        }
        if (KWM.isRealesed && Mathf.Abs(KWM.transform.position.x - transform.position.x) < AttackDistance) {
            KillZombie(true);
            return;
        }
        if (IsFreezed) {
            return;
        }
        float dx = PC.transform.position.x - transform.position.x;
        Vector3 scale = transform.localScale;
        scale.x = dx >= 0 ? Mathf.Abs(scale.x) : -Mathf.Abs(scale.x);
        transform.localScale = scale;

        if (Mathf.Abs(dx) > AttackDistance) {
            if (isAttacking) {
                PlayWalkAnimation();
            }
            pos.x += (dx > 0 ? 1 : -1) * Mathf.Min(Speed * Time.deltaTime, Mathf.Abs(dx) - AttackDistance);
            transform.localPosition = pos;
            return;
        }
        if (!isAttacking) {
            isAttacking = true;
            attackTimer = 0;
        }
        attackTimer -= Time.deltaTime;
        if (attackTimer <= 0) {
            attackTimer = AttackInterval;
            MainZombie.transform.localScale = Attack2Scale;
            SM.PlayZombieAttackingSound();
            if (!PlayerPowerPickUpManager.IsShielded) {
                PC.ChangeToWhite();
            }
        }
    }

    public bool IsOnGround() {
        return IsOnField && transform.localPosition.y == 0;
    }

    public void PlayWalkAnimation() {
        isAttacking = false;
        MainZombie.transform.localScale = Walk1Scale;
    }

    /// <summary>
    /// Drops the zombie from above its spawn point, unless it is on the field already, the level
    /// is over, the player is dead or the game is paused (resuming schedules the drop again).
    /// </summary>
    void ZombieDropDownAnimation() {
        if (IsOnField || LevelManager.IsLevelCompleted || !PC.IsPlayerAlive || UIController.IsGamePaused) {
            return;
        }
        transform.localPosition = new Vector3(SpawnPoint.transform.localPosition.x, SpawnHeight, transform.localPosition.z);
        IsOnField = true;
        IsFreezed = false;
        ZHM.ResetHealth();
        PlayWalkAnimation();
        LM.ZombiesComeCounter++;
    }

    /// <summary>A parked zombie gets a new drop time (play start, resume, after its death).</summary>
    void RedropDownZombieResumeTimeOnly() {
        if (!IsOnField) {
            CancelInvoke("ZombieDropDownAnimation");
            Invoke("ZombieDropDownAnimation", Random.Range(MinDropDelay, MaxDropDelay));
        }
    }

    public void KillZombie(bool explosion) {
        if (!IsOnField) {
            return;
        }
        IsOnField = false;
        IsFreezed = false;
        CancelInvoke("Unfreeze");
        if (explosion) {
            SM.PlayZombieExplosionSound();
        } else {
            SM.PlayZombieDownSound();
        }
        BloodSpot.transform.position = new Vector3(transform.position.x, BloodSpot.transform.position.y, BloodSpot.transform.position.z);
        BloodSpot.StartFadingOut();
        transform.localPosition = new Vector3(SpawnPoint.transform.localPosition.x, SpawnHeight, transform.localPosition.z);
        PlayWalkAnimation();
        LM.IncrementKilledCounter();
        RedropDownZombieResumeTimeOnly();
    }

    void ShowZombieExplosion() {
        KillZombie(true);
    }

    void ZombyKilledByRadiationPower() {
        KillZombie(false);
    }

    public void ZombyStoppedByFreezerPower() {
        if (!IsOnField) {
            return;
        }
        IsFreezed = true;
        CancelInvoke("Unfreeze");
        Invoke("Unfreeze", FreezeTime);
    }

    void Unfreeze() {
        IsFreezed = false;
        PlayWalkAnimation();
    }
}
