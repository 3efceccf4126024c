/*
 * Scrolls a UI rect upward at 150 units per second and jumps it back to initYPos once it passes
 * endYPos, so the credits repeat.
 */
using UnityEngine;

public class CreditsLoop : MonoBehaviour {
	Vector3 initPos;
	public float initYPos=-200f;
	public float endYPos=1100f;

	float speed = 150f;

	//INIT
	// Use this for initialization
	void Start () {
		initPos = new Vector3 (0, initYPos, 0);
		gameObject.GetComponent<RectTransform>().localPosition = initPos;
	}

	void OnEnable() {
		gameObject.GetComponent<RectTransform>().localPosition = initPos;
	}

	//UPDATE
	// Update is called once per frame
	void FixedUpdate () {

		// With the defaults one pass covers 1300 units, about 8.7 s.
		if (gameObject.GetComponent<RectTransform>().localPosition.y > endYPos) {
			gameObject.GetComponent<RectTransform>().localPosition = initPos;
		}
		gameObject.GetComponent<RectTransform> ().Translate (Vector3.up * Time.fixedDeltaTime * speed);
	}
}
