/*
 * At start, turns a car 180 degrees about Y when Dir is 0 or 2, two cases in three; Dir 1 leaves
 * it as placed.
 */
using UnityEngine;

public class RandomYRotationCar : MonoBehaviour {

	// Use this for initialization
	void Start () {
		int Dir = Random.Range(0,3);
		if(Dir == 0){					
			transform.Rotate(0,180,0);
		}else if (Dir == 1){
			transform.Rotate(0,0,0);
		}else{			
			transform.Rotate(0,180,0);
		}
	}

	
}
