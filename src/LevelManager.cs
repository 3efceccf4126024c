/*
 * Runs the level-select screen. Start hides the banner when a plug object exists, starts intro
 * music at the saved BGM volume, then draws the buttons through RefreshLevels. Unlock state is a
 * stored bool array read through PlayerPrefsX, with one entry per level.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour {
  public static int TOTAL_LEVELS = 15;
  
	public GameObject[] levelButtons;
	public Text labelTotCash;
	public Text LevelNo;

  public GameObject UnlockAllButton;
  
	private GameObject bgmObj;
	private GameObject plugObj;
  private float myVolBGM = 1f;

	void Start () {		
		bgmObj = GameObject.FindGameObjectWithTag ("bgm");		
		plugObj = GameObject.FindGameObjectWithTag ("plug");

    myVolBGM = PlayerPrefs.GetFloat ("PREFS_BGM_VOL", 1f);
    
    if(plugObj) {
      MyPluginManager.instance.BannerHide();
    }
    
		if(bgmObj) {
			if(!BGMManager.instance.isPlaying ()) {
				BGMManager.instance.SetVolume(myVolBGM);						
			}
			BGMManager.instance.PlayGameIntroLoop ();			
		}
    
    RefreshLevels();
	}

	public void OnBackButtonClicked() {
    Application.LoadLevel ("SceneGarageLoading");
	}

  public void OnLevelSelected(int levelNum) {
    bool[] levelStatus = PlayerPrefsX.GetBoolArray("PREFS_LEVELS_UNLOCKSTATUS");
    // levelNum counts from 1 while the array counts from 0, so level 1 checks index 0. A locked
    // level does nothing.
    if (levelStatus[levelNum-1]) {
      PlayerPrefs.SetInt(GameData.PREFS_CUR_LEVEL, levelNum);
      Application.LoadLevel("SceneLevelLoading");
    }
  }

  public void RefreshLevels()
  {
    // The unlock-all button is hidden once the purchase flag is stored as 1.
    if (PlayerPrefs.GetInt(GameData.PREFS_IAP_UNLOCK_ALL_LEVELS, 0) == 1) {
      UnlockAllButton.SetActive(false);
    }

    bool[] levelStatus = PlayerPrefsX.GetBoolArray("PREFS_LEVELS_UNLOCKSTATUS");
    // Assumes the stored array and levelButtons each hold at least TOTAL_LEVELS entries. An
    // unlocked button hides its lock and shows its number, e.g. index 4 shows 5.
    for (int i = 0; i < TOTAL_LEVELS; i++) {
      if (levelStatus[i]) {
        levelButtons[i].transform.Find("Image_Lock").gameObject.SetActive(false);
        GameObject levelText = levelButtons[i].transform.Find("Text").gameObject;
        levelText.SetActive(true);
        Text levelLabel = levelText.GetComponent<Text>();
        levelLabel.text = (i+1).ToString();
      }
      else {
        levelButtons[i].transform.Find("Image_Lock").gameObject.SetActive(true);
        GameObject levelText = levelButtons[i].transform.Find("Text").gameObject;
        levelText.SetActive(false);
      }
    }
    
    int totCash = PlayerPrefs.GetInt ("PREFS_TOT_CASH", 0);
    labelTotCash.text = totCash.ToString ();
    // The current level defaults to 1 when none is stored.
    LevelNo.text = PlayerPrefs.GetInt(GameData.PREFS_CUR_LEVEL, 1) + string.Empty;
  }

  public void OnUnlockAllButtonClicked()
  {
    if(plugObj) {
      // Only starts the purchase when the plugin object exists.
      MyPluginManager.instance.InAppPurchaseItem ("iap_unlock_all");
    }
  }
  
  public void OnMoreLevelsButtonClicked(string url)
  {
    Application.OpenURL (url);
  }
}
