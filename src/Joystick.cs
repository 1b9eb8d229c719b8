using UnityEngine;

[RequireComponent(typeof(GUITexture))]
public class Joystick : MonoBehaviour
{

	/// <summary>   The dead zone of the joystick. </summary>
	private Vector2 deadZone = Vector2.zero;
	/// <summary>   The latching value, to stop the joysitck done release while moving, and prevent dead zone changes. </summary>
	public static bool enumeratedJoysticks = false;
	/// <summary>   The touch pad view. </summary>
	private bool touchPad;
	/// <summary>   The touch zone size. </summary>
	private Rect touchZone;
	/// <summary>   The normalize. </summary>
	private bool normalize =false;
	
	/// <summary>   The joystick position. </summary>
	private Vector2 position;
	
	/// <summary>   Number of taps. </summary>
	private int tapCount;

	/// <summary>   Time window for tap. </summary>
	private float tapTimeWindow; // how much time there is left for a tap to occur
	/// <summary>   The where the finger is. </summary>
	private Vector2 fingerDownPos;
	/// <summary>   The time the finger went down. </summary>
	private float fingerDownTime;
	public Touch lasttouch;
	/// <summary>   Represents the joystick rect. </summary>
	private GUITexture gui;
	/// <summary>   The default joystick rect. </summary>
	private Rect defaultRect;
	/// <summary>   The joystick postion based on the touch. </summary>
	private Vector2 guiTouchOffset;
	/// <summary>   Center of the rect. </summary>
	private Vector2 guiCenter;
	/// <summary>   The Id of the finger touching the joystick. </summary>
	private int lastFingerId = -1;
	/// <summary>   The normal value of the joystick position, -1,1. </summary>
	public Vector2 JoystickNormals;
	/// <summary>   Joystick Boundaries! for future need </summary>
	private Boundary guiBoundary = new Boundary();
	private float maxLength = 50.0f;  //change here for the joystick clamp
	private float NormalsSmooth = 0.1f;
	/// <summary>   The tap time delta. How the for finger up event to happen. </summary>
	private static float tapTimeDelta = 0.3f;                                 //allowed time for a double tap
	/// <summary>   Initialize the join and calculate the position on the screen. </summary>
	void Start()
	{
		gui = GetComponent<GUITexture>();
		defaultRect = gui.pixelInset;
		defaultRect.x += transform.position.x * Screen.width;
		defaultRect.y += transform.position.y * Screen.height;
		transform.position = new Vector3(0, 0, transform.position.z);
		guiTouchOffset.x = defaultRect.width * 0.5f;
		guiTouchOffset.y = defaultRect.height * 0.5f;
		guiCenter.x = defaultRect.x + guiTouchOffset.x;
		guiCenter.y = defaultRect.y + guiTouchOffset.y;
		guiBoundary.min.x = defaultRect.x - guiTouchOffset.x;
		guiBoundary.max.x = defaultRect.x + guiTouchOffset.x;
		guiBoundary.min.y = defaultRect.y - guiTouchOffset.y;
		guiBoundary.max.y = defaultRect.y + guiTouchOffset.y;
	}
	
	/// <summary>   Disables the joystick and reset the latch flag. </summary>
	void Disable()
	{
		gameObject.SetActive(false);
		enumeratedJoysticks = false;
	}

	/// <summary>   Resets the joystick. </summary>
	void ResetJoystick()
	{
		// release the finger control and set the joystick back to the default position
		gui.pixelInset = defaultRect;
		lastFingerId = -1;
		position = Vector2.zero;
		JoystickNormals = Vector2.zero;
	}

	/// <summary>   Checks the latching flag. </summary>
	/// <returns>   True if latching, false if not. </returns>
	bool IsFingerDown()
	{
		return (lastFingerId != -1);
	}
	/// <summary>   Latches the finger. keep tract of which finger touched the joystick. </summary>
	/// <param name="fingerId"> Identifier for the finger. </param>
	void LatchedFinger(int fingerId)
	{
		// if another finger tries to touch the control, it is ignored until the last finger is released
		if (lastFingerId == fingerId)
			ResetJoystick();
	}
	
	
	/// <summary>   Main event, on update always update the position of the joystick. </summary>
	void Update()
	{
		if (!enumeratedJoysticks)
		{
			enumeratedJoysticks = true;
		}
		
		int count = 0;
		if (Application.platform != RuntimePlatform.Android) {
			if(Input.GetMouseButton(0))
				count=1;
		} else {
			count = Input.touchCount;
		}
		
		// adjust the tap time window while it still available
		if (tapTimeWindow > 0)
			tapTimeWindow -= Time.deltaTime;
		else
			tapCount = 0;
		
		if (count == 0)
			ResetJoystick();
		else
		{
			
			
			for (int i = 0; i < count; i++)
			{
				Touch touch;
				Vector2 touchPos;
				int fingerId;
				Vector2 cp;
				int tapcount;
				TouchPhase phase;
				if (Application.platform != RuntimePlatform.Android) {
					touchPos = (Vector2)Input.mousePosition-guiTouchOffset;
					fingerId = 1;
					cp = Input.mousePosition;
					tapcount=0;
					phase = TouchPhase.Began;
				} else {
					touch = Input.GetTouch(i);
					lasttouch = touch;
					touchPos = touch.position - guiTouchOffset;
					fingerId = touch.fingerId;
					cp = touch.position;
					tapcount = touch.tapCount;
					phase = touch.phase;
				}
				
				bool containsTouch = false;
				if (gui.HitTest(cp))
				{
					
					containsTouch = true;
					
				}
				if (containsTouch)
				{
					if (lastFingerId == -1)
					{
						lastFingerId = fingerId;
						// accumulate taps if it is within the time window
						// if this is the first touch, start the countdown
						if (tapTimeWindow > 0)
							tapCount++;
						else
						{
							tapCount = 1;
							tapTimeWindow = tapTimeDelta;
						}
						
						
						
					}
				}
				
				
				if (lastFingerId == fingerId)
				{
					// override the tap count with what the touch SDK reports if it is greater
					if (Application.platform == RuntimePlatform.Android)
					{
						if (tapcount > tapCount)
							tapCount = tapcount;
					}
					
					// change the vec2 x,y to ours
					
					Vector2 pos = new Vector2(touchPos.x, touchPos.y);
					Vector2 st = GetRadius(pos);
					gui.pixelInset = new Rect (st.x,st.y, gui.pixelInset.width, gui.pixelInset.height);
					JoystickNormals = GetJoystickNormals(st);
					if (Application.platform != RuntimePlatform.Android) {
						if(!Input.GetMouseButton(0)){
							ResetJoystick();
							Debug.Log ("Joystick Reset.");
						}
					} else {
						if (phase == TouchPhase.Ended || phase == TouchPhase.Canceled){
							ResetJoystick();
							Debug.Log ("Joystick Reset.");
						}
					}
				}
			}
		}
		
		float absJoyPosX = Mathf.Abs(position.x);
		float absJoyPosY = Mathf.Abs(position.y);
		if (absJoyPosX < deadZone.x)
			position.x = 0;
		else if (normalize)
			position.x = Mathf.Sign(position.x)
				* (absJoyPosX - deadZone.x)
					/ (1 - deadZone.x);
		if (absJoyPosY < deadZone.y)
			position.y = 0;
		else if (normalize)
			position.y = Mathf.Sign(position.y)
				* (absJoyPosY - deadZone.y)
					/ (1 - deadZone.y);
	}
	/// <summary>   Calculate the joystick normal. </summary>
	/// <param name="joystickPosition"> The joystick position. </param>
	/// <returns>   The joystick normals. </returns>
	Vector2 GetJoystickNormals(Vector2 joystickPosition)
	{
		Vector2 joyNormals = new Vector2 ();
		
		Vector2 defPos = new Vector2 (defaultRect.x, defaultRect.y);
		if((Vector2.Distance(joystickPosition,defPos) ) > 00){
			joyNormals = new Vector2 ((joystickPosition.x-defPos.x),(joystickPosition.y-defPos.y));
			return new Vector2 (joyNormals.x/maxLength,joyNormals.y/maxLength);
		}
		return joyNormals;
	}
	/// <summary>   Gets the radius value and orientation (clamp version since we dont have in Unity2D) </summary>
	/// <param name="joystickPosition"> The joystick position. </param>
	/// <returns>   The radius. </returns>
	Vector2 GetRadius(Vector2 joystickPosition)
	{
		Vector2 joyRadius = joystickPosition;
		Vector2 defPos = new Vector2 (defaultRect.x, defaultRect.y);
		if(Vector2.Distance(defPos,joystickPosition) > maxLength){
			joyRadius = joystickPosition-defPos;
			joyRadius.Normalize();
			return joyRadius*maxLength + defPos;
		}
		return joyRadius;
	}
	
	
	/// <summary>   The joystick position, orientantion and boundaries class. </summary>
	public class Boundary {
		public Vector2 min = Vector2.zero;
		public Vector2 max = Vector2.zero;
	}
	
}
