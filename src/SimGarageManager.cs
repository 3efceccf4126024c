/*
 * Runs the vehicle selection screen. It spawns the saved vehicle of the scene's vehicleType from
 * Resources, parks it for the orbit camera, and lets the player page through vehicles 1 to
 * TOTAL_VEHICLES, buy locked ones with saved cash, set volumes and pick a control scheme. Start
 * seeds the unlock array on the first visit before any vehicle is shown, because
 * LoadCurrentVehSpecs indexes that array by vehicle id. Cash, unlock flags, the chosen vehicle and
 * settings all live in PlayerPrefs, and OnNextButtonClicked saves the chosen id before leaving.
 */
using UnityEngine;
using UnityEngine.UI;

/*
Postcondition: Purpose of this class is to maintain vehicle selection scene
				1. Start() -> Set initial config based on PREFS
				2. LoadNextVeh / LoadPrevVeh -> switch vehicle
*/
public class SimGarageManager : MonoBehaviour {

	/// <summary>
	/// Vehicle ids run from 1 to this value and index TruckSpecs and the unlock array as id - 1, so
	/// both need at least this many entries.
	/// </summary>
	public static int TOTAL_VEHICLES = 3;

	public MyVehicleProp.VehicleType vehicleType;//Used for Auto/ Bus/ Truck
	public GameObject playerVehRef;
	public GameObject PanelUnlockPopup, PanelNotEnoughPopup, NextButton;
	public Text vehPrice;
	public Text labelUnlockAmt;
	public GameObject VehUnlockButton;//button "Unlock"
	public Text labelTotCash;
	public Text LevelNo;
	GameObject playerVeh;
	MyVehicleProp curVehProp;
	/// <summary>
	/// Id of the vehicle on show, 1-based.
	/// </summary>
	[SerializeField]private int currentVehId;
	int curItemCode=-1;
	GameObject bgmObj, sfxObj,plugObj;
	public GameObject UnlockAllButton;
	public bl_CameraOrbit OrbitCam;
	public GameObject[] TruckSpecs;
	//CONTROL PANEL
	public GameObject settingsPanel;
	public Slider sfxVolumeSlider, bgmVolumeSlider;
	public Button[] controlButtons;

	//INIT Methods
	private void Start () {
		///Refs to Managers
		bgmObj = GameObject.FindGameObjectWithTag ("bgm");
		sfxObj = GameObject.FindGameObjectWithTag ("sfx");
		plugObj = GameObject.FindGameObjectWithTag ("plug");
		if (plugObj)
			MyPluginManager.instance.BannerHide();
		//### VOLUME CONFIG init
		sfxVolumeSlider.value = PlayerPrefs.GetFloat("PREFS_SFX_VOL", 1f);
		bgmVolumeSlider.value = PlayerPrefs.GetFloat("PREFS_BGM_VOL", 1f);

		///Veh Setup
		RefreshUnlockAll ();
		// The unlock array is written only on this first visit; LoadLastSelectedVeh below reads
		// it, so this step must stay ahead of that call.
		int DataState = PlayerPrefs.GetInt (GameData.PREFS_IS_GARAGE_DONE, 0); //0=fresh, 1=exists
		if (DataState == 0) {
			PlayerPrefs.SetInt (GameData.PREFS_IS_GARAGE_DONE, 1);
			LoadVehData();
		}
		int curTotCash = PlayerPrefs.GetInt ("PREFS_TOT_CASH", 0);
		labelTotCash.text = curTotCash.ToString();
		LevelNo.text = PlayerPrefs.GetInt(GameData.PREFS_CUR_LEVEL, 1)+"";
		HighLightCurrentControl (controlButtons);
		LoadLastSelectedVeh ();
	}

	//UI Callback
	public void OnBackButtonClicked(){
        Application.LoadLevel ("SceneHome");
	}

	//UI Callback
	public void OnNextButtonClicked(){
		// Saved even for a locked vehicle; for locked vehicles LoadCurrentVehSpecs hides the
		// button that leads here.
		PlayerPrefs.SetInt ("PREFS_CUR_VEHID", currentVehId);

		int selMode = PlayerPrefs.GetInt ("PREFS_SELECTED_GAMEMODE", 1);
		// Game modes other than 1 and 2 leave the player on this screen.
		if (selMode == 1) {
            Application.LoadLevel ("SceneLevels");
		}else if(selMode ==2){
			Application.LoadLevel ("SceneInfLevels");
		}
	}

	void LoadLastSelectedVeh(){
		// Default 1 is the vehicle that LoadVehData unlocks.
		int curVehId = PlayerPrefs.GetInt ("PREFS_CUR_VEHID", 1);

		//Instantiate player
		if (vehicleType ==MyVehicleProp.VehicleType.Auto) {
			playerVeh = Instantiate (Resources.Load ("Auto/PlayerAuto"+curVehId)) as GameObject;
		} else if (vehicleType == MyVehicleProp.VehicleType.Taxi) {
			playerVeh = Instantiate (Resources.Load ("Taxi/PlayerTaxi"+curVehId)) as GameObject;
		} else if (vehicleType == MyVehicleProp.VehicleType.Truck) {
			playerVeh = Instantiate (Resources.Load ("Truck/PlayerTruck"+curVehId)) as GameObject;
		} else if (vehicleType == MyVehicleProp.VehicleType.Bus) {
			playerVeh = Instantiate (Resources.Load ("Bus/PlayerBus"+curVehId)) as GameObject;
		} 
		// SetVehiclePos, reached through LoadCurrentVehSpecs, overrides this position for Auto,
		// Taxi and Truck; only Bus keeps the marker's position.
		playerVeh.transform.position = playerVehRef.transform.position;
		playerVeh.transform.localRotation = playerVehRef.transform.rotation;
		// Showroom copy must not run its pickup behaviour; LoadCurrentVehSpecs disables it again,
		// along with the car controller.
		playerVeh.GetComponent<PickupVehicle> ().enabled = false;

		currentVehId = curVehId;
		LoadCurrentVehSpecs (currentVehId);
		TruckSpecs[currentVehId-1].SetActive(true);
	}

	//Called by;
	//1. LoadCurrentVehSpecs
	void SetVehiclePos(MyVehicleProp curVehProp){
		//Auto Position
		if (curVehProp.vehicleType == MyVehicleProp.VehicleType.Auto) {
			// Min and max clamp both equal the distance, which locks the zoom; trucks get 7
			// instead of 5.
			OrbitCam.Distance = 5f;
			OrbitCam.DistanceClamp = new Vector2 (OrbitCam.Distance, OrbitCam.Distance);
			playerVeh.transform.position = new Vector3(170f,-1.6f,97);
			playerVeh.transform.rotation = playerVehRef.transform.rotation;
		//Taxi Position
		} else if (curVehProp.vehicleType == MyVehicleProp.VehicleType.Taxi) {
			OrbitCam.Distance = 5f;
			OrbitCam.DistanceClamp = new Vector2 (OrbitCam.Distance, OrbitCam.Distance);
			playerVeh.transform.position = new Vector3(170f,-0.82f,97);
			playerVeh.transform.rotation = playerVehRef.transform.rotation;
		//Truck Position
		} else if (curVehProp.vehicleType == MyVehicleProp.VehicleType.Truck) {
			OrbitCam.Distance = 7f;
			OrbitCam.DistanceClamp = new Vector2 (OrbitCam.Distance, OrbitCam.Distance);
			playerVeh.transform.position = new Vector3(170f,-0.52f,97);
			playerVeh.transform.rotation = playerVehRef.transform.rotation;
		} else if (curVehProp.vehicleType == MyVehicleProp.VehicleType.Bus) {
			//No change
		}
	}

	//UI Callback
	public void LoadNextVeh(){
		if (sfxObj)
		 	SFXManager.instance.PlayButton ();
		// Forward from 2 to 3 hides TruckSpecs[1]. On the wrap from 3 to 1 it hides
		// TruckSpecs[currentVehId + 1], which is TruckSpecs[2]; that is the previous vehicle's
		// entry only while TOTAL_VEHICLES is 3.
		if (currentVehId < TOTAL_VEHICLES) {
			currentVehId++;
			TruckSpecs [currentVehId - 2].SetActive(false);
		}
		else{
			currentVehId = 1;
			TruckSpecs [currentVehId + 1].SetActive(false);
		}
		TruckSpecs[currentVehId-1].SetActive(true);
		//Self Destroy
		if (playerVeh != null) {
			Destroy (playerVeh);
		}
		//Instantiate player
		if (vehicleType == MyVehicleProp.VehicleType.Auto) {
			playerVeh = Instantiate (Resources.Load ("Auto/PlayerAuto"+currentVehId)) as GameObject;
		} else if (vehicleType == MyVehicleProp.VehicleType.Taxi) {
			playerVeh = Instantiate (Resources.Load ("Taxi/PlayerTaxi"+currentVehId)) as GameObject;
		} else if (vehicleType == MyVehicleProp.VehicleType.Truck) {
			playerVeh = Instantiate (Resources.Load ("Truck/PlayerTruck"+currentVehId)) as GameObject;
		} else if (vehicleType == MyVehicleProp.VehicleType.Bus) {
			playerVeh = Instantiate (Resources.Load ("Bus/PlayerBus"+currentVehId)) as GameObject;
		} 
		playerVeh.transform.position = playerVehRef.transform.position;
		playerVeh.transform.rotation = playerVehRef.transform.rotation;
		LoadCurrentVehSpecs (currentVehId);
	}
		
	//UI Callback
	public void LoadPrevVeh(){
		if (sfxObj)
		 	SFXManager.instance.PlayButton ();
		// Backward from 3 to 2 hides TruckSpecs[2]; from 1 it wraps to TOTAL_VEHICLES and hides
		// TruckSpecs[0].
		if (currentVehId >1) {
			currentVehId--;
			TruckSpecs[currentVehId].SetActive(false);
		}else{
			currentVehId = TOTAL_VEHICLES;
			TruckSpecs[0].SetActive(false);
		}
		TruckSpecs[currentVehId-1].SetActive(true);
		////Self Destroy
		if (playerVeh != null) {
			Destroy (playerVeh);
		}
		//Instantiate player
		if (vehicleType == MyVehicleProp.VehicleType.Auto) {
			playerVeh = Instantiate (Resources.Load ("Auto/PlayerAuto"+currentVehId)) as GameObject;
		} else if (vehicleType == MyVehicleProp.VehicleType.Taxi) {
			playerVeh = Instantiate (Resources.Load ("Taxi/PlayerTaxi"+currentVehId)) as GameObject;
		} else if (vehicleType == MyVehicleProp.VehicleType.Truck) {
			playerVeh = Instantiate (Resources.Load ("Truck/PlayerTruck"+currentVehId)) as GameObject;
		} else if (vehicleType == MyVehicleProp.VehicleType.Bus) {
			playerVeh = Instantiate (Resources.Load ("Bus/PlayerBus"+currentVehId)) as GameObject;
		} 
		playerVeh.transform.position = playerVehRef.transform.position;
		playerVeh.transform.rotation = playerVehRef.transform.rotation;
		LoadCurrentVehSpecs (currentVehId);
	}

	void LoadCurrentVehSpecs(int vehId){
		//Collider Details
		curVehProp = playerVeh.GetComponent<MyVehicleProp>();
		//Related to Control & RB
		playerVeh.GetComponent<RCC_CarControllerV3> ().enabled = false;
		playerVeh.GetComponent<PickupVehicle> ().enabled = false;
		// Kinematic keeps physics from moving the parked vehicle.
		playerVeh.GetComponent<Rigidbody> ().isKinematic = true;

		//Related to panel controls
		bool[] arrTemp = PlayerPrefsX.GetBoolArray (GameData.PREFS_VEH_UNLOCKEDSTATUS);
		// Index is vehId - 1, so vehicle 2 reads arrTemp[1]. Locked vehicles swap Next for Unlock;
		// the price is shown either way.
		if (arrTemp [vehId-1]) {
			vehPrice.text = curVehProp.price.ToString();
			NextButton.SetActive (true);
			VehUnlockButton.SetActive (false);
		} else {
			vehPrice.text = curVehProp.price.ToString();
			NextButton.SetActive (false);
			VehUnlockButton.SetActive (true);
		}

		SetVehiclePos (curVehProp);
	}

	//UI Callback
	public void ShowUnlockVehiclePopup(){
		if (sfxObj)
			SFXManager.instance.PlayButton ();
			// Price comes from the first object found with the Player tag, not from curVehProp.
			int tempCash = PlayerPrefs.GetInt ("PREFS_TOT_CASH", 0);
			GameObject curObj = GameObject.FindGameObjectWithTag("Player");
			int unlockAmt = curObj.GetComponent<MyVehicleProp> ().price;
			// Equal cash is enough: a price of 500 with 500 cash opens the confirm popup.
			if (unlockAmt <= tempCash) {
				labelUnlockAmt.text = "Would you like to Unlock\n this Truck for ";
				labelUnlockAmt.text += unlockAmt.ToString() + " cash ?";
				curItemCode = 99;
				PanelUnlockPopup.SetActive (true);
			} else {
				PanelNotEnoughPopup.SetActive (true);
			}
	}
	
	//UI Callback
	public void UnlockVehicle(){
		if (sfxObj)
			SFXManager.instance.PlayButton ();
			// Cash is checked again here instead of relying on the popup; with 800 cash and a
			// price of 500, 300 is saved and shown.
			int tempCash = PlayerPrefs.GetInt ("PREFS_TOT_CASH", 0);
			GameObject curObj = GameObject.FindGameObjectWithTag("Player");
			int unlockAmt = curObj.GetComponent<MyVehicleProp> ().price;
			if (unlockAmt <= tempCash) {
				//DEDUCT MONEY AND SAVE
				int leftAmt = tempCash - unlockAmt;
				PlayerPrefs.SetInt ("PREFS_TOT_CASH", leftAmt);
				labelTotCash.text = leftAmt.ToString ();

				//UI
				VehUnlockButton.SetActive (false);
				NextButton.SetActive (true);
				PanelUnlockPopup.SetActive (false);

				//Save
				bool[] arrTemp = PlayerPrefsX.GetBoolArray (GameData.PREFS_VEH_UNLOCKEDSTATUS);
				// The flag slot is that vehicle's own vehId - 1, read from the same tagged object
				// as the price.
				arrTemp [curObj.GetComponent<MyVehicleProp> ().vehId - 1] = true;
				PlayerPrefsX.SetBoolArray (GameData.PREFS_VEH_UNLOCKEDSTATUS, arrTemp);
			}
	}

	void LoadVehData(){
		// With TOTAL_VEHICLES at 3 this saves [true, false, false], so only vehicle 1 starts
		// unlocked.
		bool[] arrData = new bool[TOTAL_VEHICLES];
		arrData [0] = true;
		for(int i=1;i<TOTAL_VEHICLES;i++){
			arrData [i] = false;
		}
		PlayerPrefsX.SetBoolArray (GameData.PREFS_VEH_UNLOCKEDSTATUS, arrData);
	}

	//UI Callback
	public void CloseUnlockPopPanel(){
		PanelUnlockPopup.SetActive (false);
	}
	
	//UI Callback
	public void CloseNotEnoughPopPanel(){
		PanelNotEnoughPopup.SetActive (false);
	}

	public void RefreshUnlockAll(){
		// Flag 1 means the unlock-all purchase has been made; the unlock buttons are then hidden
		// and Next is shown.
		if (PlayerPrefs.GetInt (GameData.PREFS_IAP_UNLOCK_ALL_VEHICLES, 0) == 1) {
			UnlockAllButton.SetActive (false);
			VehUnlockButton.SetActive (false);
			NextButton.SetActive (true);
		}
	}
	
	//UI Callback
	public void OnUnlockAllVehiclesButtonClicked(){
		if (plugObj)
			MyPluginManager.instance.InAppPurchaseItem ("iap_unlock_allveh");
	}

	//UI Callback
	public void SFXVolumeChange(){
		if (sfxObj)
			SFXManager.instance.SetVolume(sfxVolumeSlider.value);
		// Saved even when no SFX manager is present, so the value persists.
		PlayerPrefs.SetFloat("PREFS_SFX_VOL", sfxVolumeSlider.value);
	}

	//UI Callback
	public void BGMVolumeChange(){
		if (bgmObj)
			BGMManager.instance.SetVolume(bgmVolumeSlider.value);
		// BGMManager reads this key in Awake, so the value carries over to later launches.
		PlayerPrefs.SetFloat("PREFS_BGM_VOL", bgmVolumeSlider.value);
	}

	//UI Callback
	public void OnSettingsButtonClicked(){
		settingsPanel.SetActive (true);
	}

	//UI Callback
	public void OnSettingsClosedClickedClicked(){
		settingsPanel.SetActive (false);
	}

	/// <summary>
	/// Sets the player control.
	/// </summary>
	public void SetPlayerControl(int ctrlID){
		if (sfxObj)
			SFXManager.instance.PlayButton ();
		// Control ids are 1-based: id 2 lights controlButtons[1].
		PlayerPrefs.SetInt(GameData.PREFS_PLAYER_CONTROL_SIMUL, ctrlID);
		HighLightCurrentControl (controlButtons);
	}

	void HighLightCurrentControl(Button[] controlButtons){
		// Without a saved choice GameData.CONTROL_TOUCH_ID is used. At most one button turns green
		// and the rest turn white; none is green if the id is out of range.
		int selOption = PlayerPrefs.GetInt (GameData.PREFS_PLAYER_CONTROL_SIMUL, GameData.CONTROL_TOUCH_ID);
		for (int i = 0; i < controlButtons.Length; i++) {
			if (i == selOption - 1)
				controlButtons [i].image.color = Color.green;
			else
				controlButtons [i].image.color = Color.white;
		}
	}
}
