/*
 * Runs one timed driving level: it spawns the chosen vehicle, counts down the level clock, tracks
 * deliveries and lives, and shows a success or failure panel that awards coins and unlocks the
 * next level. Start calls Init, which spawns the prefab and starts DelayAndDo; that coroutine
 * finds the vehicle by tag, wires up the camera and controller, and opens the mission message.
 * Update polls the shared counters and flags each frame and calls ShowResult once, guarded by
 * isResultShown. Other scripts feed it through the public increment, DeductLife, tunnel and
 * idle-reset methods. Pausing, menus and the result panels all work by switching Time.timeScale
 * between 0 and 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

using UnityEngine.UI;

public class GameSimulationManager : MonoBehaviour {

public static int PTS_LIFE=2000;
public static int PTS_SEC=125;

public MyVehicleProp.VehicleType vehicleType;
public GameObject initPosRef;

/// <summary>
/// Seconds; it is not read anywhere in this class.
/// </summary>
float coolDownTime=2f;

public int TargetPassengers=1;
public int TargetGoods=0;
public Text labelPassengersDropped;

public Text unloadedGoods;

/// <summary>
/// Only cleared by DelayAndResetLevel; nothing in this class reads it.
/// </summary>
float parkingTime;


bool isDestinationFound;

GameObject playerVeh;

public GameObject PanelGame;

public GameObject PanelPause;
public GameObject PanelResultSuccess;
public GameObject PanelResultFailure;
public GameObject PanelBlack;
public GameObject PanelControl;
public GameObject PanelMsg;

public Text labelMessage;
public Text labelResCoinsEarned;
public Text labelResTotCoinsEarned;
public Text labelTotCoinsEarned;
public Text labelFailureMsg;

GameObject bgmObj;
GameObject sfxObj;
GameObject plugObj;

float myVolBGM=1;
float myVolSFX=1;

//plane camera height adjustments
public RCC_Camera rccCamScript;
public GameObject RCCCam;
/// <summary>
/// The vehicle's own camera height, saved so OnTunnelExit can restore it after OnTunnelEnter lowers
/// the camera.
/// </summary>
float initCamHeight;
bool isJustChanged;


public GameObject[] LifeBars;
public bool ShowLifeBar=false;

/// <summary>
/// Starts at 3, which matches the three LifeBars entries. DelayAndResetLevel sets it to 1.
/// </summary>
int playerLives=3;

public Sprite[] LifeBarSprites;


public GameObject[] Stars;

/// <summary>
/// The countdown starts here. remTime is this value minus gameTimer.
/// </summary>
public float levelTimeInSecs=90;//levels time limit

float gameTimer;
float remTime;
public Text labelTimer;

float idleTimer;
public string [] msgs={"Find the destination and\nunload the truck within 3 mins."};

bool isLevelCompleted;
bool isTimeOver;
bool isLifeOver;
bool isResultShown;

RCC_CarControllerV3 carController;

public Button [] controlButtons;
public Button [] tutoControlButtons;
int score;
int coinsEarned;

/// <summary>
/// MonitorTime only advances the clock while this is true.
/// </summary>
bool isReady=true;

bool isLoadedInitially;
int curLevel=1;

int currentPassengersCnt;

int passengersDroppedCnt;

int goodsDeliveredCnt;

int goodsLoadedCnt;

int lastUnlockedLevel;
int nextLevel;

MyVehicleProp myVehProp;

// Use this for initialization

	void Start () {
	
		Time.timeScale=1;

		idleTimer=0;

		// Maps the scene's build index to a level number, so build index 6 becomes level 1. This
		// relies on level scenes following five other scenes in the build order.
		curLevel=SceneManager.GetActiveScene().buildIndex-5;

		goodsDeliveredCnt=0;

		coinsEarned=0;

		labelPassengersDropped.text=goodsLoadedCnt+"";

		unloadedGoods.text=goodsDeliveredCnt+"";

		if(!ShowLifeBar)
		{
			LifeBars[0].SetActive(true);
			LifeBars[1].SetActive(true);
			LifeBars[2].SetActive(true);
		}

		Init();

		bgmObj=GameObject.FindGameObjectWithTag("bgm");
		sfxObj=GameObject.FindGameObjectWithTag("sfx");
		plugObj=GameObject.FindGameObjectWithTag("plug");

		//load custom settings
		myVolBGM=PlayerPrefs.GetFloat("PREFS_BGM_VOL",1f);
		myVolSFX=PlayerPrefs.GetFloat("PREFS_SFX_VOL",1f);

		int isTuto=PlayerPrefs.GetInt("PREFS_SIMUL_TUTO",0);
		// On the first run the controls tutorial opens with time frozen. Because the spawn delay
		// in DelayAndDo uses scaled time, the vehicle is not hooked up until OnCloseControlPanel
		// sets timeScale back to 1.
		if(isTuto==0)
		{
			PanelControl.SetActive(true);
			Time.timeScale=0;
		}

		if(plugObj)
		{
			MyPluginManager.instance.LoadRewardedVideoAd();
		}

		// The same call on both button sets applies the saved steering mode to RCC_Settings and
		// tints the matching button in each set.
		HighLightCurrentControl(controlButtons);
		HighLightCurrentControl(tutoControlButtons);

		int totCoins=PlayerPrefs.GetInt("PREFS_TOT_CASH",0);
		labelTotCoinsEarned.text=totCoins.ToString();

		if(bgmObj)
		{
			BGMManager.instance.PlayChallengesLoop();
			// Background music plays at a quarter of the saved volume, the same ratio used after
			// resume and reset.
			BGMManager.instance.SetVolume(myVolBGM/4);
		}
	}

	// Update is called once per frame
	void  Update () {

		// The success checks run before the failure checks. If a target is met in the same frame
		// that time runs out, the level counts as a success, because isResultShown then blocks the
		// failure branch.
		if(TargetPassengers>0 && passengersDroppedCnt>=TargetPassengers && !isResultShown)
		{
			ShowResult(100);
			isResultShown=true;
		}else if(TargetGoods>0 && goodsDeliveredCnt>=TargetGoods && !isResultShown)
		{
			Debug.Log(goodsDeliveredCnt+","+TargetGoods);
			ShowResult(100);
			isResultShown=true;
		}




		// The clock runs only after DelayAndDo has found the spawned vehicle.
		if(playerVeh)
		{
			MonitorTime();
		}


		if(Input.GetKeyDown(KeyCode.R))
		{
			ResetToInitPos();
		}

		if(isTimeOver && !isResultShown)
		{
			ShowResult(-99);
			isResultShown=true;
		}else if(isLifeOver && !isResultShown)
		{
			ShowResult(-100);
			isResultShown=true;

		}
		
	}





	void Init()
	{
		//load current vehicle
		int curVehID=PlayerPrefs.GetInt("PREFS_CUR_VEHID",1);
		// The prefab path is the folder for the vehicle type plus the saved vehicle ID. For
		// example, Truck with ID 2 loads "Truck/PlayerTruck2", placed at initPosRef.
		if(vehicleType==MyVehicleProp.VehicleType.Auto)
		{
			Instantiate(Resources.Load("Auto/PlayerAuto"+curVehID),initPosRef.transform.position,initPosRef.transform.rotation);
		}else if(vehicleType==MyVehicleProp.VehicleType.Taxi)
		{
			Instantiate(Resources.Load("Taxi/PlayerTaxi"+curVehID),initPosRef.transform.position,initPosRef.transform.rotation);

		}else if(vehicleType==MyVehicleProp.VehicleType.Truck)
		{
			Instantiate(Resources.Load("Truck/PlayerTruck"+curVehID),initPosRef.transform.position,initPosRef.transform.rotation);
		}else if(vehicleType==MyVehicleProp.VehicleType.Bus)
		{
			Instantiate(Resources.Load("Bus/PlayerBus"+curVehID),initPosRef.transform.position,initPosRef.transform.rotation);
		}

		StartCoroutine(DelayAndDo());
	}

	IEnumerator DelayAndDo()
	{
		// This waits half a second of scaled time, so the spawned vehicle exists before the tag
		// lookup runs.
		yield return new WaitForSeconds(0.5f);

		RCCCam.SetActive(true);
		PanelGame.SetActive(true);


		playerVeh=GameObject.FindGameObjectWithTag("Player");

		if(playerVeh)
		{
			myVehProp=playerVeh.GetComponent<MyVehicleProp>();

			rccCamScript.playerCar=playerVeh.transform;
			rccCamScript.height=myVehProp.camHeight;
			rccCamScript.distance=myVehProp.camDistance;

			// Only Auto and Taxi vehicles get their PickupVehicle component switched on.
			if(myVehProp.vehicleType==MyVehicleProp.VehicleType.Auto|| myVehProp.vehicleType==MyVehicleProp.VehicleType.Taxi )
			{
				playerVeh.GetComponent<PickupVehicle>().enabled=true;
			}
			
			playerVeh.GetComponent<RCC_CarControllerV3>().enabled=true;
			// The height is read after the vehicle's camHeight has been applied, so tunnel exits
			// return to the per-vehicle height.
			initCamHeight=rccCamScript.height;

			carController=playerVeh.GetComponent<RCC_CarControllerV3>();

			//show message regards the level
			StartCoroutine(ShowInitMsg());

		}
	}



	public void ResetToInitPos()
	{

		StartCoroutine(HoldOnVeh());
	}

	IEnumerator HoldOnVeh()
	{

		// Making the body kinematic for one second stops its motion, then the vehicle goes back to
		// the start.
		playerVeh.GetComponent<Rigidbody>().isKinematic=true;
		// The vehicle stays frozen for one second, then is moved to the start point.
		yield return new WaitForSeconds(1f);
		playerVeh.GetComponent<Rigidbody>().isKinematic=false;
		playerVeh.transform.position=initPosRef.transform.position;
		playerVeh.transform.rotation=initPosRef.transform.rotation;
	}





	public void OnHomeButtonClicked()
	{
		Time.timeScale=1;
		SceneManager.LoadScene(GameData.SCENE_HOME);
	}

	public void OnMenuButtonClicked()
	{
		Time.timeScale=1;
		Application.LoadLevel("SceneLevels");
	}


	public void OnRestartButtonClicked()
	{
		Time.timeScale=1;
		// Reloads the scene that is open now, which resets all fields through Start.
		Application.LoadLevel(Application.loadedLevel);
	}



public void OnResetButtonClicked()
{
		
			StartCoroutine(ResetVehiclePos());
		
	}
	IEnumerator ResetVehiclePos()
	{
	
		playerVeh.GetComponent<Rigidbody>().isKinematic=true;
		yield return new WaitForSeconds(1f);
		playerVeh.GetComponent<Rigidbody>().isKinematic=false;
		playerVeh.transform.position=initPosRef.transform.position;
		playerVeh.transform.rotation=initPosRef.transform.rotation;

	}

	/// <summary>
	/// Resets the level in place without reloading the scene. timeScale is set to 1 first because
	/// the WaitForSeconds calls and the fade below would stall while time is frozen.
	/// </summary>
	IEnumerator DelayAndResetLevel()
	{
		Time.timeScale=1;

		parkingTime=0;

		//disable panels
		PanelPause.SetActive(false);
		PanelResultFailure.SetActive(false);
		PanelResultSuccess.SetActive(false);

		PanelBlack.SetActive(true);
		PanelBlack.GetComponent<CanvasGroup>().alpha=1;

		PanelGame.SetActive(true);

		if(bgmObj)
		{
			BGMManager.instance.SetVolume(myVolBGM/4);
		}
		if(sfxObj)
		{
			SFXManager.instance.SetVolume(myVolSFX);
		}

		LifeBars[0].SetActive(true);
		LifeBars[1].SetActive(true);
		LifeBars[2].SetActive(true);

		isLevelCompleted=false;
		isTimeOver=false;
		isLifeOver=false;
		isResultShown=false;
		isDestinationFound=false;


		score=0;
		coinsEarned=0;

		labelResCoinsEarned.text="0";
		labelResTotCoinsEarned.text="0";



		// After an in-place reset, lives go to 1, not the starting 3. This lowers the lives bonus
		// in ShowResult.
		playerLives=1;
		gameTimer=0;
		// With gameTimer at 0 this shows the full limit, for example "90.00".
		remTime=(levelTimeInSecs-gameTimer);
		labelTimer.text=remTime.ToString("00.00");

		playerVeh.GetComponent<Rigidbody>().isKinematic=true;
		yield return new WaitForSeconds(1f);
		playerVeh.GetComponent<Rigidbody>().isKinematic=false;
		playerVeh.transform.position=initPosRef.transform.position;
		playerVeh.transform.rotation=initPosRef.transform.rotation;

		for(int i=0;i<3;i++)
		{
			Stars[i].SetActive(false);
		}
		//fade out
		for(float i = 1f; i >= 0; i -= Time.deltaTime*0.5f)
		{
			PanelBlack.GetComponent<CanvasGroup>().alpha = i;
			yield return null;
		}
		// The loop stops once i goes below zero, which can leave a small leftover alpha. This line
		// sets it exactly to 0.
		PanelBlack.GetComponent<CanvasGroup>().alpha=0;
		PanelBlack.SetActive(false);

		yield return new WaitForSeconds(1f);

		//show message about the level mission
		StartCoroutine(ShowInitMsg());

		isReady=true;//ready to play after showing the message panel

		playerVeh.GetComponent<RCC_CarControllerV3>().direction=1;
		// Turns the vehicle audio back on after StopAllVehSFX may have switched it off.
		playerVeh.transform.Find("All Audio Sources").gameObject.SetActive(true);

	}


	public void OnPauseButtonClicked()
	{
		PanelPause.SetActive(true);
		if(bgmObj)
		{
			BGMManager.instance.SetVolume(0);
		}
		if(sfxObj)
		{
			SFXManager.instance.SetVolume(0);
		}
		Time.timeScale=0;
	}

	public void OnResumeButtonClicked()
	{
		Time.timeScale=1;
		PanelGame.SetActive(true);
		PanelPause.SetActive(false);
		if(bgmObj)
		{
			BGMManager.instance.SetVolume(myVolBGM/4);
		}
		if(sfxObj)
		{
			SFXManager.instance.SetVolume(myVolSFX);
		}

	}



	public void OnNextLevelButtonClicked()
	{
		// lastUnlockedLevel is set only by the success path of ShowResult. When the player replays
		// an older level, for example level 2 while 5 is unlocked, this stores 3 as the current
		// level, as long as that does not pass TOTAL_LEVELS. When curLevel equals
		// lastUnlockedLevel, ShowResult has already stored the next level.
		if(curLevel!=lastUnlockedLevel)
		{
			nextLevel=curLevel+1;

			if(nextLevel<=LevelManager.TOTAL_LEVELS)
				PlayerPrefs.SetInt(GameData.PREFS_CUR_LEVEL,nextLevel);

		}

		Application.LoadLevel("SceneLevelLoading");
	}

	/// <summary>
	/// Result codes: 100 means success, -99 means time over, and -100 means damaged. Any other code
	/// does nothing. Every handled code ends with timeScale 0, which freezes the level behind the
	/// panel.
	/// </summary>
	public void ShowResult(int resultCode)
	{

		if(resultCode==100)
		{
			PanelResultSuccess.SetActive(true);
	
		
			// The bonus is 15 coins per remaining second, rounded, plus 100 per remaining life.
			// For example, 40.2 seconds and 3 lives give 603 + 300 = 903. That bonus is added to
			// the 100 per drop-off already in coinsEarned.
			coinsEarned=coinsEarned+Mathf.RoundToInt(remTime*15)+(playerLives*100);

			//load current total coins
			int totCoins=PlayerPrefs.GetInt("PREFS_TOT_CASH",0);
			// Only the bonus is added here. Drop-off coins were already saved to the total by
			// IncrementPassengersDroppedCnt.
			totCoins=totCoins+Mathf.RoundToInt(remTime*15)+(playerLives*100);

			//save the current total coins
			PlayerPrefs.SetInt("PREFS_TOT_CASH",totCoins);

			labelResCoinsEarned.text=coinsEarned.ToString();
			labelResTotCoinsEarned.text=totCoins.ToString();
		
			if(curLevel==LevelManager.TOTAL_LEVELS)
			{
				//if he completed all the levels, save flag as he complted for bonus new coins
				PlayerPrefs.SetInt("PREFS_ALL_LEVELS_COMPLETED",1);
			}else
			{
				//next level has to be unlocked
				bool[] levelsUnlockedStatus=PlayerPrefsX.GetBoolArray("PREFS_LEVELS_UNLOCKSTATUS");


				lastUnlockedLevel=0;
				nextLevel=0;
				// Finds the highest level number whose flag is true. The array is zero-based and
				// levels are one-based, so [true, true, false] gives 2.
				for(int i=1;i<=levelsUnlockedStatus.Length;i++)
				{
					if(levelsUnlockedStatus[i-1]==true)
					{
						lastUnlockedLevel=i;
					}

					Debug.Log("Last unlocked level"+lastUnlockedLevel);
					Debug.Log(curLevel+" Current Level");
				}
				// A new level is unlocked only when the player beats their furthest unlocked
				// level. Replays of earlier levels leave the array unchanged.
				if(curLevel==lastUnlockedLevel)
				{
					nextLevel=curLevel+1;
					levelsUnlockedStatus[nextLevel-1]=true;
					PlayerPrefsX.SetBoolArray("PREFS_LEVELS_UNLOCKSTATUS",levelsUnlockedStatus);
					if(nextLevel<=LevelManager.TOTAL_LEVELS)
						PlayerPrefs.SetInt(GameData.PREFS_CUR_LEVEL,nextLevel);	
				}

			
			}

			if(plugObj)
			{
				MyPluginManager.instance.BannerShow();
				MyPluginManager.instance.StartInterstitialAd();
			}
			Time.timeScale=0;
		}else if(resultCode==-99)
		{
			labelFailureMsg.text="TIME OVER";
			//show result
			PanelResultFailure.SetActive(true);

			if(plugObj)
			{
				MyPluginManager.instance.BannerShow();
				MyPluginManager.instance.StartInterstitialAd();
			}

			Time.timeScale=0;

		}else if(resultCode==-100)
		{
			labelFailureMsg.text="DAMAGED";
			//show result
			PanelResultFailure.SetActive(true);
			if(plugObj)
			{
				MyPluginManager.instance.BannerShow();
				MyPluginManager.instance.StartInterstitialAd();
			}
			Time.timeScale=0;

		}

	}



	IEnumerator DelayAndShowFailureResult(int resultCode)
	{
		yield return new WaitForSeconds(1f);
		// Codes 0 and -1 both open the failure panel after one second of scaled time. Any other
		// code shows nothing.
		if(resultCode==0)
		{
			PanelResultFailure.SetActive(true);
		}else if(resultCode==-1)
		{
			PanelResultFailure.SetActive(true);

		}
	}

	void MonitorTime()
	{
		if(isReady)
		{
					// remTime is recomputed every frame from the accumulated scaled deltaTime. For
					// example, 90 - 30.5 shows "59.50". Values of 100 seconds or more show three
					// digits.
					if(!isLifeOver || !isTimeOver)
					{
						//increment time 
						gameTimer+=Time.deltaTime;
						//display time
						remTime=(levelTimeInSecs-gameTimer);
						labelTimer.text=remTime.ToString("00.00");
						if(remTime<=0)
						{
							labelTimer.text="00:00";
							// Update turns this flag into ShowResult(-99) on the next check.
							isTimeOver=true;
		
						}

						if(!ShowLifeBar)
							return;

					}
		}
	}


	public void DeductLife(int lives)
	{
		// Lives are subtracted without a lower limit. The branches below hide bars from index 0
		// upward: at 2 lives one bar is hidden, at 1 two are hidden, and at 0 or below all three
		// are hidden.
		playerLives=playerLives-lives;

		if(playerLives==0)
		{
			LifeBars[0].SetActive(false);
			LifeBars[1].SetActive(false);
			LifeBars[2].SetActive(false);
		}else if(playerLives==1)
		{
			LifeBars[0].SetActive(false);
			LifeBars[1].SetActive(false);
		}else if(playerLives==2)
		{
			LifeBars[0].SetActive(false);
		}else if(playerLives==3)
		{
			LifeBars[0].SetActive(true);
			LifeBars[1].SetActive(true);
			LifeBars[2].SetActive(true);
		}else
		{
			LifeBars[0].SetActive(false);
			LifeBars[1].SetActive(false);
			LifeBars[2].SetActive(false);
		}

		// A count of zero or below raises isLifeOver, which Update turns into ShowResult(-100).
		if(playerLives<=0)
		{
			isLifeOver=true;
		}
	}

	IEnumerator StopAllVehSFX()
	{
		yield return new WaitForSeconds(2);
		// Silences the vehicle's audio child object after two seconds. DelayAndResetLevel turns it
		// back on.
		playerVeh.transform.Find("All Audio Sources").gameObject.SetActive(false);
	}
	
	public void SetPlayerControl(int ctrlID)
	{
		PlayerPrefs.SetInt(GameData.PREFS_PLAYER_CONTROL_SIMUL,ctrlID);

		//highlight the current control
		HighLightCurrentControl(controlButtons);
		HighLightCurrentControl(tutoControlButtons);






	}

	void HighLightCurrentControl(Button[] controlButtons)
	{

		// If nothing is saved, touch steering is used. The tilt and steering-wheel IDs switch the
		// two RCC_Settings flags on their own, and touch turns both off.
		int ctrlType=PlayerPrefs.GetInt(GameData.PREFS_PLAYER_CONTROL_SIMUL,GameData.CONTROL_TOUCH_ID);
		if(ctrlType==GameData.CONTROL_TILT_ID)
		{
			RCC_Settings.Instance.useAccelerometerForSteering=true;
			RCC_Settings.Instance.useSteeringWheelForSteering=false;
		}else if(ctrlType==GameData.CONTROL_TOUCH_ID)
		{
			RCC_Settings.Instance.useAccelerometerForSteering=false;
			RCC_Settings.Instance.useSteeringWheelForSteering=false;
		}else if(ctrlType==GameData.CONTROL_STEERWHEEL_ID)
		{
			RCC_Settings.Instance.useAccelerometerForSteering=false;
			RCC_Settings.Instance.useSteeringWheelForSteering=true;
		}
		
		for(int i=0;i<controlButtons.Length;i++)
		{
			// Control IDs are treated as one-based button positions. For example, ID 2 tints
			// controlButtons[1] green and the rest white.
			if(i==(ctrlType-1))
			{
				controlButtons[i].image.color=Color.green;
			}else
			{
				controlButtons[i].image.color=Color.white;
			}
		}


	}


	public void OnTunnelEnter()
	{
		rccCamScript.height=4;

	}
	public void OnTunnelExit()
	{
		rccCamScript.height=initCamHeight;


	}



	IEnumerator FadeOut()
	{
		yield return new WaitForSeconds(1.5f);
		// After a 1.5-second wait, this fades the black panel over about one second. It then opens
		// the tutorial panel on first play, the same way Start does.
		for(float i = 1f; i >= 0; i -= Time.deltaTime*1f){
			PanelBlack.GetComponent<CanvasGroup>().alpha = i;
			yield return null;
		}
		PanelBlack.GetComponent<CanvasGroup>().alpha=0;
		PanelBlack.SetActive(false);

		int isTuto=PlayerPrefs.GetInt("PREFS_SIMUL_TUTO",0);
		if(isTuto==0)
		{
			PanelControl.SetActive(true);
			Time.timeScale=0;
		}


	}
	IEnumerator ResultCoinsEarned()
	{
		int baseCoins=0;
		// The label counts up by one per frame from 90 below the final amount. For example, 903
		// counts from 813. At 100 or less it counts from 0.
		if(coinsEarned>100)
		{
			baseCoins=coinsEarned-90;
		}
		labelResCoinsEarned.text=baseCoins.ToString();

		for(int i=baseCoins;i<=coinsEarned;i++)
		{

			labelResCoinsEarned.text=i.ToString();
			// This waits one frame per step, which still advances while timeScale is 0.
			yield return null;
		}
	}

	public void OnCloseControlPanel()
	{
		PanelControl.SetActive(false);
		Time.timeScale=1;

		// Records that the tutorial was seen, so Start and FadeOut skip it later.
		PlayerPrefs.SetInt("PREFS_SIMUL_TUTO",1);
	}

	public void OpenMessagePanel(string msg)
	{
		labelMessage.text=msg;
		PanelMsg.SetActive(true);
		// Freezes the level until OnCloseMessagePanel restores time and sets isReady.
		Time.timeScale=0;
	}
	public void OnCloseMessagePanel()
	{

		isReady=true;
		Time.timeScale=1;
		PanelMsg.SetActive(false);
	}

 IEnumerator ShowInitMsg()
	{
		// A short scaled-time wait before the mission text opens.
		yield return new WaitForSeconds(0.1f);
		OpenMessagePanel(msgs[0]);
	}

	public void IncrementPassengersDroppedCnt()
	{
		// Each drop-off adds 100 to this level's coins and also saves 100 straight into the stored
		// total. This way the reward is kept even if the level is later failed.
		passengersDroppedCnt=passengersDroppedCnt+1;	
		coinsEarned=coinsEarned+100;

		//load current total coins
		int totCoins=PlayerPrefs.GetInt("PREFS_TOT_CASH",0);
		totCoins=totCoins+100;

		//display tot coins
		labelTotCoinsEarned.text=totCoins.ToString();

		//save the current total coins
		PlayerPrefs.SetInt("PREFS_TOT_CASH",totCoins);
	}

	public void MonitorIdleReset()
	{
		// Idle time builds up only while speed is at or below 2. Any faster frame resets it.
		if(playerVeh.GetComponent<RCC_CarControllerV3>().speed<=2)
		{	
			idleTimer+=Time.deltaTime;
		}else
		{
			idleTimer=0;
		}

		// About five seconds spent at speed 2 or slower starts a reset, and the timer starts over.
		if(idleTimer > 5f)
		{
			idleTimer=0;
			StartCoroutine(ResetVehiclePos());
		}
	}

	public MyVehicleProp GetCurrentVehicleProp()
	{
		return this.myVehProp;
	}

	public int GetGoodsDeliveredCount(){
	
		return this.goodsDeliveredCnt;
	}
	public void IncrementGoodsLoadedCount()
	{
		goodsLoadedCnt++;
		// The label named for passengers dropped shows the count of loaded goods here.
		labelPassengersDropped.text=goodsLoadedCnt+"";
	}

	public void IncrementGoodsDeliveredCount()
	{
Debug.Log("IncrementGoodsDeliveredCount");

		// Update compares this count against TargetGoods to detect success.
		goodsDeliveredCnt=goodsDeliveredCnt+1;	
		unloadedGoods.text=goodsDeliveredCnt+"";

		// After a delivery, the loaded-goods count and its label are cleared.
		goodsLoadedCnt=0;
		labelPassengersDropped.text="0";
	}


}
