/*
 * Each frame, closes the picklock screen if it exists. On a click, it raycasts from UICamera, and
 * if the hit is BailOut_btn it stores 1 under "SupersonicReward" and shows a rewarded video.
 */
using UnityEngine;

public class JailScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(GameObject.Find("NGUI_PickLockScreen") != null)
		{
		GameObject.Find("UI Root").GetComponent<PicklockingScript>().ExitPicklock ();
		}
		
		Camera cam; 
		cam = GameObject.Find("UICamera").camera;
		
		RaycastHit hit;
		Ray ray = cam.ScreenPointToRay(Input.mousePosition);
		if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hit)){
			if(hit.transform.name == "BailOut_btn")
			{
				PlayerPrefs.SetInt("SupersonicReward",1);
				Supersonic.showRewardedVideo();
			}
		}
	}
}
