/*
 * Pool of coin-burst objects: ActivateCoinParticleFromPool activates the first inactive one at
 * SpawnPosition and sends PlayCoinExplosionAnimation, and does nothing if all are active.
 * ResetUnCollectedCoins sends ResetUncollectedCoin to every active entry, then deactivates it.
 */
using UnityEngine;

public class CoinParticleManager : MonoBehaviour
{
	public GameObject[] CoinParticles;
	
	// Use this for initialization
	public void Start ()
	{	
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	public void ActivateCoinParticleFromPool (Vector3 SpawnPosition)
	{
		for (int i = 0; i < CoinParticles.Length; i++) {
			if (!CoinParticles [i].activeSelf) {
				CoinParticles [i].transform.localPosition = SpawnPosition;
				CoinParticles [i].SetActive (true);
				CoinParticles [i].SendMessage ("PlayCoinExplosionAnimation");
				break;
			}
		}
	}
	public void ResetUnCollectedCoins(){
		for (int i = 0; i < CoinParticles.Length; i++) {
			if (CoinParticles [i].activeSelf) {
				CoinParticles[i].SendMessage("ResetUncollectedCoin");	
				CoinParticles [i].SetActive (false);
			}
		}
	}
}
