using UnityEngine;

/// <summary>
/// Switches the game scene between its upgrade screen and its play area, and leaves the scene
/// through the loading scene (build index 2): to the main screen (1) or to a fresh game scene (3).
/// </summary>
public class GameControllerX : MonoBehaviour {

	/// <summary>
	/// Root of the play area, inactive while the upgrade screen shows. Enabling it starts the
	/// countdown (CountDownTime) and applies the upgrades (UpgradeInPlayArea).
	/// </summary>
	public GameObject PlayArea;

	public void StartTheGame () {
		PlayArea.SetActive(true);
		// The gun moves from the upgrade screen into the play area.
		PlayArea.BroadcastMessage("GunSwitching", "PlayaArea");
	}

	public void GotoSplashScreen () {
		LoadingManager.SceneIndex = 1;
		Application.LoadLevel(2);
	}

	/// <summary>
	/// The exit confirmed on the pause screen: "Home" goes to the main screen, "Menu" to the
	/// upgrade screen of a freshly loaded game scene.
	/// </summary>
	public void GoToUpgradeScreenFromPauseScreen () {
		if (UIController.InputCommand == "Home") {
			GotoSplashScreen();
			return;
		}
		LoadingManager.SceneIndex = 3;
		Application.LoadLevel(2);
	}
}
