/*
 * Any collider entering this trigger swaps back from the jump camera to the player camera.
 */
using UnityEngine;

public class JumpTriggerExit : MonoBehaviour {
	public GameObject JumpCam;
	public GameObject PlayerCam;
	
	private void OnTriggerEnter(Collider col)
	{
		JumpCam.SetActive(false);
		PlayerCam.SetActive(true);
	}
}
