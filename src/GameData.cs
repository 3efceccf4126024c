/// <summary>
/// Saved-progress keys, scene names and control ids shared by the managers.
/// </summary>
public class GameData {
	public static string PREFS_MUSIC_STATE = "PREFS_MUSIC_STATE";
	public static string PREFS_CUR_LEVEL = "PREFS_CUR_LEVEL";
	public static string PREFS_PLAYER_CONTROL_SIMUL = "PREFS_PLAYER_CONTROL_SIMUL";
	public static string PREFS_IAP_UNLOCK_ALL_LEVELS = "PREFS_IAP_UNLOCK_ALL_LEVELS";
	public static string PREFS_IAP_UNLOCK_ALL_VEHICLES = "PREFS_IAP_UNLOCK_ALL_VEHICLES";
	public static string PREFS_VEH_UNLOCKEDSTATUS = "PREFS_VEH_UNLOCKEDSTATUS";
	public static string PREFS_IS_GARAGE_DONE = "PREFS_IS_GARAGE_DONE";

	public static string SCENE_HOME = "SceneHome";

	// Control ids are 1-based: id n highlights control button n-1.
	public static int CONTROL_TOUCH_ID = 1;
	public static int CONTROL_TILT_ID = 2;
	public static int CONTROL_STEERWHEEL_ID = 3;
}
