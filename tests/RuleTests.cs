/*
 * Plays game rules end to end through the scripted driver from GameTest: each test seeds
 * PlayerPrefs, loads a scene, sends "tap", "hit", "wait" and "drive" commands through Run, then
 * checks shown objects, texts and saved unlock flags, which Unlocked reads back as strings of ones
 * and zeros.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// The rules the jobs rest on: unlocking, lives, delivery, the store.
public class RuleTests : GameTest
{
    [Fact]
    public void ReplayingAnEarlierLevelUnlocksNothingAndLevelFifteenOpensFreeModeAndItsStages()
    {
        Home();
        // Fifteen level flags with only indexes 0 to 2 true give "111" and twelve zeros, so
        // finishing level 1 must leave that string as it is.
        PlayerPrefsX.SetBoolArray("PREFS_LEVELS_UNLOCKSTATUS", Enumerable.Range(0, 15).Select(i => i < 3).ToArray());
        PlayerPrefs.SetInt(GameData.PREFS_CUR_LEVEL, 1);
        Level("ORA_SceneLevel1");
        Deliver();
        Assert.True(Shown("PanelResultSuccess"));
        Assert.Equal("111000000000000", Unlocked("PREFS_LEVELS_UNLOCKSTATUS"));
        Assert.Equal(1, PlayerPrefs.GetInt(GameData.PREFS_CUR_LEVEL));
        // The 2.1-second wait gives the scene change time to finish before Scene is checked.
        Run("tap OnNextLevelButtonClicked", "wait 2.1");
        Assert.Equal("ORA_SceneLevel2", Scene);
        PlayerPrefsX.SetBoolArray("PREFS_LEVELS_UNLOCKSTATUS", Enumerable.Repeat(true, 15).ToArray());
        Level("ORA_SceneLevel15");
        Deliver();
        Assert.Equal(1, PlayerPrefs.GetInt("PREFS_ALL_LEVELS_COMPLETED"));
        Load("SceneHome");
        Assert.Equal(new string('1', 15), Unlocked("PREFS_LEVELS_UNLOCKSTATUS"));
        Run("tap LoadGarage 2", "wait 2.1", "tap OnNextButtonClicked");
        Assert.Equal("SceneInfLevels", Scene);
        Run("tap OnLevelSelected 2", "wait 2.1");
        Assert.Equal("SceneInfStage2", Scene);
    }

    [Fact]
    public void CrashesCostOneLifeWithTwoSecondsOfGraceHideTheBarsInTurnAndTheLastEndsTheLevel()
    {
        Level("ORA_SceneLevel1");
        // LifeBar1 is still shown after hitting Box1, so a box hit costs no life.
        Run("hit Box1");
        Assert.True(Shown("LifeBar1"));
        // The second wall hit comes 1.9 s after the first, inside the two-second grace, so only
        // one life is lost.
        Run("hit Wall", "wait 1.9", "hit Wall");
        Assert.False(Shown("LifeBar1"));
        Assert.True(Shown("LifeBar2"));
        // 1.9 + 0.2 = 2.1 s since the last costly hit, so grace has ended and this hit costs the
        // second life.
        Run("wait 0.2", "hit Wall");
        Assert.False(Shown("LifeBar2"));
        Assert.True(Shown("LifeBar3"));
        Assert.False(Shown("PanelResultFailure"));
        Run("wait 2.1", "hit Wall", "wait 0.1");
        Assert.False(Shown("LifeBar3"));
        Assert.Equal("DAMAGED", Text("FailureMsg"));
    }

    [Fact]
    public void GoodsAreDeliveredOnlyWhenLoadedAndOnlyAtTheirOwnDestination()
    {
        Level("ORA_SceneLevel1");
        // With no goods loaded, reaching the destination delivers nothing.
        Run("drive Destination", "wait 0.1");
        Assert.Equal("0", Text("Delivered"));
        // Retargeting the goods to Hospital means Deliver loads them but the destination doesn't
        // accept them.
        GameObject.Find("Goods").GetComponent<PickupGoods>().destinationName = DestinationZone.DestinationName.Hospital;
        Deliver();
        Assert.Equal("1", Text("Loaded"));
        Assert.Equal("0", Text("Delivered"));
        Assert.False(Shown("PanelResultSuccess"));
    }

    [Fact]
    public void APaidStoreUnlocksAllVehiclesOrAllLevelsAndHidesTheirButtons()
    {
        Home();
        Store.AnswerPaidForTest(true);
        Run("tap LoadGarage 1", "wait 2.1", "tap OnUnlockAllVehiclesButtonClicked");
        Assert.Equal("111", Unlocked(GameData.PREFS_VEH_UNLOCKEDSTATUS));
        Assert.False(Shown("UnlockAllButton"));
        Run("tap LoadNextVeh");
        Assert.False(Shown("UnlockButton"));
        Assert.True(Shown("NextButton"));
        Run("tap OnNextButtonClicked", "wait 0.1", "tap OnUnlockAllButtonClicked");
        // Buying all levels also sets the all-levels-completed flag, as finishing level 15 does.
        Assert.Equal(new string('1', 15), Unlocked("PREFS_LEVELS_UNLOCKSTATUS"));
        Assert.Equal(1, PlayerPrefs.GetInt("PREFS_ALL_LEVELS_COMPLETED"));
        Assert.False(Shown("UnlockAllButton"));
        Assert.False(GameObject.Find("Level15").transform.Find("Image_Lock").gameObject.activeSelf);
    }
}
