/*
 * Drives one roadside passenger. It waits a second to find the player vehicle, then faces it,
 * boards when the vehicle touches its trigger and seats are free, and later gets out, walks toward
 * the vehicle's TargetPos and is destroyed. Boarding and exit are coroutines that make the vehicle
 * kinematic and switch on its pickup camera, opening and closing the door around a 1.2 s
 * animation. PassengerManager holds the count and seat order, and GameSimulationManager is told of
 * each drop-off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class VehPassenger : MonoBehaviour {
	PassengerManager passengerManager;
	GameObject playerPickupVeh;
	Animation myAnim;
	public GameObject myGlow;
	bool isDropped;
	SphereCollider spCollider;
	public DestinationZone.DestinationName myDestination;
	Transform target;
	GameSimulationManager gameManager;
	public int dressId = 1;
	public GameObject myBody;
	public Material[] myDresses;
	MyVehicleProp myVehProp;
	bool isPickupEligibe;
	/// <summary>
	/// Starts true so that Update and OnTriggerEnter ignore the vehicle until InitDelay has found
	/// it; it is set to true again once boarding begins.
	/// </summary>
	bool isGetInTriggered = true;
	//INIT
	void Start(){
		isDropped = false;
		passengerManager = GameObject.FindGameObjectWithTag ("AutoM").GetComponent<PassengerManager>();
		gameManager = GameObject.FindGameObjectWithTag ("SimulM").GetComponent<GameSimulationManager>();
		myAnim = GetComponent<Animation> ();
		spCollider = GetComponent<SphereCollider> ();
		// dressId is 1-based: a value of 1 picks myDresses[0].
		myBody.GetComponent<Renderer> ().material = myDresses [dressId - 1];
		StartCoroutine(InitDelay());
	}

	void SetMyDestination(){
		// The int range excludes 30, so destId is 0 to 29. The five values 7 to 11 give Hospital
		// and every other value gives Hotel.
		int destId = Random.Range (0,30);
		if (destId > 0 && destId <= 6) {
			myDestination = DestinationZone.DestinationName.Hotel;
		} else if (destId > 6 && destId <= 11) {
			myDestination = DestinationZone.DestinationName.Hospital;
		} else {
			myDestination = DestinationZone.DestinationName.Hotel;
		}
	}

	void Update(){
		//Auto Look At
		if(!isGetInTriggered && IsPassengerVehicle())
		LookAuto ();

		//Dropped Walk
		if (isDropped) {
			WalkToWardTarget ();
		}
	}

	//Called by;
	//Start
	IEnumerator InitDelay(){
		yield return new WaitForSeconds (1f);
		playerPickupVeh = GameObject.FindGameObjectWithTag ("Player");
		myVehProp = playerPickupVeh.GetComponent<MyVehicleProp> ();
		isGetInTriggered = false;
	}

	//Call By;
	//Update, OnTriggerEnter
	bool IsPassengerVehicle(){
		if (myVehProp.vehicleType == MyVehicleProp.VehicleType.Auto ||
			myVehProp.vehicleType == MyVehicleProp.VehicleType.Taxi ||
			myVehProp.vehicleType == MyVehicleProp.VehicleType.Bus) {
			return true;
		} else {
			return false;
		}
	}

	//Update
	void LookAuto(){
		if (playerPickupVeh) {
			Vector3 relativePos = playerPickupVeh.transform.position - transform.position;
			// Dropping y keeps the passenger upright while it turns toward the vehicle.
			Quaternion rotation = Quaternion.LookRotation(new Vector3(relativePos.x, 0, relativePos.z));
			transform.rotation = rotation;
		}
	}

	//Called by
	//IONTRIGGERENTER
	void OnTriggerEnter(Collider col){
		// The count is read before the tag check; the passenger counts as soon as it starts boarding.
		int curPassengerCnt = passengerManager.GetPassengerCount();
		// Until InitDelay has found the vehicle, or while boarding, a touch is ignored.
		if (col.CompareTag ("Player") && !isGetInTriggered) {
			if (IsPassengerVehicle())	{
				if (curPassengerCnt < PassengerManager.maxPassengers) {
					//Init
					isGetInTriggered = true;
					//Parent Disable
					myGlow.SetActive (false);
					//Callback PassManager
					passengerManager.IncrementPassengerCount(this.gameObject);

					//Coroutine Get In concern
					StartCoroutine (PassengerEntry (System.Array.IndexOf (passengerManager.passengers, gameObject)));
				}
			} else {
				Debug.Log ("Run Away!!!");
			}
		}
	}

	void OpenVehDoor(){
		if (playerPickupVeh.GetComponent<MyVehicleProp>().vehDoor) {
			playerPickupVeh.GetComponent<MyVehicleProp>().vehDoor.transform.localEulerAngles = new Vector3 (0, 50, 0);
		}
	}


	void CloseVehDoor(){
		if (playerPickupVeh.GetComponent<MyVehicleProp>().vehDoor) {
			playerPickupVeh.GetComponent<MyVehicleProp>().vehDoor.transform.localEulerAngles = new Vector3 (0, 0, 0);
		}
	}

	IEnumerator PassengerEntry(int pCnt){
		OpenVehDoor ();
		playerPickupVeh.GetComponent<PickupVehicle> ().pickupCam.SetActive (true);
		playerPickupVeh.GetComponent<Rigidbody> ().isKinematic = true;
		Transform entryPos = playerPickupVeh.transform.Find("EnterPos");
		transform.position = entryPos.position;
		transform.rotation = entryPos.rotation;
		spCollider.enabled = false;

		myAnim.CrossFade ("auto_get_in");
		yield return new WaitForSeconds (1.2f);
		CloseVehDoor ();
		Transform seatPos =  playerPickupVeh.transform.Find ("SP"+(pCnt+1));
		// Parenting to the seat makes the passenger ride along with the vehicle.
		transform.parent = seatPos;
		transform.position = seatPos.position;
		transform.rotation = seatPos.rotation;
		//Anim - idle sitting
		myAnim.CrossFade ("auto_sit_idle");
		// Vehicle physics and the normal camera return only after the 1.2 s get-in, so the vehicle
		// stays put while the passenger boards.
		playerPickupVeh.GetComponent<Rigidbody> ().isKinematic = false;
		playerPickupVeh.GetComponent<PickupVehicle> ().pickupCam.SetActive (false);
	}

	public void GetDown(DestinationZone.DestinationName destiName){
			StartCoroutine (PassengerExit ());
	}

	IEnumerator PassengerExit(){
		OpenVehDoor ();
		playerPickupVeh.GetComponent<PickupVehicle> ().pickupCam.SetActive (true);
		playerPickupVeh.GetComponent<Rigidbody> ().isKinematic = true;
		Transform exitPos = playerPickupVeh.transform.Find("ExitPos");
		transform.position = exitPos.position;
		transform.rotation = exitPos.rotation;
		//Anim
		myAnim.CrossFade ("auto_get_out");
		yield return new WaitForSeconds (1.2f);
		CloseVehDoor ();
		// Unparented so the vehicle no longer carries the passenger once it has stepped out.
		transform.parent = null;
		//Callback PassManager
		passengerManager.DecrementPassengerCount(this.gameObject);
		gameManager.IncrementPassengersDroppedCnt ();
		playerPickupVeh.GetComponent<Rigidbody> ().isKinematic = false;
		playerPickupVeh.GetComponent<PickupVehicle> ().pickupCam.SetActive (false);
		// TargetPos is a child of the vehicle, so the walk target moves if the vehicle drives off.
		target = playerPickupVeh.transform.Find ("TargetPos");
		// The passenger is removed 3 s after stepping out, whether or not it has reached the
		// target.
		StartCoroutine (AutoDestroy ());
		isDropped = true;
	}

	public void WalkToWardTarget(){
		//Normal Vect
		transform.position = Vector3.MoveTowards(transform.position, target.position, Time.deltaTime * 1f);
		//Anim
		myAnim.CrossFade ("game_walk1");
		//Look At Target
		Vector3 relativePos = target.position - transform.position;
		Quaternion rotation = Quaternion.LookRotation(new Vector3(relativePos.x, 0, relativePos.z));
		transform.rotation = rotation;
	}

	IEnumerator AutoDestroy(){
		yield return new WaitForSeconds (3f);
		Destroy (this.gameObject);
	}
}
