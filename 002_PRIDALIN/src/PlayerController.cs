using UnityEngine;

/// <summary>
/// The player in the play area: walks and turns with the joystick, jumps, shoots, hits close by,
/// and loses health when hurt. An x scale below zero means facing right (+x), as the launchers
/// read it.
/// </summary>
public class PlayerController : MonoBehaviour {
    /// <summary>
    /// Set when the player has died: the game scene, loaded again, goes straight into play.
    /// Cleared once play has started.
    /// </summary>
    public static bool IsAutoRedirect = false;

    public MobileJoystick CJS;
    public SoundManager SM;
    public CoinManager CM;
    public WeaponController WC;
    public PelletsController PelControlll;
    public BulletShellPoolManager BSPM;
    public GameObject MuzzleFlash;
    /// <summary>Holds the zombie types (tag ZombyTypes), each holding its zombies (tag Zombies).</summary>
    public GameObject ZombieParent;
    public GameObject PowerParent;
    public Transform PlayCam;
    public Transform HealthBar;
    public Transform Body;
    public Vector3 IdleScale = Vector3.one;
    public Vector3 WalkScale = Vector3.one;

    public float Speed = 4f;
    public float MinX = -10f;
    public float MaxX = 10f;
    public float MaxHealth = 10f;
    public float Health = 10f;
    /// <summary>Health lost per hurt; the health upgrade lowers it.</summary>
    public float DamageFactor = 1f;
    const float HealAmount = 3f;
    const float ShotDamage = 1f;
    const float FireRange = 6f;
    const float RangePerAccuracyLevel = 2f;
    const float MeleeRange = 1.5f;
    const float MeleeDamage = 1f;
    const float JumpHeight = 2f;
    const float JumpTime = 0.8f;
    const float GameOverDelay = 4f;

    public bool isJump;
    public bool IsPlayerAlive;
    float jumpTimer;
    Vector3 camInitialPosition;

    void Awake() {
        if (PlayCam) {
            camInitialPosition = PlayCam.localPosition;
        }
    }

    void Update() {
        if (!IsPlayerAlive || UIController.IsGamePaused) {
            return;
        }
        Vector3 pos = transform.localPosition;
        if (CJS.enabled && CJS.position.x != 0) {
            pos.x = Mathf.Clamp(pos.x + CJS.position.x * Speed * Time.deltaTime, MinX, MaxX);
            Vector3 scale = transform.localScale;
            scale.x = CJS.position.x > 0 ? -Mathf.Abs(scale.x) : Mathf.Abs(scale.x);
            transform.localScale = scale;
            if (Body) {
                Body.localScale = WalkScale;
            }
        } else {
            PlayIdleAnimation();
        }
        if (isJump) {
            jumpTimer += Time.deltaTime;
            float part = jumpTimer / JumpTime;
            if (part >= 1f) {
                pos.y = 0;
                isJump = false;
            } else {
                pos.y = JumpHeight * 4f * part * (1f - part);
            }
        }
        transform.localPosition = pos;
        if (PlayCam) {
            PlayCam.localPosition = new Vector3(camInitialPosition.x + pos.x, camInitialPosition.y, camInitialPosition.z);
        }
    }

    bool FacingRight() {
        return transform.localScale.x < 0;
    }

    /// <summary>
    /// Play begins after the countdown: the player is alive, input (off for the countdown) is on
    /// again, the level runs, the zombies start dropping and each power gets its first drop time
    /// (once RandomNumberController has made its list, right after this call).
    /// </summary>
    public void WelcomePlayer() {
        IsPlayerAlive = true;
        IsAutoRedirect = false;
        PRIDALIN.InputX.enabled = true;
        LevelManager.IsLevelCompleted = false;
        ZombieParent.BroadcastMessage("RedropDownZombieResumeTimeOnly", SendMessageOptions.DontRequireReceiver);
        Invoke("WelcomePowers", 0f);
    }

    void WelcomePowers() {
        PowerParent.BroadcastMessage("WelcomePower", SendMessageOptions.DontRequireReceiver);
    }

    public void ResetHealth() {
        Health = MaxHealth;
        ShowHealth();
    }

    public void ResetCamPosition() {
        if (PlayCam) {
            PlayCam.localPosition = camInitialPosition;
        }
    }

    public void PlayIdleAnimation() {
        if (Body) {
            Body.localScale = IdleScale;
        }
    }

    public void IncreaseHealth() {
        Health = Mathf.Min(MaxHealth, Health + HealAmount);
        ShowHealth();
    }

    void ShowHealth() {
        if (HealthBar) {
            HealthBar.localScale = new Vector3(Health / MaxHealth, HealthBar.localScale.y, HealthBar.localScale.z);
        }
    }

    /// <summary>
    /// The player is hurt: health falls by DamageFactor. At zero the player dies, the coins are
    /// saved, and after GameOverDelay the game scene opens again straight into play.
    /// </summary>
    public void ChangeToWhite() {
        if (!IsPlayerAlive) {
            return;
        }
        Health -= DamageFactor;
        if (Health > 0) {
            ShowHealth();
            SM.PlayPlayerHurtSound();
            return;
        }
        Health = 0;
        ShowHealth();
        IsPlayerAlive = false;
        SM.PlayPlayerDeathSound();
        CM.SaveCoinAfterGameOverOrLevelCompleted();
        Invoke("PlayRIP", 1f);
        Invoke("PlayAgain", GameOverDelay);
    }

    void PlayRIP() {
        SM.PlayRIPSound();
    }

    void PlayAgain() {
        IsAutoRedirect = true;
        Application.LoadLevel(Application.loadedLevel);
    }

    /// <summary>
    /// One shot: muzzle flash and shell, then the nearest grounded zombie in front within reach
    /// takes the shot's damage for each pellet. An active special pellet gives this shot its
    /// effect and is used up: 0 incendiary (explodes), 1 ice (freezes), 2 poison (kills),
    /// 3 healing (heals the player).
    /// </summary>
    public void Firing() {
        MuzzleFlash.SendMessage("ShowMuzleParticle", SendMessageOptions.DontRequireReceiver);
        BSPM.ActivateBulletShellFromPool(transform.localPosition);

        int pellet = -1;
        for (int i = 0; i < PelControlll.CurrentActivePellets.Length && pellet < 0; i++) {
            if (PelControlll.CurrentActivePellets[i]) {
                pellet = i;
                PelControlll.CurrentActivePellets[i] = false;
            }
        }
        if (pellet == 3) {
            IncreaseHealth();
        }

        ZombieController target = NearestZombieInFront(FireRange + WC.AccuracyLevel * RangePerAccuracyLevel);
        if (target == null) {
            return;
        }
        if (pellet == 0) {
            target.KillZombie(true);
        } else if (pellet == 2) {
            target.KillZombie(false);
        } else {
            if (pellet == 1) {
                target.ZombyStoppedByFreezerPower();
            }
            target.ZHM.TakeDamage(ShotDamage * ZombieHealthManager.DamageUpgrade * (1 + WC.No_Of_Pellets));
        }
    }

    public void Jumping() {
        if (!isJump && IsPlayerAlive) {
            isJump = true;
            jumpTimer = 0;
        }
    }

    /// <summary>A close hit on the nearest zombie in front, stronger with each bayonet level.</summary>
    public void MilleAtacking() {
        ZombieController target = NearestZombieInFront(MeleeRange);
        if (target != null) {
            target.ZHM.TakeDamage(MeleeDamage * (1 + WC.BayonetUpgrade));
        }
    }

    ZombieController NearestZombieInFront(float range) {
        ZombieController nearest = null;
        float best = range;
        foreach (ZombieController zombie in ZombieParent.GetComponentsInChildren<ZombieController>()) {
            if (!zombie.IsOnGround()) {
                continue;
            }
            float dx = zombie.transform.position.x - transform.position.x;
            if ((FacingRight() ? dx : -dx) >= 0 && Mathf.Abs(dx) <= best) {
                best = Mathf.Abs(dx);
                nearest = zombie;
            }
        }
        return nearest;
    }
}
