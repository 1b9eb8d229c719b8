using UnityEngine;

/**
 * This behaviour is being used by NGUI widgets as steering wheels or rotary dials.
 * Apply the script to an NGUI widget then use an UIEventListener (see below) to drag it around.
 */

public class NGUI_Steering : MonoBehaviour
{
		
		// Widget used as steering wheel
		private UIWidget uiWidget;
		// The 2D screen position of the Widget's center.
		private Vector3 wheelCenter;
		// Wheel's angle change accumulator.
		private float wheelAngle;

		// Begining angle (angle between widget's center and user touch or mouse click).
		private float wheelOldAngle;
		// The maximum rotation angle of the wheel.
		public float wheelAngleMax = 500.0f;
		// The speed (angle/sec) at which the steering rotate back to center
		public float speedRotateBack = 1000.0f;
		// Is fully rotated back to angle 0?
		private bool isReset;
		// The 2D screen position of user's mouse click or touch pad touch.
		private Vector3 Tend;
		// The UI root object holding the HUD_CameraScript
		private GameObject HUD;
		// User is currently touching the screen or the mouse's down
		private bool isPressed;
		public bool Pressing;
		// The value of the steering's current angle, scaled to +1..-1, where +1 is right and -1 is left.
		public float wheelAngleScaledToOne;
		// Camera that's rendering the framework's UI / HUD, usually, it's the NGUI multicam for HUD. Must assign in inspector panel.
		public Camera camera;

		void Start ()
		{
				HUD = GameObject.Find ("UI Root");
				uiWidget = GetComponent<UIWidget> ();
				// World space into 2D space.
				wheelCenter = camera.WorldToScreenPoint (uiWidget.worldCenter);
				log ("Widget Center: " + wheelCenter.ToString ());
		}

		void Update ()
		{
				// Tend is the location of a user's touch position or mouse position
				Tend = HUD.GetComponent<HUD_CameraScript> ().Tend;
				
				if (!isPressed && !isReset) {
						// Not pressing and not reset yet, then we keep rotating back.
						resetWheel ();
				}
		}
		
		/// <summary>
		/// Raises the press event. We use NGUI's UIEventListener to make this widget bindable by self. See Inspector Panel.
		/// </summary>
		/// <param name="isPressed">If set to <c>true</c> we are pressed/touched. Otherwise it's a releasing event.</param>
		void OnPress (bool isPressed)
		{
				this.isPressed = isPressed;

				// Calculate the begining angle every time the user is touching the wheel, just in case the user touch inside the circle but not at the center,
				// thus we calculate the begining angle here.
				wheelOldAngle = Vector2.Angle (Vector2.up, new Vector3 (Tend.x - wheelCenter.x, Tend.y - wheelCenter.y, 0));
				// Reset the reset flag.
				isReset = false;
		}

		/// <summary>
		/// Raises the drag event.
		/// </summary>
		/// <param name="delta">Delta.</param>
		void OnDrag (Vector2 delta)
		{
				if (isPressed) {
						doSteeringCalculations ();
						doSteeringWidgetRotation ();
				}
		}

		void doSteeringCalculations ()
		{
				// Current ending angle.
				var wheelNewAngle = Vector2.Angle (Vector2.up, new Vector3 (Tend.x - wheelCenter.x, Tend.y - wheelCenter.y, 0));
				// Calcualte the deltaAngle using the previous and current angle, thus we know the direction of rotation.
				if (Vector2.Distance (new Vector2 (Tend.x, Tend.y), new Vector2 (wheelCenter.x, wheelCenter.y)) > 10f) {
						if (Tend.x > wheelCenter.x) {
								// CLOCKWISE
								wheelAngle -= wheelNewAngle - wheelOldAngle;
						} else {
								// CCLOCKWISE
								wheelAngle += wheelNewAngle - wheelOldAngle;
						}
				}
				// Clamp angle to wheelAngleMax
				if (wheelAngle > wheelAngleMax) {
						wheelAngle = wheelAngleMax;
				} else if (wheelAngle < -wheelAngleMax) {
						wheelAngle = -wheelAngleMax;
				}
				wheelOldAngle = wheelNewAngle;
				log ("Wheel Angle: " + wheelAngle);
		}

		/// <summary>
		/// Rotats the widget.
		/// </summary>
		void doSteeringWidgetRotation ()
		{
				transform.rotation = Quaternion.Euler (0, 0, wheelAngle);
				// Scale Angle to +1..-1 - so 0.5 would be half way turned
				if (wheelAngle != 0)
						wheelAngleScaledToOne = -wheelAngle / wheelAngleMax;
				else
						wheelAngleScaledToOne = 0;
				log ("Wheel Angle Scale To One: " + wheelAngleScaledToOne);
		}

		/// <summary>
		/// Keep rotating the widget back to 0 degree when touch is released.
		/// </summary>
		void resetWheel ()
		{
				if (!Mathf.Approximately (0, wheelAngle)) {
						log ("Resetting wheel angle: " + wheelAngle);
						doSteeringWidgetRotation ();
						var pos = speedRotateBack * Time.deltaTime;
						if (Mathf.Abs (pos) > Mathf.Abs (wheelAngle)) {
								wheelAngle = 0;
								return;
						}
						if (wheelAngle > 0) {
								wheelAngle -= pos;
						} else {
								wheelAngle += pos;
						}
				} else {
						wheelAngle = 0;
						wheelAngleScaledToOne = 0;
						doSteeringWidgetRotation ();
						isReset = true;
				}
		}

		public void reset ()
		{
				wheelAngleScaledToOne = 0;
				wheelAngle = 0;
				wheelOldAngle = 0;
				isReset = false;
				isPressed = false;
		}

		void log (string info)
		{
		}
}
