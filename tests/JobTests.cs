/*
 * Plays the game end to end on the stub engine: each fact loads scenes, sends Run's commands (tap,
 * set, drive, hit, key, wait), then checks what the game left behind, such as the active scene,
 * shown objects, label texts, audio clips and volumes, positions and PlayerPrefs values. Waits
 * pass in scaled time, so results arrive after the game's own delays, and several checks bracket a
 * delay between two waits. Facts run one at a time, as the assembly attribute sets, because the
 * host, the objects and the prefs are static. Host.Call prints the type name of anything a game
 * method throws, so Run's check on the printed text also fails the fact when the game throws.
 */
using UnityEngine;
using Xunit;

// One test a job, each through the program's scenes and commands.
public class JobTests : GameTest
{
    /// <summary>
    /// The saved music volume is written before the splash loads. The waits then add up to 1 s
    /// (mid-fade), 6.5 s (still on the splash, intro playing) and 10 s (Home).
    /// </summary>
    [Fact]
    public void SplashFadesPlaysTheIntroOpensHomeAndMusicFollowsEachScreenAtTheSavedVolume()
    {
        PlayerPrefs.SetFloat("PREFS_BGM_VOL", 0.5f);
        Host.LoadScene("SceneSplash");
        Run("wait 1");
        // One second in, the first splash is partway through its fade, so alpha is checked against
        // a wide band, not an exact value.
        Assert.InRange(GameObject.Find("Splash1").GetComponent<CanvasGroup>().alpha, 0.3f, 0.7f);
        Run("wait 5.5");
        Assert.Equal("SceneSplash", Scene);
        Assert.Equal("GameIntro", Audio("BGM").clip.name);
        Assert.Equal(0.5f, Audio("BGM").volume);
        Run("wait 3.5");
        Assert.Equal("SceneHome", Scene);
        Assert.True(Audio("BGM").isPlaying);
        Level("ORA_SceneLevel1");
        Assert.Equal("ChallengesLoop", Audio("BGM").clip.name);
        // 0.125 is a quarter of the saved 0.5, so a level plays its music below the saved volume.
        Assert.Equal(0.125f, Audio("BGM").volume);
        Host.LoadScene("SceneSplash");
        Run("wait 0.2");
        // Reloading the splash must not add a second music manager, and 0.2 s later the clip is
        // still the level's track, not the intro.
        Assert.Single(Object.FindObjectsOfType<BGMManager>());
        Assert.Equal("ChallengesLoop", Audio("BGM").clip.name);
    }

    [Fact]
    public void HomeUnlocksLevelOneSavesSettingsHighlightsTheControlScrollsCreditsAndHandlesExitAndLinks()
    {
        Home();
        // One character per level, fifteen in all: on a first run only level one is unlocked.
        Assert.Equal("100000000000000", Unlocked("PREFS_LEVELS_UNLOCKSTATUS"));
        Run("tap OnSettingsButtonClicked", "set sfxVolumeSlider 0.3", "tap SFXVolumeChange", "set bgmVolumeSlider 0.6", "tap BGMVolumeChange", "tap SetPlayerControl 2");
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("PREFS_SFX_VOL"));
        Assert.Equal(0.3f, Audio("SFX").volume);
        Assert.Equal(0.6f, PlayerPrefs.GetFloat("PREFS_BGM_VOL"));
        Assert.Equal(0.6f, Audio("BGM").volume);
        Assert.Equal("Button", Audio("SFX").clip.name);
        // Control choice 2 marks the tilt button green and leaves the touch button white.
        Assert.Equal(Color.green, Colour("TiltButton"));
        Assert.Equal(Color.white, Colour("TouchButton"));
        Run("tap OnSettingsCloseButtonClicked", "tap OnCreditsButtonClicked", "wait 2");
        Assert.InRange(GameObject.Find("CreditsText").transform.localPosition.y, 90f, 110f);
        Run("key Escape");
        Assert.True(Shown("PanelExit"));
        Run("tap OnExitNoButtonClicked");
        Assert.False(Shown("PanelExit"));
        // Rate builds the store link from the app identifier, and the ad-game button opens
        // whatever URL the command passes.
        string links = Run("tap OnRateButtonClicked", "tap OnMoreGamesButtonClicked", "tap OnAdGameButtonClicked https://example.com/ad-game");
        Assert.Contains("Open URL: market://details?id=" + Application.identifier, links);
        Assert.Contains("Open URL: https://play.google.com/store/apps/dev?id=", links);
        Assert.Contains("Open URL: https://example.com/ad-game", links);
        Run("key Escape", "tap OnExitYesButtonClicked");
        Assert.True(Host.QuitRequested);
    }

    /// <summary>
    /// Argument 2 is free mode, which stops on the purchase panel and stays on Home. Argument 1 is
    /// career, which passes through the garage loading screen and reaches the garage within 2.1 s.
    /// </summary>
    [Fact]
    public void CareerOpensTheGarageThroughItsLoadingScreenAndFreeModeOffersThePurchaseFirst()
    {
        Home();
        Run("tap LoadGarage 2");
        Assert.Equal("SceneHome", Scene);
        Assert.True(Shown("PanelPurchase"));
        Run("tap OnNoUnlockButtonClicked", "tap LoadGarage 1");
        Assert.False(Shown("PanelPurchase"));
        Assert.Equal("SceneGarageLoading", Scene);
        Run("wait 2.1");
        Assert.Equal("SceneGarage", Scene);
    }

    [Fact]
    public void GarageSwitchesTrucksWithWrapBuysWithEnoughCashOnlyAndOpensLevelSelect()
    {
        Home();
        // 1500 cash equals the price of truck two but is half the 3000 of truck three, so only
        // truck two can be bought, leaving 0.
        PlayerPrefs.SetInt("PREFS_TOT_CASH", 1500);
        Run("tap LoadGarage 1", "wait 2.1", "tap OnBackButtonClicked");
        Assert.Equal("SceneHome", Scene);
        // Stepping back from the first truck wraps around to the third.
        Run("tap LoadGarage 1", "wait 2.1", "tap LoadPrevVeh");
        Assert.True(Shown("TruckSpecs3"));
        Assert.False(Shown("TruckSpecs1"));
        Assert.Equal("3000", Text("Price"));
        Assert.False(Shown("NextButton"));
        Run("tap ShowUnlockVehiclePopup");
        Assert.True(Shown("PanelNotEnoughPopup"));
        Run("tap CloseNotEnoughPopPanel", "tap LoadNextVeh");
        Assert.True(Shown("TruckSpecs1"));
        Assert.False(Shown("TruckSpecs3"));
        Run("tap LoadNextVeh", "tap ShowUnlockVehiclePopup");
        Assert.Equal("Would you like to Unlock\n this Truck for 1500 cash ?", Text("UnlockText"));
        Run("tap UnlockVehicle");
        Assert.Equal(0, PlayerPrefs.GetInt("PREFS_TOT_CASH"));
        // One flag per truck: trucks one and two are unlocked and truck three is still locked.
        Assert.Equal("110", Unlocked(GameData.PREFS_VEH_UNLOCKEDSTATUS));
        Assert.True(Shown("NextButton"));
        // The garage's settings panel applies the music volume at once and saves control choice 3
        // under the simulation control key.
        Run("tap OnSettingsButtonClicked", "set bgmVolumeSlider 0.4", "tap BGMVolumeChange", "tap SetPlayerControl 3", "tap OnSettingsClosedClickedClicked");
        Assert.Equal(0.4f, Audio("BGM").volume);
        Assert.Equal(3, PlayerPrefs.GetInt(GameData.PREFS_PLAYER_CONTROL_SIMUL));
        Run("tap OnNextButtonClicked");
        Assert.Equal("SceneLevels", Scene);
        Assert.Equal(2, PlayerPrefs.GetInt("PREFS_CUR_VEHID"));
    }

    [Fact]
    public void LevelSelectShowsLocksIgnoresLockedLevelsAndOpensUnlockedOnesThroughLoading()
    {
        Home();
        Run("tap LoadGarage 1", "wait 2.1", "tap OnNextButtonClicked", "wait 0.1");
        // Each level button holds a lock image and a number label.
        Assert.False(GameObject.Find("Level1").transform.Find("Image_Lock").gameObject.activeSelf);
        Assert.True(GameObject.Find("Level2").transform.Find("Image_Lock").gameObject.activeSelf);
        Assert.Equal("1", GameObject.Find("Level1").transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text);
        // Tapping locked level 2 leaves the player on level select.
        Run("tap OnLevelSelected 2");
        Assert.Equal("SceneLevels", Scene);
        Assert.Contains("Open URL: https://example.com/more", Run("tap OnMoreLevelsButtonClicked https://example.com/more"));
        Run("tap OnBackButtonClicked");
        Assert.Equal("SceneGarageLoading", Scene);
        Run("wait 2.1", "tap OnNextButtonClicked", "tap OnLevelSelected 1");
        Assert.Equal("SceneLevelLoading", Scene);
        Run("wait 2.1");
        Assert.Equal("ORA_SceneLevel1", Scene);
    }

    [Fact]
    public void TruckLevelLoadsGoodsAfterThreeSecondsDeliversThemAndPaysSavesUnlocksAndOpensTheNextLevel()
    {
        Home();
        Run("tap LoadGarage 1", "wait 2.1", "tap OnNextButtonClicked", "tap OnLevelSelected 1", "wait 2.1");
        Assert.True(Shown("PanelControl"));
        Assert.False(Shown("PanelGame"));
        Run("tap OnCloseControlPanel", "wait 1");
        Assert.Equal("Find the destination and\nunload the truck within 3 mins.", Text("Message"));
        // Goods load only after about three seconds in the parking area: at 2.9 s nothing is
        // loaded, and by 3.9 s one item is.
        Run("tap OnCloseMessagePanel", "drive ParkingArea", "wait 2.9");
        Assert.Equal("0", Text("Loaded"));
        Run("wait 1");
        Assert.Equal("1", Text("Loaded"));
        // Loaded goods are reparented under GoodsHolder, and the guide arrow then sits five units
        // above the destination.
        Assert.Equal("GoodsHolder", GameObject.Find("Goods").transform.parent.name);
        Assert.Equal(Position("Destination") + Vector3.up * 5, Position("ArrowHolder"));
        Run("drive Destination", "wait 0.1");
        Assert.True(Shown("PanelResultSuccess"));
        Assert.Equal("1", Text("Delivered"));
        // The reward is the seconds left times 15, rounded, plus 300. For example, 80.5 s left
        // gives 1207.5, which rounds to 1208, so the reward is 1508. The whole reward becomes the
        // saved cash, which started at 0.
        int coins = Mathf.RoundToInt(float.Parse(Text("Timer"), System.Globalization.CultureInfo.InvariantCulture) * 15) + 300;
        Assert.Equal(coins.ToString(), Text("CoinsEarned"));
        Assert.Equal(coins, PlayerPrefs.GetInt("PREFS_TOT_CASH"));
        // Finishing level one unlocks level two.
        Assert.Equal("110000000000000", Unlocked("PREFS_LEVELS_UNLOCKSTATUS"));
        Run("tap OnNextLevelButtonClicked", "wait 2.1");
        Assert.Equal("ORA_SceneLevel2", Scene);
        // Arriving at level two through the result screen shows no control panel.
        Assert.False(Shown("PanelControl"));
    }

    [Fact]
    public void PassengersBoardingTogetherTakeTheirOwnSeatsGetDownOnlyAtTheirOwnDestinationAndPayAHundredEach()
    {
        Level("SceneInfStage1");
        // Two passengers board 0.1 s apart and each takes its own seat, SP1 and SP2.
        Run("drive Passenger1", "wait 0.1", "drive Passenger2", "wait 1.3");
        Assert.Equal("SP1", GameObject.Find("Passenger1").transform.parent.name);
        Assert.Equal("SP2", GameObject.Find("Passenger2").transform.parent.name);
        Assert.Equal(2, GameObject.Find("PassengerManager").GetComponent<PassengerManager>().passengerCnt);
        // At the hospital only the second passenger gets down, and 100 is paid at once. The level
        // does not end while a passenger is still aboard.
        Run("drive Hospital", "wait 3.3");
        Assert.Equal("SP1", GameObject.Find("Passenger1").transform.parent.name);
        Assert.Null(GameObject.Find("Passenger2").transform.parent);
        Assert.Equal(100, PlayerPrefs.GetInt("PREFS_TOT_CASH"));
        Assert.False(Shown("PanelResultSuccess"));
        Run("drive Hotel", "wait 1.3");
        Assert.True(Shown("PanelResultSuccess"));
        // The final reward includes 200 for the two drop-offs. Because the saved cash equals that
        // reward, the 100 already paid is part of the total and is not counted twice.
        int coins = 200 + Mathf.RoundToInt(float.Parse(Text("Timer"), System.Globalization.CultureInfo.InvariantCulture) * 15) + 300;
        Assert.Equal(coins.ToString(), Text("CoinsEarned"));
        Assert.Equal(coins, PlayerPrefs.GetInt("PREFS_TOT_CASH"));
    }

    [Fact]
    public void LevelFailsWithTimeOverOrDamagedByWaterOrByGoodsHittingTheGround()
    {
        Home();
        Level("ORA_SceneLevel1");
        // Nothing fails during the 89 s wait. Time over comes within the next second and stops the
        // game with timeScale 0.
        Run("wait 89");
        Assert.False(Shown("PanelResultFailure"));
        Run("wait 1");
        Assert.Equal("TIME OVER", Text("FailureMsg"));
        Assert.Equal(0f, Time.timeScale);
        // Level reloads the scene, so each failure case starts from a fresh level.
        Level("ORA_SceneLevel1");
        Run("drive Water", "wait 0.1");
        Assert.Equal("DAMAGED", Text("FailureMsg"));
        Assert.Equal("Crash", Audio("SFX").clip.name);
        Level("ORA_SceneLevel1");
        // A box hitting anything else does not fail the level; only a hit with Ground does.
        Run("drive ParkingArea", "wait 4", "hit Box1", "wait 0.1");
        Assert.False(Shown("PanelResultFailure"));
        Run("hit Box1 Ground", "wait 0.1");
        Assert.Equal("DAMAGED", Text("FailureMsg"));
    }

    [Fact]
    public void InLevelPauseResumeControlsTunnelJumpCamerasResetsRestartMenuAndHome()
    {
        Home();
        Level("ORA_SceneLevel1");
        string timer = Text("Timer");
        // While paused, the timer text stays frozen and both sources are muted. Resuming restores
        // music at 0.25 and effects at 1.
        Run("tap OnPauseButtonClicked", "wait 2");
        Assert.Equal(timer, Text("Timer"));
        Assert.Equal(0f, Audio("BGM").volume);
        Assert.Equal(0f, Audio("SFX").volume);
        Run("tap OnResumeButtonClicked");
        Assert.Equal(0.25f, Audio("BGM").volume);
        Assert.Equal(1f, Audio("SFX").volume);
        Assert.NotEqual(timer, Text("Timer"));
        Run("tap SetPlayerControl 2");
        // Control choice 2 steers by accelerometer, and choice 3 switches to the steering wheel.
        Assert.True(RCC_Settings.Instance.useAccelerometerForSteering);
        Run("tap SetPlayerControl 3");
        Assert.False(RCC_Settings.Instance.useAccelerometerForSteering);
        Assert.True(RCC_Settings.Instance.useSteeringWheelForSteering);
        RCC_Camera camera = GameObject.Find("RCCCamera").GetComponent<RCC_Camera>();
        Run("tap OnTunnelEnter");
        Assert.Equal(4f, camera.height);
        Run("tap OnTunnelExit");
        Assert.Equal(3f, camera.height);
        Run("drive JumpStart");
        // The jump triggers swap the follow camera for the jump camera and back again.
        Assert.True(Shown("JumpCamera"));
        Assert.False(Shown("RCCCamera"));
        Run("drive JumpEnd");
        Assert.False(Shown("JumpCamera"));
        Assert.True(Shown("RCCCamera"));
        Run("key R", "wait 1.1");
        // Pressing R, or the reset button after hitting the wall, puts the truck back at the
        // origin within 1.1 s.
        Assert.Equal(Vector3.zero, Position("PlayerTruck1"));
        Run("drive Wall", "tap OnResetButtonClicked", "wait 1.1");
        Assert.Equal(Vector3.zero, Position("PlayerTruck1"));
        Run("drive Wall");
        // The idle reset fires after more than 250 but at most 310 checks with the truck stuck at
        // the wall.
        for (int i = 0; i < 250; i++) Run("tap MonitorIdleReset");
        Assert.Equal(Position("Wall"), Position("PlayerTruck1"));
        for (int i = 0; i < 60; i++) Run("tap MonitorIdleReset");
        Assert.Equal(Vector3.zero, Position("PlayerTruck1"));
        Run("drive Wall", "wait 0.1");
        // A short wait after hitting the wall does not move the truck by itself.
        Assert.Equal(Position("Wall"), Position("PlayerTruck1"));
        GameObject manager = GameObject.Find("GameManager");
        Run("tap OnRestartButtonClicked");
        Assert.Equal("ORA_SceneLevel1", Scene);
        // Restart reloads the scene, so the old manager is destroyed and compares false.
        Assert.False(manager);
        Run("tap OnMenuButtonClicked");
        Assert.Equal("SceneLevels", Scene);
        Level("ORA_SceneLevel1");
        Run("tap OnHomeButtonClicked");
        Assert.Equal("SceneHome", Scene);
    }

    [Fact]
    public void AdsShowPerScreenAndAfterResultsUnpaidPurchasesUnlockNothingAndTheAdGameLinkIsTracked()
    {
        string home = Home();
        // Ad, analytics and store calls are printed to the console, so these checks read them from
        // Run's captured output.
        Assert.Contains("Ads: banner show banner", home);
        Assert.Contains("Ads: show video", home);
        Assert.Contains("Analytics: APP INSTALL / https://example.com/ad / success", Run("tap OnAdGameButtonClicked https://example.com/ad"));
        // The base constructor sets the store to answer unpaid, so each purchase reports "not
        // paid" and unlocks nothing.
        Assert.Contains("Store: purchase iap_unlock_all: not paid", Run("tap LoadGarage 2", "tap OnYesUnlockButtonClicked"));
        Assert.Contains("Ads: banner hide", Run("tap LoadGarage 1", "wait 2.1"));
        Assert.Contains("Store: purchase iap_unlock_allveh: not paid", Run("tap OnUnlockAllVehiclesButtonClicked"));
        Assert.True(Shown("UnlockAllButton"));
        Assert.Contains("Ads: banner hide", Run("tap OnNextButtonClicked", "wait 0.1"));
        Run("tap OnUnlockAllButtonClicked");
        Assert.True(Shown("UnlockAllButton"));
        // The failed unlock-all purchase leaves only level one unlocked and the all-completed flag
        // at 0.
        Assert.Equal("100000000000000", Unlocked("PREFS_LEVELS_UNLOCKSTATUS"));
        Assert.Equal(0, PlayerPrefs.GetInt("PREFS_ALL_LEVELS_COMPLETED"));
        Assert.Contains("Ads: banner show banner", Run("tap OnLevelSelected 1", "wait 0.1"));
        string level = Level("ORA_SceneLevel1");
        Assert.Contains("Ads: load rewardedVideo", level);
        string result = Run("drive Water", "wait 0.1");
        Assert.Contains("Ads: banner show banner", result);
        Assert.Contains("Ads: show video", result);
    }

    [Fact]
    public void ShowcaseDrivesOutAndBackAndDeleteAllWipesSavedProgress()
    {
        // Home is loaded directly, skipping the splash.
        Load("SceneHome");
        Run("wait 40");
        // The showcase truck drives out to about x 14 by 40 s, is still near there at 50 s, is
        // back near 0 by 100 s and then stays put.
        Assert.InRange(Position("Showcase").x, 13.5f, 14.5f);
        Run("wait 10");
        Assert.InRange(Position("Showcase").x, 14f, 15.5f);
        Run("wait 50");
        float back = Position("Showcase").x;
        Assert.InRange(back, -0.1f, 0f);
        Run("wait 1");
        Assert.Equal(back, Position("Showcase").x);
        // Visiting Home leaves the first-time flag at 1, and loading SceneDeleteAll clears it back
        // to 0.
        Assert.Equal(1, PlayerPrefs.GetInt("PREFS_LEVELS_FIRSTTIME"));
        Load("SceneDeleteAll");
        Assert.Equal(0, PlayerPrefs.GetInt("PREFS_LEVELS_FIRSTTIME"));
    }
}
