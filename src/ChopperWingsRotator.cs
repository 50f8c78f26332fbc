using UnityEngine;

/// <summary>
/// Spins up by one unit per frame until maxSpeed, so ramp time depends on frame rate.
/// </summary>
public class ChopperWingsRotator : MonoBehaviour {

    public float speed;
    public float maxSpeed;
    // Use this for initialization
    void Start() {
        speed = 0;
    }

    // Update is called once per frame
    void Update() {

        if (speed < maxSpeed)
            speed += 1;
        // speed is degrees per second about the local up axis.
        transform.Rotate(Vector3.up * Time.deltaTime * speed, Space.Self);
    }
}
