/*
 * Turns the object 1 degree per frame about its local Y axis, so its speed follows the frame rate.
 */
using UnityEngine;

public class RotationArroundY : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		transform.Rotate(0,1,0);
	}
}
