/*
 * Shows a mission menu panel that keeps the game paused while it is open, and starts missions from
 * it. Missions 1, 2 and 4 need the player on foot and set start flags on the PlayerMovement of
 * MCS.TempCharacter. Mission 3 needs the player driving and sets flags on the ParkingSpot of
 * MCS.TempCar. When the player is in the wrong state, the menu shows a popup through
 * HUD_CameraScript and stays open.
 */
using UnityEngine;

public class GetMissions : MonoBehaviour {

	public Save_score saves;
	
	/// <summary>
	/// The panel hides itself on its first Start, so it stays hidden until OpenMenu. MCS is found
	/// from the "Car" object here, which replaces any value set in the inspector.
	/// </summary>
	void Start(){
		gameObject.SetActive(false);
		MCS = GameObject.Find("Car").GetComponent<MainCarScript>();
	}
	
	public MainCarScript MCS;
	
	public void SetupMenu(){
	}
	
	public void AcceptMission_1(){
		if(MCS.OnFoot){
			MCS.TempCharacter.GetComponent<PlayerMovement>().StartMission1Now = true;
			// FinishTimer is reset to 1.0 together with each start flag, in mission 2, 3 and 4 as
			// well.
			MCS.TempCharacter.GetComponent<PlayerMovement>().FinishTimer = 1.0f;
			CloseMenu();
		}else{
			GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().OpenTextPopUp("You need to be walking to start this mission.\n Press the 'exit car' button on the left.","");
		}
	}
	
	public void AcceptMission_2(){
		if(MCS.OnFoot){
			MCS.TempCharacter.GetComponent<PlayerMovement>().StartMission2Now = true;
			MCS.TempCharacter.GetComponent<PlayerMovement>().FinishTimer = 1.0f;
			CloseMenu();
		}else{
			GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().OpenTextPopUp("You need to be walking to start this mission.\n Press the 'exit car' button on the left.","");
		}
	}
	
	public void AcceptMission_3(){
		if(MCS.OnFoot){
			GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().OpenTextPopUp("You need to be driving a car to start this mission.\n Press the 'enter car' button on the left to enter a car.","");
		}else{
			MCS.TempCar.GetComponent<ParkingSpot>().StartMissionNow = true;
			MCS.TempCar.GetComponent<ParkingSpot>().FinishTimer = 1.0f;
			CloseMenu();
		}
	}
	
	public void AcceptMission_4(){
		if(MCS.OnFoot){
			MCS.TempCharacter.GetComponent<PlayerMovement>().StartMission4Now = true;
			MCS.TempCharacter.GetComponent<PlayerMovement>().FinishTimer = 1.0f;
			CloseMenu();
		}else{
			GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().OpenTextPopUp("You need to be walking to start this mission.\n Press the 'exit car' button on the left.","");
		}
	}
	
	/// <summary>
	/// Open and close must be paired: both set saves.Pause and the "PopOpen" pref together, so
	/// other code sees one consistent popup state.
	/// </summary>
	public void OpenMenu(){
		saves.Pause = true;
		PlayerPrefs.SetInt("PopOpen",1);
		gameObject.SetActive(true);
		SetupMenu();
	}
	
	public void CloseMenu(){
		saves.Pause = false;
		PlayerPrefs.SetInt("PopOpen",0);
		gameObject.SetActive(false);
	}
}
