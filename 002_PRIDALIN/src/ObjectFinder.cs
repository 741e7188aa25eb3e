using UnityEngine;
using PRIDALIN;


public class ObjectFinder : MonoBehaviour {

	public TextMesh LevelNoAtUpgradeScreen;
	public TextMesh LevelNoAtPlayArea;
	public TextMesh EarnedCoinAtSplashScreen;
	public GameObject SoundButtonAtSplashScreen;
	// Use this for initialization
	void Start () 
	{
		// The search runs 0.1 seconds after Start rather than in Start itself.
		Invoke("FindTheObject",0.1f);
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	public void FindTheObject()
	{
		//FINDING LEVEL NO TEXT AT LEVEL SCREEN
			if(LevelNoAtUpgradeScreen == null){
				// FindObjectsOfType returns only active objects, so inactive ones are never found;
				// if several share the name, the last one wins.
				foreach (GameObject x in FindObjectsOfType(typeof(GameObject)))
				{
				if(x.name == "LevelTextUpgrade"){
					LevelNoAtUpgradeScreen = x.GetComponent<TextMesh>();
					}
				}
			}

 		// FINDING THE TOTAL EARNED AMOUNT OF COIN TEXT
 
		if(EarnedCoinAtSplashScreen == null){
			foreach (GameObject x in FindObjectsOfType(typeof(GameObject)))
			{
				if(x.name == "PointTextAtMainScreen"){
					// The coin text is filled only when first found and is not refreshed
					// afterwards.
					EarnedCoinAtSplashScreen = x.GetComponent<TextMesh>();
					int NewPoint =0;
 					PlayerPrefsX.GetInt("TotalEarnedPoints",out NewPoint);


					EarnedCoinAtSplashScreen.text = NewPoint.ToString();
 				}
			}
		}	

		if(SoundButtonAtSplashScreen == null){
			foreach (GameObject x in FindObjectsOfType(typeof(GameObject)))
			{
				if(x.name == "SoundLableMainScreen"){
				 	SoundButtonAtSplashScreen = x;


				}
			}
		}	
		}
}
