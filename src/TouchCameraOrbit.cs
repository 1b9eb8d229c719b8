/*
 * Turns this object with one-finger drags. Horizontal drag yaws around the world up axis, and
 * vertical drag pitches around the local axis. Each frame's drag is clamped to MaxSMoveSpeed
 * pixels per axis. Outside the CustomizeMenu scene it reacts only while driving and inside a
 * central screen area. In that scene it ignores two bottom corner areas.
 */
using UnityEngine;

public class TouchCameraOrbit : MonoBehaviour {
	public int MaxSMoveSpeed = 4;
	public bool InCustomizeMenu; 
	private Vector3 delta = Vector3.zero;
    private float h, v;
	private Vector3 lastPos = Vector3.zero;

    public float horozontalSpeed = 1.0f;
    public float verticalSpeed = 1.0f;
 
    void Start()
	{
		if(Application.loadedLevelName == "CustomizeMenu")
		{
			InCustomizeMenu = true;
		}
	}
	
    void Update()
    {
		// && binds tighter than ||, so this passes when ActivateFlashBack and PopOpen are both 0
		// or both 1.
		if(PlayerPrefs.GetInt("ActivateFlashBack") == 0 && PlayerPrefs.GetInt("PopOpen") == 0 || PlayerPrefs.GetInt("ActivateFlashBack") == 1 && PlayerPrefs.GetInt("PopOpen") == 1)
		{
        	if (Input.touchCount == 1)
        	{
            	Touch theTouch = Input.GetTouch(0);
			 
				if(!InCustomizeMenu)
				{
					if(GameObject.Find("Car").GetComponent<MainCarScript>().OnFoot == false)
					{
						// A central region; on a 1920x1080 screen, x lies between about 549 and
						// 1371 and y between 360 and 810.
						if(Input.mousePosition.x > Screen.width / 3.5f)
						{
							if(Input.mousePosition.x < Screen.width - Screen.width / 3.5f)
							{
								if(Input.mousePosition.y > Screen.height / 3)
								{
									if(Input.mousePosition.y < Screen.height - Screen.height / 4)
									{
										// Inside the outer check, this also means
										// ActivateFlashBack is 0.
										if(PlayerPrefs.GetInt("PopOpen") == 0)
										{
						if (theTouch.phase == TouchPhase.Moved)
            				{
						    		delta = theTouch.deltaPosition;
									// With MaxSMoveSpeed 4, a delta of (10, -7) is clamped to (4,
									// -4).
									if(delta.y > MaxSMoveSpeed)
									{
										delta.y = MaxSMoveSpeed;
									}
									if(delta.y <- MaxSMoveSpeed)
									{
										delta.y = -MaxSMoveSpeed;
									}
									if(delta.x > MaxSMoveSpeed)
									{
										delta.x = MaxSMoveSpeed;
									}
									if(delta.x <- MaxSMoveSpeed)
									{
										delta.x = -MaxSMoveSpeed;
									}
				        		h = horozontalSpeed * delta.x;
					        	v = verticalSpeed * delta.y;
				        		transform.Rotate(-v, 0, 0, Space.Self);
				        		transform.Rotate(0, h, 0, Space.World);
            				}
										}
									}
								}
							}
						}
					}
				}
				else
				{
					//CHECK BUTTON AREA//					
					bool inButtonArea = false;
					if(theTouch.position.x < Screen.width / 4)
					{
						if(theTouch.position.y < Screen.height / 2.5f)
						{inButtonArea = true;}
					}
					// Screen.width / 4 is integer division applied before the 2.8 factor; at width
					// 1920 this gives 480 * 2.8 = 1344.
					if(theTouch.position.x > Screen.width / 4 * 2.8f)
					{
						if(theTouch.position.y < Screen.height / 3.5f)
						{inButtonArea = true;}
					}
					
					
					
					if (!inButtonArea && theTouch.phase == TouchPhase.Moved)
            		{
						  delta = theTouch.deltaPosition;
							if(delta.y > MaxSMoveSpeed)
							{
								delta.y = MaxSMoveSpeed;
							}
							if(delta.y <- MaxSMoveSpeed)
							{
								delta.y = -MaxSMoveSpeed;
							}
							if(delta.x > MaxSMoveSpeed)
							{
								delta.x = MaxSMoveSpeed;
							}
							if(delta.x <- MaxSMoveSpeed)
							{
								delta.x = -MaxSMoveSpeed;
							}
        		h = horozontalSpeed * delta.x;
			        v = verticalSpeed * delta.y;
        		transform.Rotate(-v, 0, 0, Space.Self);
        		transform.Rotate(0, h, 0, Space.World);
            }
					
				}
			}
			// The pitch clamp runs on every frame the outer check passes, with or without a touch.
			// It also sets roll to zero.
			if(!InCustomizeMenu)
			{
			if (transform.rotation.eulerAngles.x < 20)
			{
				transform.eulerAngles = new Vector3( 20, transform.rotation.eulerAngles.y,0);
			}
		
			if (transform.rotation.eulerAngles.x > 88)
			{
				transform.eulerAngles = new Vector3(88,transform.rotation.eulerAngles.y,0);
			}
			}
			else
			{
				if (transform.rotation.eulerAngles.x < 10)
			{
				transform.eulerAngles = new Vector3( 10, transform.rotation.eulerAngles.y,0);
			}
		
			if (transform.rotation.eulerAngles.x > 80)
			{
				transform.eulerAngles = new Vector3(80,transform.rotation.eulerAngles.y,0);
			}
			}
		}
	}
		
}
