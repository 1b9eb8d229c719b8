/*
 * Links a waypoint to the next one in its parent group and turns it to face that waypoint.
 * GetWaypointSettings reads number suffixes from the parent's and the siblings' names and picks
 * the sibling numbered one higher. When no such sibling exists it wraps to the first child. Start
 * copies the inspector UIL values into plain fields.
 */
using UnityEngine;
using System;

public class Waypoint : MonoBehaviour {
	public Transform next;
	public GameObject ParentGO;
	public int WaypointID;
	
	public Transform GO1;
	
	[SerializeField] UIL UseInLevel;
		[Serializable] public class UIL {
		public bool ObstacleAvoider;
		public Vector3 avoider;
	}
	
	[HideInInspector] public bool ObstacleAvoider;
	[HideInInspector] public Vector3 avoider;
	
	// Use this for initialization
	void Start () {
		ObstacleAvoider = UseInLevel.ObstacleAvoider;
		avoider = UseInLevel.avoider;
	}
	
	public void GetWaypointSettings() {
		int TempID = 0;
		ParentGO = transform.parent.gameObject;
		// Tries the last two characters as a number and falls back to the last one. For example,
		// "Path12" gives 12 and "Path_3" gives 3.
		if (int.TryParse(ParentGO.name.Substring(ParentGO.name.Length-2), out TempID)) {
			EditorGizmosParentID = TempID;
    	} else {
			EditorGizmosParentID = int.Parse(ParentGO.name.Substring(ParentGO.name.Length-1));
		}
	
		if (int.TryParse(transform.name.Substring(transform.name.Length-2), out TempID)) {
			WaypointID = TempID;
    	} else {
			WaypointID = int.Parse(transform.name.Substring(transform.name.Length-1));
		}
		
		// Take care of next transform
		for(int i=0;i<ParentGO.transform.childCount;i++){
			TempID = 0;
			if (int.TryParse(ParentGO.transform.GetChild(i).name.Substring(ParentGO.transform.GetChild(i).name.Length-2), out TempID)) {
	    	} else {
				TempID = int.Parse(ParentGO.transform.GetChild(i).name.Substring(ParentGO.transform.GetChild(i).name.Length-1));
			}
			
			// Stops at the first sibling numbered WaypointID+1. If the last child is reached
			// without a match, next becomes the first child, which closes the loop.
			if (TempID == WaypointID+1) {
				next = ParentGO.transform.GetChild(i).transform;
				break;
			} else {
				if (i == 0) {
					GO1 = ParentGO.transform.GetChild(i).transform;
				}
				
				// Reset If no next found and does not ONLY have 1 Waypoint
				if (i == ParentGO.transform.childCount-1) {
					next = GO1;
				}
			}
		}
		
		// Set rotation between this waypoint and the next. desired yaw
		Vector3 relativePos = next.transform.position - transform.position;
		// Zeroing the height keeps only the yaw. Slerp clamps its factor, so at 60 fps
		// (deltaTime*90 is about 1.5) the waypoint turns fully in one call.
		relativePos.y = 0;
		Quaternion rotation = Quaternion.LookRotation(relativePos);
		
		// Slowy rotate to that direction
		transform.rotation = Quaternion.Slerp(transform.rotation,rotation,Time.deltaTime*90);
	}
	
	private int EditorGizmosParentID = 1;
	private bool EditorGizmosVar;
	
	private Color Colors;
	public void OnDrawGizmos() {
		
	}
}
