/*
 * Any collider entering this trigger swaps the player camera for the jump camera.
 */
using UnityEngine;

public class JumpTriggerEnter : MonoBehaviour {
	public GameObject JumpCam;
	public GameObject PlayerCam;
	
	private void OnTriggerEnter(Collider col)
	{
		JumpCam.SetActive(true);
		PlayerCam.SetActive(false);
	}
}
