/*
 * Fills a loading bar over loadingTime seconds, then loads the scene named in levelName; the
 * 2-second default advances the bar by 0.5 per second.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadThisScene : MonoBehaviour
{
    public string levelName;
    public Slider pbLoadingBar;
    public float loadingTime = 2.0f;



    void Start()
    {
        Time.timeScale = 1;
        pbLoadingBar.value = 0;
    }

    void Update()
    {
        if (pbLoadingBar.value <= 1f)
        {
            pbLoadingBar.value += ((1f / loadingTime) * Time.deltaTime);
        }

        if (pbLoadingBar.value == 1f)
        {
            Application.LoadLevel(levelName);
        }
    }
}
