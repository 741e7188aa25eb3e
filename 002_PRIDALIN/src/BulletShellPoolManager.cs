/*
 * Pool of shell particle objects: ActivateBulletShellFromPool places the first inactive one at
 * SpawnPosition plus OffSet, activates it and sends ShowBulletShell. If every entry is active,
 * nothing spawns.
 */
using UnityEngine;

public class BulletShellPoolManager : MonoBehaviour {
	public GameObject[] ParticleArray;
	public Vector3 OffSet;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {	
	}
	public void ActivateBulletShellFromPool(Vector3 SpawnPosition){
		for (int i = 0; i < ParticleArray.Length; i++) {
			if (!ParticleArray [i].activeSelf) {
				ParticleArray [i].transform.localPosition = SpawnPosition + OffSet;
				ParticleArray [i].SetActive (true);
				ParticleArray [i].SendMessage ("ShowBulletShell");
				break;
			}
		}
	}
}
