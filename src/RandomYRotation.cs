/*
 * Sets a random whole-degree Y heading from 0 to 359 at start, keeping the X and Z angles.
 */
using UnityEngine;

public class RandomYRotation : MonoBehaviour {

	// Use this for initialization
	void Start () {
		transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x,  Random.Range(0,360), transform.rotation.eulerAngles.z);
	}

	
}
