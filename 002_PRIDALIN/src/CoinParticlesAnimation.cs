/*
 * Receives the pool's messages for one coin burst. PlayCoinExplosionAnimation shows each coin,
 * animates it toward the TargetCoins entry at the same index with a random 0 to 0.3 value, and
 * sends it StartDistanceCalculation. ResetUncollectedCoin moves every coin back to
 * CoinInitialPosition.
 */
using UnityEngine;
using PRIDALIN;

public class CoinParticlesAnimation : MonoBehaviour {
	public GameObject[] Coins;
	public GameObject[] TargetCoins;
	public GameObject CoinInitialPosition;
	public PRIDALINAnimationCurve ExplosionCurve;
	// Use this for initialization
	void Start () {
	}
	
	void PlayCoinExplosionAnimation () {
		for(int i =0; i<Coins.Length;i++){
			Coins[i].SetActive(true);
			Animation2D.DoAnimate(
				Coins[i].transform,
				TargetCoins[i].transform.localPosition,
				Animation2D.AnimationMode.LocalPosition,false,
				Random.Range(0,0.3f),ExplosionCurve, 0.4f, new Vector3(1,1,1));
			Coins[i].SendMessage("StartDistanceCalculation");
		}
	}
	void ResetUncollectedCoin(){
		for(int i =0; i<Coins.Length;i++){
			Coins[i].transform.localPosition = CoinInitialPosition.transform.localPosition;
			Coins[i].SetActive(true);
		}
	}
}
