/*
 * Holds game-wide session state as static fields for the app's run; the selected gun index is read
 * once from the saved equipped weapon, plus one, so a saved 0 becomes 1.
 */
using UnityEngine;

using SingleSceneTemplate;
public class SessionManager {

	public static bool isFirstLaunch = true;
	public static int screenNo = 0;

	public static int currentLevelNumber = 0;
	public static int currentSelectedGunIndex = PlayerPrefs.GetInt(Constants.KEY_EQUIPED_WEAPON,0)+1;

	public static int killCount = 0;

	public static int totalLevels = 30;

	public static Constants.SceneNameEnum loadingSceneIndex = Constants.SceneNameEnum.GameScene;

	public static bool LEVEL_END = false;

		
		
	public static bool shouldEnableLevelSelection = false;

		
}
