/*
 * Marks the ParkingSpot on MainCarScript's TempCar as carrying a package while PlayerCrate stays
 * in this trigger, and clears the mark when the crate leaves.
 */
using UnityEngine;

public class ForkLiftItemOnFork : MonoBehaviour {
    private MainCarScript MCS;

	void Start () {
        MCS = GameObject.Find("Car").GetComponent<MainCarScript>();
	}

    void OnTriggerStay(Collider other) {
        if(other.gameObject.name == "PlayerCrate") {
            // Only on the first frame the crate counts as loaded does DirectionalArrow on Arrow
            // get its Choose call.
            if (!MCS.TempCar.GetComponent<ParkingSpot>().ForkLiftCarryingPackage) {
                MCS.TempCar.GetComponent<ParkingSpot>().ForkLiftCarryingPackage = true;
                GameObject.Find("Arrow").GetComponent<DirectionalArrow>().Choose();
            }
            MCS.TempCar.GetComponent<ParkingSpot>().ForkLiftCarryingPackage = true;
        }
    }

    void OnTriggerExit(Collider other) {
        if(other.gameObject.name == "PlayerCrate") {
            MCS.TempCar.GetComponent<ParkingSpot>().ForkLiftCarryingPackage = false;
        }
    }
}
