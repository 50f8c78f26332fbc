/*
 * Drives a laser beam that sweeps toward points attached to the camera and raises a static death
 * event once two of those points meet. ResetTarget must be called to start it. It shows the beam,
 * puts the point group under the camera, picks a random point to aim at, and starts every point
 * gliding to the group's centre. Update then turns the beam toward its target and swaps targets
 * each time the beam lines up.
 */
using UnityEngine;

public class LaserScopeCSharp : MonoBehaviour {
	private LineRenderer lineRenderer;
	public AI AIComponent;
	public Transform mainCamTransform, PlayerHitSpawnPoints,positionOfLaserHitting;
	public float laserLookAtTargetSpeed = 0.4f,playerDistance,PlayerHitSpawnPointsConvergeSpeed=20f;
	public Transform targetSpawnPoint;
	bool rotation;
	bool isStarted;
	public delegate void CharacterDied ();
	public static event CharacterDied OnCharacterDied;

	void Awake () {
		lineRenderer = transform.GetComponent<LineRenderer>();
		lineRenderer.enabled = false;
	}

	public void ResetTarget () {
		// Runs only once, and every later call returns at once.
		if(isStarted)
			return;

		isStarted = true;
		transform.parent = null;
		lineRenderer.enabled = true;
		PlayerHitSpawnPoints.parent = mainCamTransform;
		PlayerHitSpawnPoints.localEulerAngles = Vector3.zero;
		PlayerHitSpawnPoints.localPosition = positionOfLaserHitting.localPosition;
		targetSpawnPoint = PlayerHitSpawnPoints.GetChild(Random.Range(0, PlayerHitSpawnPoints.childCount)).transform;
		transform.LookAt(targetSpawnPoint.position);
		rotation = true;
		// The tween time is PlayerHitSpawnPointsConvergeSpeed seconds, so a larger value makes the
		// points meet more slowly.
		for(int i=0;i<PlayerHitSpawnPoints.childCount;i++)
		iTween.MoveTo(PlayerHitSpawnPoints.GetChild(i).gameObject,iTween.Hash("position",Vector3.zero,"islocal",true,"time",PlayerHitSpawnPointsConvergeSpeed,"easetype",iTween.EaseType.linear));
	}
	
	void Update () {
		if(rotation && targetSpawnPoint){
		Quaternion lookAtTarget = Quaternion.LookRotation(targetSpawnPoint.position - transform.position,Vector3.up);
		transform.rotation = Quaternion.Slerp(transform.rotation, lookAtTarget, Time.deltaTime * laserLookAtTargetSpeed);
		// Measures the gap between the beam's aim point, taken at the target's range, and the
		// target itself.
		Vector3 projectedPlayerPos = transform.position + transform.forward * Vector3.Distance(transform.position, targetSpawnPoint.position);
		playerDistance = Vector3.Distance(projectedPlayerPos, targetSpawnPoint.position);
			if(playerDistance<=0.1f){
				// Needs at least two points: a target whose name contains "1" selects child 1, and
				// any other selects child 0.
				if(targetSpawnPoint.name.Contains("1"))
					targetSpawnPoint = PlayerHitSpawnPoints.GetChild(1).transform;
				else
					targetSpawnPoint = PlayerHitSpawnPoints.GetChild(0).transform;
			// Fires only when points 0 and 1 sit at exactly the same place, as the tweens draw
			// them to the centre.
			if(Vector3.Distance(PlayerHitSpawnPoints.GetChild(0).position,PlayerHitSpawnPoints.GetChild(1).position)==0 && OnCharacterDied!=null)
						OnCharacterDied();
				}
		}
	}
}
