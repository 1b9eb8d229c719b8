/*
 * Empty Unity component; its Start and Update callbacks do nothing.
 */
using UnityEngine;

public class ZenmerexScript1 : MonoBehaviour {
	void Start () {
	
	}
	
	void Update () {
	
	}
}
