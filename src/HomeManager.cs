/*
 * Runs the main menu. Start plays intro music and shows ads when their tagged helper objects
 * exist, restores saved volumes, seeds the level-unlock flags on first launch and highlights the
 * saved control scheme. The public methods are UI callbacks that toggle panels, open store links,
 * save settings to PlayerPrefs and pick the game mode before loading the garage loading scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements; //yg versi bawaan unity

public class HomeManager : MonoBehaviour
{
    public GameObject PanelExit;
    public GameObject PanelSettings;
    public GameObject PanelCredits;
    public GameObject PanelPurchase;

    public Slider sfxVolumeSlider, bgmVolumeSlider;
    public Button[] controlButtons;

    public GameObject bgmObj, sfxObj;
    /// <summary>
    /// Found by the "plug" tag in Start; when it is absent, the ad, purchase and analytics calls on
    /// MyPluginManager in this class are skipped.
    /// </summary>
    private GameObject plugObj;

    void Start()
    {
        bgmObj = GameObject.FindGameObjectWithTag("bgm");
        sfxObj = GameObject.FindGameObjectWithTag("sfx");
        plugObj = GameObject.FindGameObjectWithTag("plug");

        if (bgmObj)
        {
            // Starts the intro loop only when nothing is playing, so coming back to the menu does
            // not restart music that is already running.
            if (!BGMManager.instance.isPlaying())
            {
                BGMManager.instance.PlayGameIntroLoop();
            }
        }

        if (plugObj)
        {
            MyPluginManager.instance.BannerShow();
            MyPluginManager.instance.StartInterstitialAd();
        }

        // Both sliders fall back to full volume, 1.0, until SFXVolumeChange or BGMVolumeChange has
        // saved a value.
        sfxVolumeSlider.value = PlayerPrefs.GetFloat("PREFS_SFX_VOL", 1.0f);

        bgmVolumeSlider.value = PlayerPrefs.GetFloat("PREFS_BGM_VOL", 1.0f);

        //LevelManager
        int isFirstTime = PlayerPrefs.GetInt("PREFS_LEVELS_FIRSTTIME", 0);
        // Runs until the flag below is saved. Only level 0 is marked unlocked, and the array
        // length comes from LevelManager.TOTAL_LEVELS, so it must be at least 1. The flag is
        // written after the array, so later launches skip this block.
        if (isFirstTime == 0)
        {
            //default value
            bool[] defaultValue = new bool[LevelManager.TOTAL_LEVELS];
            defaultValue[0] = true;
            for (int i = 1; i < LevelManager.TOTAL_LEVELS; i++)
            {
                defaultValue[i] = false;
            }

            //save
            PlayerPrefsX.SetBoolArray("PREFS_LEVELS_UNLOCKSTATUS", defaultValue);
            PlayerPrefs.SetInt("PREFS_LEVELS_FIRSTTIME", 1);
        }

        HighLightCurrentControl(controlButtons);
    }

    void Update()
    {
        // GetKey is true on every frame the key is held, so the exit panel keeps being shown
        // during that time; quitting still needs the Yes button.
        if (Input.GetKey(KeyCode.Escape))
        {
            OnExitButtonClicked();
        }
    }

    public void OnRateButtonClicked()
    {
        Application.OpenURL("market://details?id=" + Application.identifier);
    }

    public void OnExitButtonClicked()
    {
        PanelExit.SetActive(true);
    }

    public void OnExitYesButtonClicked()
    {
        Application.Quit();
    }

    public void OnExitNoButtonClicked()
    {
        PanelExit.SetActive(false);
    }

    public void OnSettingsButtonClicked()
    {
        PanelSettings.SetActive(true);
    }

    public void OnSettingsCloseButtonClicked()
    {
        PanelSettings.SetActive(false);
    }

    public void OnCreditsButtonClicked()
    {
        PanelCredits.SetActive(true);
    }

    public void OnCreditsCloseButtonClicked()
    {
        PanelCredits.SetActive(false);
    }

    public void OnNoUnlockButtonClicked()
    {
        PanelPurchase.SetActive(false);
    }

    public void OnYesUnlockButtonClicked()
    {
        // The purchase is requested only when the plugin object exists, but the panel closes
        // either way.
        if (plugObj)
        {
            MyPluginManager.instance.InAppPurchaseItem("iap_unlock_all");
        }
        PanelPurchase.SetActive(false);
    }

    public void OnMoreGamesButtonClicked()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=DEVELOPER_ID");
    }

    public void OnAdGameButtonClicked(string url)
    {
        Application.OpenURL(url);

        if (plugObj)
        {
            MyPluginManager.instance.GoogleAnalyticsTrackThisEvent("APP INSTALL", url, "success");
        }
    }

    public void LoadGarage(int mode)
    {
        // Mode 1 always proceeds. Mode 2 proceeds only once PREFS_ALL_LEVELS_COMPLETED is 1 and
        // otherwise shows the purchase panel. Any other mode does nothing. The saved mode is the
        // value LevelLoader reads to choose the scene.
        if (mode == 1)
        {
            PlayerPrefs.SetInt("PREFS_SELECTED_GAMEMODE", mode);
            Application.LoadLevel("SceneGarageLoading");
        }
        else if (mode == 2)
        {
            int isCompleted = PlayerPrefs.GetInt("PREFS_ALL_LEVELS_COMPLETED", 0);
            if (isCompleted == 1)
            {
                PlayerPrefs.SetInt("PREFS_SELECTED_GAMEMODE", mode);
                Application.LoadLevel("SceneGarageLoading");
            }
            else
            {
                //show panel unlock
                PanelPurchase.SetActive(true);
            }
        }
    }

    public void SetPlayerControl(int ctrlID)
    {
        if (sfxObj) { SFXManager.instance.PlayButton(); }
        PlayerPrefs.SetInt(GameData.PREFS_PLAYER_CONTROL_SIMUL, ctrlID);
        HighLightCurrentControl(controlButtons);
    }

    /// <summary>
    /// Control IDs are 1-based while button indices start at 0, so ID 2 turns controlButtons[1]
    /// green and every other button white.
    /// </summary>
    void HighLightCurrentControl(Button[] controlButtons)
    {
        int ctrlID = PlayerPrefs.GetInt(GameData.PREFS_PLAYER_CONTROL_SIMUL, GameData.CONTROL_TOUCH_ID);
        for (int i = 0; i < controlButtons.Length; i++)
        {
            if (i == (ctrlID - 1))
            {
                controlButtons[i].image.color = Color.green;
            }
            else
            {
                controlButtons[i].image.color = Color.white;
            }
        }
    }

    public void SFXVolumeChange()
    {
        if (sfxObj) { SFXManager.instance.SetVolume(sfxVolumeSlider.value); }
        // Saved under the same key Start reads back, so the slider position carries over between
        // sessions.
        PlayerPrefs.SetFloat("PREFS_SFX_VOL", sfxVolumeSlider.value);
    }

    public void BGMVolumeChange()
    {
        if (bgmObj) { BGMManager.instance.SetVolume(bgmVolumeSlider.value); }
        PlayerPrefs.SetFloat("PREFS_BGM_VOL", bgmVolumeSlider.value);
    }
}
