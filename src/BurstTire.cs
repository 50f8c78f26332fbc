/*
 * Handles a tire hit: stops the spline mover, plays the named animation and turns off the
 * vehicle's colliders. If the character escapes or a gang is set, a coroutine continues the
 * sequence; otherwise the static OnEnemyCarAccident event is raised.
 */
using UnityEngine;
using System.Collections;
using SWS;

public class BurstTire : MonoBehaviour
{
	#region Variables

	public delegate void EnemyCarAccident ();
	public static event EnemyCarAccident OnEnemyCarAccident;
	public SimpleVehicle simpleVehicleController;
	public splineMove sMToBeStop;
	public Animation animation_;
	public string nameOfAnim;
	public bool isGang;
	public bool isCharacterEscaped;
	public Animation carDoorAnim;
	public CharacterBehaviour enemyChar;
	public GameObject gang;
	#endregion

	#region Public Methods

	public void HitTire(){
		sMToBeStop.Stop ();
		
		animation_.Play (nameOfAnim);
		simpleVehicleController.TurnOffColliders ();
		if (isCharacterEscaped || isGang) {
			StartCoroutine (FurtherMechanism ());
		} else if (OnEnemyCarAccident != null) {
			OnEnemyCarAccident ();
		}
	}
	#endregion

	#region EVENTS
	/// <summary>
	/// On escape, waits 5 seconds, opens the car door and alerts the enemy; otherwise waits 2
	/// seconds and swaps the enemy for the gang object.
	/// </summary>
	IEnumerator FurtherMechanism(){
		if (isCharacterEscaped) {
			yield return new WaitForSeconds(5.0f);
			carDoorAnim.Play ("CriminalCarDoorOpenAnim");
			enemyChar.onAlert ();
		} else {
			yield return new WaitForSeconds(2.0f);
			enemyChar.gameObject.SetActive (false);
			gang.SetActive (true);
		}
	}
	#endregion
}
