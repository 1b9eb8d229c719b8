using UnityEngine;

public class GateBarrierScript : MonoBehaviour {
	
	public GameObject GO;
	
	// Update is called once per frame
	void Update () {
	}
	
	
	void OnCollisionEnter(Collision Other) {
		if(Other.gameObject.name == "Car1Prefab"){
			GO.animation["idle"].speed*=-1f;
		}
		
	}
}
