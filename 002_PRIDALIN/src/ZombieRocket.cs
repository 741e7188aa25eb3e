using UnityEngine;

/// <summary>
/// A shooter zombie's rocket from its pool; it flies and hits as a bullet does.
/// </summary>
public class ZombieRocket : ZombieBullet {

    void ActivateRocket(Vector3 TargetPosition) {
        Fly(TargetPosition);
    }
}
