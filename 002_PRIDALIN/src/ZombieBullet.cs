using UnityEngine;

/// <summary>
/// A shooter zombie's bullet from its pool: flies to the target it is given, hurts the player it
/// reaches unless shielded, and frees itself (inactive) on a hit or at the target.
/// </summary>
public class ZombieBullet : MonoBehaviour {
    public PlayerController PC;
    public float Speed = 8f;
    const float HitDistance = 0.5f;
    Vector3 target;
    bool isFlying;

    void ActivateBullet(Vector3 TargetPosition) {
        Fly(TargetPosition);
    }

    protected void Fly(Vector3 TargetPosition) {
        target = TargetPosition;
        isFlying = true;
    }

    void Update() {
        if (!isFlying || UIController.IsGamePaused) {
            return;
        }
        Vector3 way = target - transform.localPosition;
        transform.localPosition = way.magnitude <= Speed * Time.deltaTime ? target : transform.localPosition + way.normalized * Speed * Time.deltaTime;
        if (PC.IsPlayerAlive && Mathf.Abs(transform.position.x - PC.transform.position.x) < HitDistance) {
            if (!PlayerPowerPickUpManager.IsShielded) {
                PC.ChangeToWhite();
            }
            Free();
        } else if (transform.localPosition == target) {
            Free();
        }
    }

    void Free() {
        isFlying = false;
        gameObject.SetActive(false);
    }
}
