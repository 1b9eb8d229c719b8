/*
 * Replaces placeholder map markers under this object with icon meshes from the Indicators/GI
 * prefab. Start finds the child named FindName and maps its name to a package, taxi or car icon.
 * That icon moves from a fresh GI instance onto this object, at the old marker's position, and
 * gets a TextureFaceCamera wired to the car's MainCarScript. Except for taxis, the EnterIndicator
 * child is replaced the same way by the parking-point icon.
 */
using UnityEngine;

public class ReplaceIndicators : MonoBehaviour {

	public string FindName;
	private GameObject OriginalIndicator;

	private string Indicatorname;
	// Use this for initialization
	void Start () {
		OriginalIndicator = transform.Find(FindName).gameObject;
		if(OriginalIndicator.name == "PackageIndicator"){
			Indicatorname = "Icon_Package";
		}
		if(OriginalIndicator.name == "TaxiIndicator"){
			Indicatorname = "Icon_Taxi";
		}	
		if(OriginalIndicator.name == "GarageIndicator"){
			Indicatorname = "Icon_Car";
		}				
		GameObject GI = (GameObject)Instantiate(Resources.Load("Indicators/GI", typeof(GameObject)));
		GameObject go = GI.transform.Find(Indicatorname).gameObject;
		go.GetComponent<MeshRenderer>().enabled = true;					
		// Reparenting before Destroy(GI) below keeps this icon alive when the rest of the prefab
		// instance is removed.
		go.transform.parent = transform;									
		go.transform.position = OriginalIndicator.transform.position;
		go.name = Indicatorname;
		go.transform.localScale = Vector3.one;
		go.isStatic = true;
		go.AddComponent<TextureFaceCamera>();
		go.GetComponent<TextureFaceCamera>().MCS = GameObject.Find("Car").GetComponent<MainCarScript>();
		
		if(Indicatorname != "Icon_Taxi"){
			GameObject EnterIndicator = transform.Find("EnterIndicator").gameObject;
			go = GI.transform.Find("Icon_parking_point").gameObject;
			go.GetComponent<MeshRenderer>().enabled = true;					
			go.transform.parent = transform;									
			go.transform.position = EnterIndicator.transform.position;
			go.transform.localEulerAngles = new Vector3(0,90,-180);
			go.name = EnterIndicator.name;
			go.transform.localScale = Vector3.one;			
			go.isStatic = true;
			Destroy(EnterIndicator);		
		}
	
		Destroy(GI);
		Destroy(OriginalIndicator.gameObject);
	}

	
}
