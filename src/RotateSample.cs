/*
 * Ping-pongs an x-axis RotateBy of 0.25 forever, starting after 0.4 seconds.
 */
using UnityEngine;

public class RotateSample : MonoBehaviour{
	void Start (){
		iTween.RotateBy(gameObject, iTween.Hash("x", 0.25, "easeType", "easeInOutBack", "loopType", "pingPong", "delay", .4));
	}
}
