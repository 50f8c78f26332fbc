using UnityEngine;

/// <summary>
/// This class wouldn't likely be used in a production environment because it would
/// generally be better practice to animate GameObjects directly in code rather than
/// calling the MoveBy function repeatedly over time for the same movement. Instead
/// call MoveTo or MoveFrom once and let the time and looping properties take care of
/// animating the GameObject.
/// </summary>


public class MoveSample : MonoBehaviour{

	void Start (){
		// Moves 2 units on x relative to the current position and ping-pongs forever after a 0.1 s
		// delay.
		iTween.MoveBy(gameObject, iTween.Hash("x", 2, "easeType", "easeInOutExpo", "loopType", "pingPong", "delay", .1));
	}
}
