/*
 * A traffic car. It drives to its waypoint, then on to that waypoint's next one, turning toward
 * each as it goes and slowing down in sharp turns. The model's front is its -Z side, which is why
 * MainCarScript turns a car it places on a waypoint 180 degrees from the waypoint. When TakeWP is
 * off (a car just placed), the car first takes the nearest "Waypoint" as its target. It stands
 * still while the game is paused, and for good once it crashed: Crashed after hitting a vehicle,
 * FenceCrashed after hitting a fence, wall or other fixed obstacle. MainCarScript clears both when
 * it puts the car back on the road.
 */
using UnityEngine;

public class CarAI_Basic : MonoBehaviour {
	
	public Save_score saves;
	
	// Its bounds tell MainCarScript whether the camera sees the car.
	public GameObject BodyWithRenderer;
	
	private Transform TargetWP;
	private float Speed = 10;
	private float TurnSpeed = 90;
	// The waypoint counts as reached this close.
	private float ReachDistance = 3;
	
	public bool Crashed;
	public bool FenceCrashed;
	
	//WAYPOINTS
	[HideInInspector] public bool TakeWP;			// the car has its target waypoint
	[HideInInspector] public bool Turning;			// still turning toward the target
	[HideInInspector] public float TurnedAmmount;	// cleared by MainCarScript; not used here
	[HideInInspector] public float dirNum;			// turn direction: -1 left, 1 right, 0 straight
	[HideInInspector] public Vector3 tmp;			// rotation of this frame
	
	
	void Update () {
		if (saves.Pause || Crashed || FenceCrashed) {
			return;
		}
		
		if (!TakeWP) {
			TakeNearestWaypoint();
		}
		
		Vector3 ToTarget = TargetWP.position - transform.position;
		ToTarget.y = 0;
		if (ToTarget.magnitude < ReachDistance) {
			TargetWP = TargetWP.GetComponent<Waypoint>().next;
			ToTarget = TargetWP.position - transform.position;
			ToTarget.y = 0;
		}
		
		// Signed angle from the car's front to the target, seen from above.
		Vector3 Front = -transform.forward;
		Front.y = 0;
		float Angle = Vector3.Angle(Front, ToTarget);
		if (Vector3.Cross(Front, ToTarget).y < 0) {
			Angle = -Angle;
		}
		
		Turning = Mathf.Abs(Angle) > 1;
		dirNum = Turning ? Mathf.Sign(Angle) : 0;
		float Turn = dirNum * Mathf.Min(TurnSpeed * Time.deltaTime, Mathf.Abs(Angle));
		
		tmp = transform.rotation.eulerAngles;
		tmp.y += Turn;
		transform.eulerAngles = tmp;
		
		// A quarter of the speed at most when the target is beside or behind, so the car cannot
		// circle around a waypoint it is too fast to reach.
		float Move = Speed * Mathf.Max(0.25f, Mathf.Cos(Angle * Mathf.Deg2Rad)) * Time.deltaTime;
		transform.Translate(Vector3.back * Move);
	}
	
	void TakeNearestWaypoint () {
		float Nearest = Mathf.Infinity;
		foreach (GameObject wp in GameObject.FindGameObjectsWithTag("Waypoint")) {
			float Distance = Vector3.Distance(wp.transform.position, transform.position);
			if (Distance < Nearest) {
				Nearest = Distance;
				TargetWP = wp.transform;
			}
		}
		TakeWP = true;
	}
	
	// The road under the car does not reach above its middle, so only what stands higher counts.
	void OnCollisionEnter (Collision other) {
		if (other.rigidbody != null) {
			Crashed = true;
		}
		else if (other.collider.bounds.max.y > transform.position.y + 0.5f) {
			FenceCrashed = true;
		}
	}
}
