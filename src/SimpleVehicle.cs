/*
 * Spins a vehicle's wheels in step with its spline mover's speed while it is active. StopCar and
 * TurnOffColliders both halt the spin. StopCar also activates and starts a given character object,
 * and TurnOffColliders disables each wheel's BoxCollider. Reaching the path end raises a static
 * event that listeners handle as the enemy car escaping.
 */
using UnityEngine;
using SWS;

public class SimpleVehicle : MonoBehaviour
{

    public delegate void EnemyCarEscaped();

    public Transform[] wheelsArray;
    public static event EnemyCarEscaped OnEnemyCarEscaped;
    public splineMove splineMoveObj;
    public bool isActive = true;

    // Update is called once per frame
    void Update()
    {
        if (isActive)
        {
            foreach (Transform wheelsObj in wheelsArray)
            {
                // Spin rate scales with the spline speed: at speed 10 each wheel turns 1000
                // degrees per second about its negative x axis.
                wheelsObj.Rotate(-Vector3.right * Time.deltaTime * splineMoveObj.speed * 100);
            }
        }
    }

    public void StopCar(GameObject objToBeTurnedOn)
    {
        isActive = false;

        // A null argument only stops the car; otherwise the object is switched on first so that
        // its CharacterBehaviour can be started.
        if (objToBeTurnedOn)
        {
            objToBeTurnedOn.SetActive(true);

            if (objToBeTurnedOn.GetComponent<CharacterBehaviour>())
                objToBeTurnedOn.GetComponent<CharacterBehaviour>().startCharacterBehaviour();
        }
    }

    public void ReachedEndPoint_LevelFailed()
    {
        if (OnEnemyCarEscaped != null)
            OnEnemyCarEscaped();
    }

    public void TurnOffColliders()
    {
        isActive = false;
        foreach (Transform wheelsObj in wheelsArray)
        {
            // Each wheel must carry a BoxCollider for this loop to work.
            wheelsObj.GetComponent<BoxCollider>().enabled = false;
        }

    }
}
