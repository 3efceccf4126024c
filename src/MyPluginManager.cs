/*
 * Keeps one persistent plugin object that passes placement ids to the ads SDK and events to
 * analytics and runs purchases. InAppPurchaseItem writes the unlock flags to PlayerPrefs only
 * after the store answers paid, then refreshes whichever of the level or garage managers is open
 * in the current scene.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;

/// <summary>
/// The persistent "plug" object: ads, analytics and in-app purchases.
/// </summary>
public class MyPluginManager : MonoBehaviour {
	public static MyPluginManager instance;
	public string bannerPlacement = "banner";
	public string interstitialPlacement = "video";
	public string rewardedPlacement = "rewardedVideo";

	//INIT
	void Awake(){
		// The first instance is kept and survives scene loads; any later copy, such as one from
		// loading the splash scene again, destroys its whole object.
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Destroy (gameObject);
			return;
		}
		DontDestroyOnLoad (this);
	}

	//ADS
	public void BannerShow(){
		Advertisement.Banner.Show (bannerPlacement);
	}

	public void BannerHide(){
		Advertisement.Banner.Hide ();
	}

	public void StartInterstitialAd(){
		Advertisement.Show (interstitialPlacement);
	}

	public void LoadRewardedVideoAd(){
		Advertisement.Load (rewardedPlacement);
	}

	//ANALYTICS
	public void GoogleAnalyticsTrackThisEvent(string category, string action, string label){
		Analytics.LogEvent (category, action, label);
	}

	//IAP
	public void InAppPurchaseItem(string productId){
		// Nothing unlocks unless the store answers paid.
		if (!Store.Purchase (productId)) {
			Debug.Log ("Purchase of " + productId + " not paid: nothing unlocked");
			return;
		}

		// A product id matching neither branch is paid for but unlocks nothing.
		if (productId == "iap_unlock_all") {
			PlayerPrefs.SetInt (GameData.PREFS_IAP_UNLOCK_ALL_LEVELS, 1);
			PlayerPrefs.SetInt ("PREFS_ALL_LEVELS_COMPLETED", 1);
			// Every level is stored as unlocked in one array of TOTAL_LEVELS entries.
			PlayerPrefsX.SetBoolArray ("PREFS_LEVELS_UNLOCKSTATUS", AllUnlocked (LevelManager.TOTAL_LEVELS));
			LevelManager levelManager = FindObjectOfType<LevelManager> ();
			if (levelManager) {
				levelManager.RefreshLevels ();
			}
		} else if (productId == "iap_unlock_allveh") {
			PlayerPrefs.SetInt (GameData.PREFS_IAP_UNLOCK_ALL_VEHICLES, 1);
			PlayerPrefsX.SetBoolArray (GameData.PREFS_VEH_UNLOCKEDSTATUS, AllUnlocked (SimGarageManager.TOTAL_VEHICLES));
			SimGarageManager garageManager = FindObjectOfType<SimGarageManager> ();
			if (garageManager) {
				garageManager.RefreshUnlockAll ();
			}
		}
	}

	/// <summary>
	/// Gives count entries all set to true: AllUnlocked(3) returns {true, true, true}.
	/// </summary>
	bool[] AllUnlocked(int count){
		bool[] status = new bool[count];
		for (int i = 0; i < count; i++) {
			status[i] = true;
		}
		return status;
	}
}
