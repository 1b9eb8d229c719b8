/*
 * Keeps this sprite turned toward the main camera, and bobs it within 0.25 units of its start
 * height when NoMovement is false. Both happen only while the player is near. MCS tells whether to
 * measure from the character on foot or from the car.
 */
using UnityEngine;

public class TextureFaceCamera : MonoBehaviour
{
	public MainCarScript MCS;
	private int SkipFrame;
	private float MaxAbove;
	private float MaxBelow;
	private int skipp = 30;
	private bool MovingUp;
	private bool InRange;
	public bool NoMovement;
	private Camera CAM;
	// Use this for initialization
	void Start () 
	{
		MaxAbove = transform.position.y + 0.25f;
		MaxBelow = transform.position.y - 0.25f;
		skipp += Random.Range(25,20);
		NoMovement = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(InRange)
		{
			if(NoMovement == false)
			{
				if(MovingUp)
				{
		   			transform.Translate(Vector3.up / 2 * Time.deltaTime);
				}
				else
				{
		   			transform.Translate(Vector3.down / 2 * Time.deltaTime);
				}
			
				// Direction flips once the height passes either limit. Movement is half a unit per
				// second.
				if(transform.position.y > MaxAbove)
				{
					MovingUp = false;
				}
				if(transform.position.y < MaxBelow)
				{
					MovingUp = true;
				}
			}
			// Distance is checked only about once every skipp frames. The object switches on
			// within 35 units and off at 70 or more; the gap keeps it from toggling at a single
			// boundary.
			if(SkipFrame > skipp)
			{
			 	SkipFrame = 0;
					// The camera is found again by name when it is missing or inactive.
					if(CAM == null || CAM.gameObject.activeSelf == false)
					{
				 		CAM = GameObject.Find("Main Camera").camera;	
					}
				
					if(CAM != null)
					{
						transform.rotation = Quaternion.LookRotation(CAM.transform.forward);
						transform.eulerAngles = new Vector3(transform.eulerAngles.x-110, transform.eulerAngles.y + 180, transform.eulerAngles.z);
						if(MCS.OnFoot)
						{
				 			if(Vector3.Distance(transform.position,MCS.TempCharacter.transform.position) >= 70)
				 			{
				 				InRange = false;
				 			}
						}
						else
						{
				 			if(Vector3.Distance(transform.position,MCS.TempCar.transform.position) >= 70)
				 			{
				 				InRange = false;
				 			}

						}
					}
				
			}
			else
			{
			 	SkipFrame++;
			}
		}
		else
		{
		 	SkipFrame++;
		 	if(SkipFrame > skipp)
		 	{
		 	SkipFrame = 0;
		 	if(MCS.OnFoot)
		 	{
		  		if(Vector3.Distance(transform.position,MCS.TempCharacter.transform.position) <= 35)
		  		{
		   		SkipFrame = 0;
		   		InRange = true;
		  		}
		 	}
		 	else
		 	{
		  		if(Vector3.Distance(transform.position,MCS.TempCar.transform.position) <= 35)
		  		{
		   		SkipFrame = 0;
		   		InRange = true;
		  		}
		 	}
		 	}
		}
	}
}
