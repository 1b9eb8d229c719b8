/*
 * Moves the on-foot character from a virtual joystick. When the camera follow script's target
 * equals its look-at target, the joystick's x rotates Character and y moves forward. Otherwise
 * Character faces targetToLookAt and x strafes. Afterwards the stick position clears all animator
 * bools, sets one, and picks MovementSpeed. Because the speed is chosen after translating, it
 * takes effect on the next frame.
 */
using UnityEngine;

public class PlayerMoveTEST : MonoBehaviour 
{
	public Save_score saves;
	
	public SmoothFollowCS SFCS;
	
	[HideInInspector]
	public Joystick moveJoystick;

	public float MovementSpeed;
	public GameObject Character;
	private Transform thisTransform;
	private CharacterController character;
	private Vector3 velocity;
	private GameObject Pivot1;
	private GameObject Pivot2;
	
	private GameObject CamRig;
	
	void Start ()
	{
		CamRig = GameObject.Find("Main Camera");
		SFCS = CamRig.GetComponent<SmoothFollowCS>();
		
		moveJoystick = GameObject.Find("Single Joystick").GetComponent<Joystick>();
		thisTransform = GetComponent<Transform>();
		character = GetComponent<CharacterController>();
	}
	
	/// <summary>
	/// Uses LookAt for direction but restores the starting x and z angles, so only yaw changes.
	/// </summary>
	public void RotateTowardsTarget(Transform Target)
	{
        Vector3 StartAngles = Character.transform.eulerAngles;  // get the eulerAngles
        Character.transform.LookAt(Target); // set the LookAt
        Character.transform.eulerAngles = new Vector3(StartAngles.x, Character.transform.eulerAngles.y, StartAngles.z); // restore the starting x and z eulerAngles after using LookAt
	}
	
	/// <summary>
	/// Clearing every bool first ensures each branch of Update leaves exactly one state set.
	/// </summary>
	void TurnOffAllAnimations()
	{
		//Standard
		Character.GetComponent<Animator>().SetBool("Walk", false);
		Character.GetComponent<Animator>().SetBool("Run", false);
		Character.GetComponent<Animator>().SetBool("TurnLeft", false);
		Character.GetComponent<Animator>().SetBool("TurnRight", false);
		Character.GetComponent<Animator>().SetBool("Die", false);
		Character.GetComponent<Animator>().SetBool("Idle", false);
		Character.GetComponent<Animator>().SetBool("PistolIdle", false);
		Character.GetComponent<Animator>().SetBool("PistolWalk", false);
		Character.GetComponent<Animator>().SetBool("PistolStrafeLeft", false);
		Character.GetComponent<Animator>().SetBool("PistolStrafeRight", false);
		Character.GetComponent<Animator>().SetBool("RifleIdle", false);
		Character.GetComponent<Animator>().SetBool("RifleWalk", false);
		Character.GetComponent<Animator>().SetBool("RifleStrafeLeft", false);
		Character.GetComponent<Animator>().SetBool("RifleStrafeRight", false);
	}
	
	void Update ()
	{
		if(SFCS.target == SFCS.targetToLookAt)
		{
			// Rotates by x * 2 degrees each frame; for example, x = 0.5 turns 1 degree per frame.
			Character.transform.Rotate(Vector3.up * (moveJoystick.JoystickNormals.x * 2));
			transform.Translate(Character.transform.localRotation * Vector3.forward * moveJoystick.JoystickNormals.y * MovementSpeed * Time.deltaTime);
		}
		else
		{
			RotateTowardsTarget(SFCS.targetToLookAt);
			transform.Translate(Character.transform.localRotation * Vector3.forward * moveJoystick.JoystickNormals.y * MovementSpeed * Time.deltaTime);
			transform.Translate(Character.transform.localRotation * Vector3.right * moveJoystick.JoystickNormals.x * MovementSpeed * Time.deltaTime);
		}
		
		//IDLE
		if(moveJoystick.JoystickNormals.x > -0.1f && moveJoystick.JoystickNormals.x < 0.1f 
			&& moveJoystick.JoystickNormals.y > -0.1f && moveJoystick.JoystickNormals.y < 0.1f)
		{
			TurnOffAllAnimations();
			Character.GetComponent<Animator>().SetBool("Idle", true);
			
			MovementSpeed = 0;
		}
		//RUN
		else if(moveJoystick.JoystickNormals.y >= 0.8f
			|| (moveJoystick.JoystickNormals.y >= 0.15f && (moveJoystick.JoystickNormals.x >= 0.8f || moveJoystick.JoystickNormals.x <= -0.8f))
			|| (moveJoystick.JoystickNormals.y >= 0.25f && (moveJoystick.JoystickNormals.x >= 0.65f || moveJoystick.JoystickNormals.x <= -0.65f))
			|| (moveJoystick.JoystickNormals.y >= 0.35f && (moveJoystick.JoystickNormals.x >= 0.55f || moveJoystick.JoystickNormals.x <= -0.55f)))
		{
			TurnOffAllAnimations();
			Character.GetComponent<Animator>().SetBool("Run", true);
			
			MovementSpeed = 4.0f;
		}
		//JUST TURN TO THE RIGHT
		else if(moveJoystick.JoystickNormals.x > 0 && moveJoystick.JoystickNormals.x < 1
			&& moveJoystick.JoystickNormals.y < 0.2f && moveJoystick.JoystickNormals.y > -0.2f)
		{
			TurnOffAllAnimations();
			Character.GetComponent<Animator>().SetBool("TurnRight", true);
			
			MovementSpeed = 1.5f;
		}
		//JUST TURN TO THE LEFT
		else if(moveJoystick.JoystickNormals.x > -1 && moveJoystick.JoystickNormals.x < 0
			&& moveJoystick.JoystickNormals.y < 0.2f && moveJoystick.JoystickNormals.y > -0.2f)
		{
			TurnOffAllAnimations();
			Character.GetComponent<Animator>().SetBool("TurnLeft", true);
			
			MovementSpeed = 1.5f;
		}
		//JOG
		else if(moveJoystick.JoystickNormals.y < 0.8f && moveJoystick.JoystickNormals.y > -0.8f)
		{
			TurnOffAllAnimations();
			Character.GetComponent<Animator>().SetBool("Walk", true);
			
			MovementSpeed = 1.5f;
		}
		else if(moveJoystick.JoystickNormals.y < 0)
		{
			TurnOffAllAnimations();
			Character.GetComponent<Animator>().SetBool("Walk", true);
			
			MovementSpeed = 1.5f;
		}
	}
}
