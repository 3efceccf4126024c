/*
 * Keeps the screen awake and plays a splash sequence in one coroutine. The first image fades in
 * and out, optional intro music starts, an optional second image does the same, and then LevelName
 * is loaded.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class SplashScript : MonoBehaviour
{
    public CanvasGroup imgSplash1;
    public CanvasGroup imgSplash2;

    public string LevelName;

    public float Delay = 1.5f;
    public bool playIntroMusic;

    private GameObject bgmObj;

    void Awake()
    {
        imgSplash1.alpha = 0;
        // Both images start hidden. The second image is optional, and all of its steps are skipped
        // when it is unassigned.
        if (imgSplash2) { imgSplash2.alpha = 0; }

        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        bgmObj = GameObject.FindGameObjectWithTag("bgm");
    }

    void Start()
    {
        StartCoroutine(SplashAndLoadGame());
    }

    IEnumerator SplashAndLoadGame()
    {
        yield return new WaitForSeconds(0.5f);

        // Alpha tracks elapsed seconds, so it reaches 1 after one second, yet this loop runs for
        // Delay seconds; with the default of 1.5 it lasts 1.5 seconds.
        for (float fadeInTime = 0; fadeInTime < Delay; fadeInTime += Time.deltaTime)
        {
            imgSplash1.alpha = fadeInTime;
            yield return null;
        }

        //wait for you delay
        yield return new WaitForSeconds(Delay);

        // Fade-outs always take about one second, whatever Delay is set to.
        for (float fadeOutTime = 1; fadeOutTime > 0; fadeOutTime -= Time.deltaTime)
        {
            imgSplash1.alpha = fadeOutTime;
            yield return null;
        }

        yield return new WaitForSeconds(0.5f);

        if (bgmObj && playIntroMusic)
        {
            BGMManager.instance.PlayGameIntroOnce();
        }

        if (imgSplash2)
        {
            for (float fadeInTime = 0; fadeInTime < 1; fadeInTime += Time.deltaTime)
            {
                imgSplash2.alpha = fadeInTime;
                yield return null;
            }

            //wait for you delay
            yield return new WaitForSeconds(Delay);

            for (float fadeOutTime = 1; fadeOutTime > 0; fadeOutTime -= Time.deltaTime)
            {
                imgSplash2.alpha = fadeOutTime;
                yield return null;
            }

            yield return new WaitForSeconds(1f);
        }

        Application.LoadLevel(LevelName);
    }
}
