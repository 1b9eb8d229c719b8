using UnityEngine;

public class ForkLiftDownPrevention : MonoBehaviour {
    private bool HitSomething;
    private GameObject hu;
    private int tim;
    private Transform RC2;

	void Start () {
        hu = GameObject.Find("UI Root");
        RC2 = GameObject.Find("RayCaster2").transform;
	}
	
	void Update () {
        tim++;
        if (tim > 2) {
            tim = 0;
            RaycastHit hit;
            if (Physics.Raycast(transform.position, -(Vector3.up), out hit, 0.02f)) {
                if (hit.transform.gameObject.name != "HIT1" && hit.transform.gameObject.name != "HIT2" && hit.transform.gameObject.name != "PickUpCoin") {
                    hu.GetComponent<HUD_CameraScript>().ForkLiftPrevention = true;
                }
            }
            else {
                hu.GetComponent<HUD_CameraScript>().ForkLiftPrevention = false;
            }
        }
	}
}
