// Stand-in for the Standard Assets camera rig (AbstractTargetFollower, PivotBasedCameraRig,
// AutoCam, ProtectCameraFromWallClip). The rig follows its target; under it sits a pivot and,
// further down, the camera, which stays originalDist behind its parent pivot, pulled in front of
// walls.
using UnityEngine;

public abstract class AbstractTargetFollower : MonoBehaviour {

	public enum UpdateType { FixedUpdate, LateUpdate }

	public UpdateType updateType;

	protected Transform target;

	public virtual void SetTarget(Transform newTarget) {
		target = newTarget;
	}

	void FixedUpdate() {
		if (updateType == UpdateType.FixedUpdate && target != null) FollowTarget(Time.deltaTime);
	}

	void LateUpdate() {
		if (updateType == UpdateType.LateUpdate && target != null) FollowTarget(Time.deltaTime);
	}

	protected abstract void FollowTarget(float deltaTime);
}

/// <summary>A follower whose camera hangs under a pivot child: the rig moves, the pivot tilts.</summary>
public abstract class PivotBasedCameraRig : AbstractTargetFollower {
}

/// <summary>Eases the rig to its target's position and turns it toward the target's flat forward.</summary>
public class AutoCam : PivotBasedCameraRig {

	const float MoveSpeed = 8f;
	const float TurnSpeed = 3f;

	protected override void FollowTarget(float deltaTime) {
		transform.position = Vector3.Lerp(transform.position, target.position, MoveSpeed * deltaTime);
		Vector3 forward = target.forward;
		forward.y = 0f;
		if (forward.sqrMagnitude < 1e-6f) return;
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(forward, Vector3.up), TurnSpeed * deltaTime);
	}
}

/// <summary>
/// Each LateUpdate puts the rig's camera originalDist behind its parent pivot, or just in front of
/// the nearest solid collider on that line (colliders around the pivot itself, such as the
/// target's own, do not count).
/// </summary>
public class ProtectCameraFromWallClip : MonoBehaviour {

	const float ClipMargin = 0.1f;
	const float ClosestDistance = 0.5f;

	public float originalDist = 7f;

	void LateUpdate() {
		Camera cam = GetComponentInChildren<Camera>(true);
		if (cam == null || cam.transform.parent == null) return;
		Transform pivot = cam.transform.parent;
		float dist = originalDist;
		Ray ray = new Ray(pivot.position, -pivot.forward);
		foreach (RaycastHit hit in Physics.RaycastAll(ray, originalDist)) {
			if (hit.collider.isTrigger || hit.collider.bounds.Contains(pivot.position)) continue;
			dist = Mathf.Max(ClosestDistance, hit.distance - ClipMargin);
			break;
		}
		cam.transform.localPosition = new Vector3(0f, 0f, -dist);
	}
}
