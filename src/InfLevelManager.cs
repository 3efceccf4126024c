/*
 * Sets up a level-select screen. If a bgm-tagged object exists, it starts the intro music loop and
 * applies the saved volume only when nothing is already playing. It also shows the saved total
 * cash.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfLevelManager : MonoBehaviour {
	public Text labelTotCash;

	private GameObject bgmObj;
	private float myVolBGM = 1f;

	void Start () {	
		bgmObj = GameObject.FindGameObjectWithTag ("bgm");		
		myVolBGM = PlayerPrefs.GetFloat ("PREFS_BGM_VOL", 1f);
		if(bgmObj) {
			if(!BGMManager.instance.isPlaying ()) {
				BGMManager.instance.SetVolume(myVolBGM);						
			}
			BGMManager.instance.PlayGameIntroLoop ();			
		}

		int totCash = PlayerPrefs.GetInt ("PREFS_TOT_CASH", 0);
		labelTotCash.text = totCash.ToString ();		
	}

	public void OnBackButtonClicked() {
		Application.LoadLevel ("SceneGarageLoading");
	}

	public void OnLevelSelected(int levelNum) {		
		// The chosen number is stored under PREFS_SEL_STAGE before the level-loading scene opens.
		PlayerPrefs.SetInt ("PREFS_SEL_STAGE", levelNum);		
		Application.LoadLevel ("SceneLevelLoading");	
	}
}
