using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows the game's ads. Gameplay and Menu reach the scene's one instance through Instance, set when
/// it wakes.
/// </summary>
public class AdsManager : MonoBehaviour {
	public static AdsManager Instance;
	public string interstitialPlacement = "video";
	public string rewardedPlacement = "rewardedVideo";

	void Awake () {
		Instance = this;
	}

	public void ShowInterstitial () {
		Advertisement.Show (interstitialPlacement);
	}

	public void ShowUnityAdd () {
		Advertisement.Show (rewardedPlacement);
	}
}
