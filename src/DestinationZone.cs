using UnityEngine;

/// <summary>
/// Sits on a "Destination"-tagged trigger. Passengers and goods bound for destiName are dropped here.
/// </summary>
public class DestinationZone : MonoBehaviour {
	public enum DestinationName {
		Hotel,
		Hospital
	}

	public DestinationName destiName;
	public Transform unloadPoint;

	public Transform GetUnloadPoint(){
		return unloadPoint;
	}
}
