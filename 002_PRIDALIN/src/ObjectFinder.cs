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
				foreach (GameObject go in FindObjectsOfType(typeof(GameObject)))
				{
				if(go.name == "LevelTextUpgrade"){
					LevelNoAtUpgradeScreen = go.GetComponent<TextMesh>();
					}
				}
			}

 		// FINDING THE TOTAL EARNED AMOUNT OF COIN TEXT
 
		if(EarnedCoinAtSplashScreen == null){
			foreach (GameObject go in FindObjectsOfType(typeof(GameObject)))
			{
				if(go.name == "PointTextAtMainScreen"){
					// The coin text is filled only when first found and is not refreshed
					// afterwards.
					EarnedCoinAtSplashScreen = go.GetComponent<TextMesh>();
					int TotalEarnedPoints =0;
 					PlayerPrefsX.GetInt("TotalEarnedPoints",out TotalEarnedPoints);


					EarnedCoinAtSplashScreen.text = TotalEarnedPoints.ToString();
 				}
			}
		}	

		if(SoundButtonAtSplashScreen == null){
			foreach (GameObject go in FindObjectsOfType(typeof(GameObject)))
			{
				if(go.name == "SoundLableMainScreen"){
				 	SoundButtonAtSplashScreen = go;


				}
			}
		}	
		}
}
