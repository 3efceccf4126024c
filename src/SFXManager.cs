/*
 * Keeps one persistent sound-effect player: Awake keeps the first instance and restores
 * PREFS_SFX_VOL, which defaults to 1 when unset, and each play swaps the clip on the one shared
 * AudioSource, so a new effect cuts off the current one.
 */
using UnityEngine;

public class SFXManager : MonoBehaviour {
	public static SFXManager instance;
	public AudioClip ButtonClip;
	public AudioClip CrashClip;

	float myVol = 1f;

	//INIT
	void Awake(){
		//LAZY SINGELTON
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Destroy (gameObject);
			return;
		}

		DontDestroyOnLoad (this);
		myVol = PlayerPrefs.GetFloat("PREFS_SFX_VOL", 1f);
		SetVolume (myVol);
	}

	//PUBLIC class methods
	public void PlayButton(){
		PlayClip (ButtonClip);
	}

	public void PlayCrashSound(){
		PlayClip (CrashClip);
	}

	void PlayClip(AudioClip clip){
		GetComponent<AudioSource> ().clip = clip;
		GetComponent<AudioSource> ().loop = false;
		GetComponent<AudioSource> ().volume = myVol;
		GetComponent<AudioSource> ().Play ();
	}

	public void SetVolume(float vol){
		GetComponent<AudioSource> ().volume = vol;
		myVol = vol;
	}
}
