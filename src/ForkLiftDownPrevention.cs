/*
 * Every third frame, casts a 0.02-unit ray straight down from this object. A hit on anything
 * except HIT1, HIT2 or PickUpCoin sets ForkLiftPrevention on the HUD_CameraScript of UI Root. No
 * hit clears the flag, and a hit on one of those three leaves it unchanged.
 */
using UnityEngine;

public class ForkLiftDownPrevention : MonoBehaviour {
    private bool HitSomething;
    private GameObject UIROOT;
    private int FrameSkip;
    private Transform RayCaster2;

	void Start () {
        UIROOT = GameObject.Find("UI Root");
        RayCaster2 = GameObject.Find("RayCaster2").transform;
	}
	
	void Update () {
        FrameSkip++;
        // FrameSkip counts 1, 2, 3, and the work runs at 3 before the counter resets.
        if (FrameSkip > 2) {
            FrameSkip = 0;
            RaycastHit hit;
            if (Physics.Raycast(transform.position, -(Vector3.up), out hit, 0.02f)) {
                if (hit.transform.gameObject.name != "HIT1" && hit.transform.gameObject.name != "HIT2" && hit.transform.gameObject.name != "PickUpCoin") {
                    UIROOT.GetComponent<HUD_CameraScript>().ForkLiftPrevention = true;
                }
            }
            else {
                UIROOT.GetComponent<HUD_CameraScript>().ForkLiftPrevention = false;
            }
        }
	}
}
