/*
 * Fills a loading bar over loadingTime seconds, then loads a level scene chosen from the saved
 * game mode and stage.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelLoader : MonoBehaviour
{
    public Slider pbLoadingBar;

    private GameObject plugObj;
    private float loadingTime = 2.0f;

    void Awake()
    {
        plugObj = GameObject.FindGameObjectWithTag("plug");
    }

    void Start()
    {
        // Resets the time scale because the bar advances by Time.deltaTime, which stays zero while
        // the scale is 0.
        Time.timeScale = 1;
        pbLoadingBar.value = 0;

        if (plugObj)
        {
            MyPluginManager.instance.BannerShow();
        }
    }

    void Update()
    {
        if (pbLoadingBar.value <= 1f)
        {
            pbLoadingBar.value += ((1f / loadingTime) * Time.deltaTime);
        }

        int mode = PlayerPrefs.GetInt("PREFS_SELECTED_GAMEMODE", 1);
        if (pbLoadingBar.value == 1f)
        {
            // Mode 1 with stage 3, for example, loads "ORA_SceneLevel3". Mode 2 reads
            // PREFS_SEL_STAGE and uses the "SceneInfStage" prefix instead.
            if (mode == 1)
            {
                //simulation
                int stage = PlayerPrefs.GetInt(GameData.PREFS_CUR_LEVEL, 1);
                Application.LoadLevel("ORA_SceneLevel" + stage);
            }
            else if (mode == 2)
            {
                int stage = PlayerPrefs.GetInt("PREFS_SEL_STAGE", 1);
                Application.LoadLevel("SceneInfStage" + stage);
            }
        }
    }
}
