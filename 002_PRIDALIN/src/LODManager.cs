/*
 * On start, clears the static IsIphone flag and turns on the main particle effects.
 */
using UnityEngine;

public class LODManager : MonoBehaviour {
  public GameObject MainParticles;
  public static bool IsIphone = false;
	void Start () {
    IsIphone = false;
    MainParticles.SetActive(true);
	}
}
