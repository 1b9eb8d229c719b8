/*
 * Turns the object 1 degree per frame about its local Z axis, the opposite way to RotatingScript.
 */
using UnityEngine;

public class RotatingScript2 : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		transform.Rotate(0,0,-1);
	}
}
