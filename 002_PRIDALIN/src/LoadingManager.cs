/*
 * Loads the scene numbered by the static SceneIndex. For index 3 it first looks up "MainGunParent"
 * when none is assigned and keeps it alive across the load.
 */
using UnityEngine;

public class LoadingManager : MonoBehaviour {
  public static int SceneIndex = 0;
  public Transform MainWeaponParent;

  void Start() {
    if(!MainWeaponParent && SceneIndex == 3)
    {
      MainWeaponParent = GameObject.Find("MainGunParent").transform;
      DontDestroyOnLoad(MainWeaponParent);
    }
    Application.LoadLevel(SceneIndex);
  }
}
