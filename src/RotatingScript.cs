/*
 * Turns the object 2 degrees about its local Z axis every frame, so its speed follows the frame
 * rate.
 */
using UnityEngine;

public class RotatingScript : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		transform.Rotate(0,0,2);
	}
}
