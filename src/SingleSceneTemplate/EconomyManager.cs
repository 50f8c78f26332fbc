/*
 * Holds per-level mission data as parallel static arrays and builds the weapon price models once.
 * Each level array has 30 entries, indexed by level from 0, giving objective text, kills needed,
 * XP, coins and recommended weapon. The static constructor runs before the class is first used and
 * turns the price table into Weapon objects: one per table row, each with one WeaponAttribute per
 * upgrade column.
 */
using UnityEngine;
using WeaponModel;
namespace SingleSceneTemplate{
public class EconomyManager{

	/// <summary>
	/// Filled by the static constructor with 4 weapons, each holding 2 WeaponAttribute entries
	/// whose PRICE comes from _weaponPricesArr.
	/// </summary>
	public static Weapon[] _weaponsEconomyModels;
	
	public static string[] _objectiveTxts = { 
											"Kill the man dressed in black and draw your First Blood" ,"Suspect is sited with weapon hidden in a Guitar case. Kill him before he plans on something weird."
											,"Black money is being exchanged between 2 undercover thugs. Kill the one who receives the briefcase." ,"According to the reports A gangster with red hair is roaming on the streets. Kill him before he makes a move."
											,"A mafia lord is about to arrive home. This is the only chance to take him out." ,"Rescue the Hostage. Headshot are best in hostage situations" 
											,"Gangsters are travelling in a cab. Shoot the Tire and Eliminate Resistance!" 
											,"A high profile criminal is about to takeoff on his helicopter. Kill him before he escapes" 
											,"You are sighted by a Sniper. Take him down before his bullet gets you!" 
											,"Your target is to take headshot of a man wearing blue Cap."
											,"A Group of thugs is planning on something evil. Eliminate all of them before they execute their plan" 
											,"Take out the group of gangsters guarding the area where drugs are being supplied" 
											,"Shoot the Tire of the gangsters car and don't let him Escape!" 
											,"Kill the robbers running away from the crime scene!"
											,"A group of gangsters have taken control of a building. Kill all those standing on the rooftop!" 
											,"Two suicide bombers are running to Blast the Market. Kill them with Head Shots" 
											,"Prisoner van just had an accident. Inmates are trying to escape. Kill them all."
											,"A Group of thugs are planning on something. Eliminate all of them before they execute their plan"			
											,"A Sharpshooter has sighted you. Clear the Resistance before you meet the bullet." ,"There is road accident of a prisoner van and they are trying to escape. Kill all of them."
											,"Rescue the Hostage situation and Clear the Resistance!" ,"A Mafia group has gathered to Attack on Police. Take them out!"
											,"You are sighted by a Sniper. Clear the Resistance." ,"Prisoners are spreading every where in the city. Kill them all."
											,"Gangsters have sighted you. Before they take you down Kill Them All!" ,"Rescue the Hostage situation and Clear the Resistance!"
											,"A mafia group has gathered to Attack on Police. Take them out!" ,"You are sighted by a Sniper. Clear the Resistance."
											,"It's a breakout! Prisoners are everywhere. Kill them all." 
											,"Fight against those who are trying to take you down"
											};
									
	/// <summary>
	/// Kills needed per level: for example, index 23 needs 10 and index 28 needs 15.
	/// </summary>
	public static int[] _killCountArr = { 1,1,1,1,1,1,2,3,1,1,2,3,1,3,4,2,5,3,3,7,3,4,4,10,5,4,5,5,15,6 };
	/// <summary>
	/// The XP reward for index i is 10 × (i + 1), running from 10 to 300.
	/// </summary>
	public static int[] _xpArr = { 10,20,30,40,50,60,70,80,90,100,110,120,130,140,150,160,170,180,190,200,210,220,230,240,250,260,270,280,290,300 };
	/// <summary>
	/// The coin reward is 100 + 10 × index, running from 100 at index 0 to 390 at index 29.
	/// </summary>
	public static int[] _coinsArr = { 100,110,120,130,140,150,160,170,180,190,200,210,220,230,240,250
								,260,270,280,290,300,310,320,330,340,350,360,370,380,390
		}; 
	/// <summary>
	/// The recommended weapon number per level runs from 1 to 4 and never falls as the level rises.
	/// </summary>
	public static int[] _recommendedWeaponArr = { 1,1,1,1,1,1,1,1,1,1,1,2,2,2,2,2,2,2,3,3,3,3,3,3,3,4,4,4,4,4 };

	

	static void LoadlevelRewardsandChallenge (){
	}
	



	/// <summary>
	/// Store price of each gun by its upgrade index (0 and 1); the first gun is always owned, so it
	/// costs nothing.
	/// </summary>
	static int[,] _weaponPricesArr = { { 0, 0 }, { 1000, 1500 }, { 2000, 3000 }, { 3000, 4500 } };

	/// <summary>
	/// Static field initializers, _weaponPricesArr among them, have already run, so the table is
	/// filled when this reads it.
	/// </summary>
	static EconomyManager(){
		loadWeaponEconomyModels();
	}

	static void loadWeaponEconomyModels(){
		// The price table's row count sets the weapon count, here 4.
		_weaponsEconomyModels = new Weapon[_weaponPricesArr.GetLength(0)];
		for(int i = 0; i < _weaponsEconomyModels.Length; i++)
		{
			_weaponsEconomyModels[i] = new Weapon();
			// The column count sets the upgrades per weapon, here 2; for example, weapon 2,
			// upgrade 1 gets a PRICE of 3000.
			_weaponsEconomyModels[i].weaponAtributes = new WeaponAttribute[_weaponPricesArr.GetLength(1)];
			for(int j = 0; j < _weaponsEconomyModels[i].weaponAtributes.Length; j++)
			{
				_weaponsEconomyModels[i].weaponAtributes[j] = new WeaponAttribute();
				_weaponsEconomyModels[i].weaponAtributes[j].PRICE = _weaponPricesArr[i, j];
			}
		}
	}

	
}
}
