/*
 * Marks the current parking spot as occupied while this object's trigger overlaps both the HIT1
 * and HIT2 colliders of that level's spot. Only a matching spot sets a flag. Leaving any HIT1 or
 * HIT2 clears its flag and ObjectParked.
 */
using UnityEngine;

public class ParkingObjectScript : MonoBehaviour {

    public Save_score saves;

    private MainCarScript MCS;
    
    private bool hit1;
    private bool hit2;

	
	// Use this for initialization
	void Start () {
        MCS = GameObject.Find("Car").GetComponent<MainCarScript>();
	}
	
	// Update is called once per frame
	void Update () {
        // Sets ObjectParked again on every frame while both flags stay set.
        if (hit1 && hit2)
            MCS.TempCar.GetComponent<ParkingSpot>().ObjectParked = true;
	}

    /// <summary>
    /// Clears only the flags. ObjectParked keeps its value until the next trigger exit.
    /// </summary>
    public void RESET() {
        hit1 = false;
        hit2 = false;
    }

    void OnTriggerEnter(Collider other) {        

        if (other.name == "HIT1") {
            Debug.Log(other.transform.parent.name);
            // For current_lvl 3 the required parent name is "parking_spot_3_1".
            if (other.transform.parent.name == "parking_spot_" + saves.current_lvl + "_1")
                hit1 = true;
        }
        if (other.name == "HIT2" && other.transform.parent.name == "parking_spot_" + saves.current_lvl + "_1")
            hit2 = true;
    }

    void OnTriggerExit(Collider other) {
       

        // Exits are not filtered by parent name, so leaving any spot's HIT1 also clears the flag.
        if (other.name == "HIT1"){
            hit1 = false;
            MCS.TempCar.GetComponent<ParkingSpot>().ObjectParked = false;
        }

        if (other.name == "HIT2")
        {
            hit2 = false;
            MCS.TempCar.GetComponent<ParkingSpot>().ObjectParked = false;
        }
        

    }
}
