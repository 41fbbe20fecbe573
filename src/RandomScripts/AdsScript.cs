/*
 * Counts finished rounds reported through AddCount and, on every third one, shows the rewarded
 * video placement if it is ready. The counter resets even when no ad is shown. A fully watched ad
 * sends the player to MainMenu.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class AdsScript : MonoBehaviour {

	private int p_count;
	private string p_gameID = "YOUR_UNITY_ADS_GAME_ID";
	private string p_placementID = "rewardedVideo";
	
	// Use this for initialization
	void Start () {
		p_count = 0;

		if (Advertisement.isSupported) {
			// The second argument turns on test mode.
			Advertisement.Initialize(p_gameID, true);
		}
	}
	
	public void AddCount() {
		p_count++;
		if (p_count >= 3) {
			p_count = 0;
			if (Advertisement.IsReady(p_placementID)) {
				var options = new ShowOptions { resultCallback = HandleShowResult };
				Advertisement.Show(p_placementID, options);
			}
		}
	}

	private void HandleShowResult(ShowResult result) {
		if (result == ShowResult.Finished) {

			SceneManager.LoadScene("MainMenu");
		}
		else if (result == ShowResult.Skipped) {
		}
		else if (result == ShowResult.Failed) {
		}
	}

	// Update is called once per frame
	void Update () {
	}
}
