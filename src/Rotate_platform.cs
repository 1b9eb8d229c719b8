/*
 * Spins the object about the world up axis at 15 degrees per second, independent of frame rate.
 */
using UnityEngine;

public class Rotate_platform : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(Vector3.up * Time.deltaTime * 15f, Space.World);
	}
}
