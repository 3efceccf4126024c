/*
 * Keeps one music player alive across scene loads and switches its single AudioSource between
 * intro, challenge, endless-race and result clips. Awake keeps the first instance, destroys later
 * copies, restores the saved volume and, after a 0.1 s coroutine delay, starts the looping intro.
 * Every Play method obeys the saved music switch and reapplies the cached volume, so volume
 * changes must go through SetVolume to survive a clip change.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;

public class BGMManager : MonoBehaviour {
	public static BGMManager instance;
	public AudioClip GameintroClip;
	public AudioClip GameintroLoopClip;
	public AudioClip ChallengesLoopClip;
	public AudioClip InfRaceLoopClip;
	public AudioClip ResultClip;

	/// <summary>
	/// Cached volume that every Play method copies onto the AudioSource; it stays in step with the
	/// source only when SetVolume is used.
	/// </summary>
	float myVol = 1f;

	//INIT
	void Awake(){
		//LAZY SINGELTON
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			// The scene was loaded again: the first manager keeps playing, this copy goes.
			Destroy (gameObject);
			return;
		}

		// Keeps the music running through scene changes; together with the instance check above,
		// only one manager survives.
		DontDestroyOnLoad (this);
		myVol = PlayerPrefs.GetFloat("PREFS_BGM_VOL", 1f);
		SetVolume (myVol);

		StartCoroutine(MusicSeq());


	}

	private IEnumerator MusicSeq(){
		yield return new WaitForSeconds(0.1f);
		instance.PlayGameIntroLoop ();
	}

	//PUBLIC class methods
	public void PlayGameIntroOnce(){
		// The music switch defaults to 1 (on); when it is off nothing changes, so whatever clip is
		// already playing keeps playing.
		if (PlayerPrefs.GetInt (GameData.PREFS_MUSIC_STATE, 1) == 1) {
			GetComponent<AudioSource> ().clip = GameintroClip;
			GetComponent<AudioSource> ().loop = false;
			GetComponent<AudioSource> ().volume = myVol;
			GetComponent<AudioSource> ().Play ();
		}
	}

	public void PlayGameIntroLoop(){
		if (PlayerPrefs.GetInt (GameData.PREFS_MUSIC_STATE, 1) == 1) {
			GetComponent<AudioSource> ().clip = GameintroLoopClip;
			GetComponent<AudioSource> ().loop = true;
			GetComponent<AudioSource> ().volume = myVol;
			GetComponent<AudioSource> ().Play ();
		}
	}

	public void PlayInfRaceLoop(){
		if (PlayerPrefs.GetInt (GameData.PREFS_MUSIC_STATE, 1) == 1) {
			GetComponent<AudioSource> ().clip = InfRaceLoopClip;
			GetComponent<AudioSource> ().loop = true;
			GetComponent<AudioSource> ().volume = myVol;
			GetComponent<AudioSource> ().Play ();
		}
	}

	public void PlayChallengesLoop(){
		if (PlayerPrefs.GetInt (GameData.PREFS_MUSIC_STATE, 1) == 1) {
			GetComponent<AudioSource> ().clip = ChallengesLoopClip;
			GetComponent<AudioSource> ().loop = true;
			GetComponent<AudioSource> ().volume = myVol;
			GetComponent<AudioSource> ().Play ();
		}
	}

	public void PlayResultClip(){
		if (PlayerPrefs.GetInt (GameData.PREFS_MUSIC_STATE, 1) == 1) {
			GetComponent<AudioSource> ().clip = ResultClip;
			GetComponent<AudioSource> ().loop = false;
			GetComponent<AudioSource> ().volume = myVol;
			GetComponent<AudioSource> ().Play ();
		}
	}

	public void SetVolume(float vol){
		GetComponent<AudioSource> ().volume = vol;
		myVol = vol;
	}

	public void StopMusic(){
		GetComponent<AudioSource> ().Stop ();
	}

	/// <summary>
	/// After StopMusic this restarts the current clip from its start rather than resuming where it
	/// stopped.
	/// </summary>
	public void ContinueMusic(){
		GetComponent<AudioSource> ().Play ();
	}

	public bool isPlaying(){
		return GetComponent<AudioSource> ().isPlaying;
	}
}
