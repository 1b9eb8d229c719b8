/*
 * At start, adds a random 0 to 49 to sk, giving a value from 50 to 99.
 */
using UnityEngine;

public class RotationArroundZ : MonoBehaviour {

	int skip;
	int sk = 50;

	void Start(){
		sk += Random.Range(0,50);
	}

}
