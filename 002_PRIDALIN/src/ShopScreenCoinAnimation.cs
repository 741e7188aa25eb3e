using UnityEngine;

/// <summary>
/// Starts the shop coin frame animation once on load.
/// </summary>
public class ShopScreenCoinAnimation : MonoBehaviour {

	public PRIDALIN.FramesAnimation CoinFrames;
	// Use this for initialization
	void Start () 
	{
		CoinFrames.StartAnimation ();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
