/*
 * Turns the parent transform to face the main camera every frame, and lets callers reset the
 * linked laser handler's target or destroy its object.
 */
using UnityEngine;

public class StartFiring : MonoBehaviour
{
    public Transform parent;
    public Transform mainCamTransform;
    public LaserScopeCSharp laserHandler;

    public void StartLaser()
    {
        laserHandler.ResetTarget();
    }

    void Update()
    {
        if (mainCamTransform)
        {
            parent.LookAt(mainCamTransform);
        }
    }

    public void TurnOffLaser()
    {
        Destroy(laserHandler.gameObject);
    }
}
