/*
 * Stores a per-weapon upgrade value in PlayerPrefs under a shared prefix plus the weapon index;
 * reads default to 0 and saving always writes 1.
 */
using UnityEngine;
using SingleSceneTemplate;

public class PlayerPrefManager  {

	public static int getUpdateIndexOfWeapon(int weaponIndex){
		
		return PlayerPrefs.GetInt(Constants.KEY_UPGRADE_INDEX_WEAPON+weaponIndex ,0);
		}

	public static void saveUpdateIndexOfWeapon(int weaponIndex){
		PlayerPrefs.SetInt(Constants.KEY_UPGRADE_INDEX_WEAPON+weaponIndex,1);
					}

}
