using UnityEngine;

public class DeleteAll : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Wipes all saved progress and settings as soon as this object loads.
		PlayerPrefs.DeleteAll ();
	}

}
