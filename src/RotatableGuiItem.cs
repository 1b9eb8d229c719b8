/*
 * Draws a texture in the lower-left corner, a quarter of the screen wide, and turns it by the
 * angle a touch sweeps around its centre. OnGUI records the grab angle when a touch begins inside
 * the rect and updates angle and SrotateAngle as the touch moves. It copies the angle to jangle
 * and rotateAngle only while it stays within 60 degrees either way. A touch ending over wheel
 * resets them. Once nothing is rotating, Update halves SrotateAngle each frame and snaps it to
 * zero within 0.2.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RotatableGuiItem : MonoBehaviour
{
    public Vector2 size = new Vector2(128, 128);
    private Vector2 pos = new Vector2(0,0);
    public Texture2D texture;
    public float jangle;
	float angle;
	Rect rect;
	Vector2 pivot;
	bool rotating;
	float initialMouseAngle;
	bool limit = false;
	
	public float rotateAngle;
	public float SrotateAngle;
	public float steertouch;
	public float throttouch;

	public GUITexture front;
	public GUITexture back;
	public GUITexture wheel;

	float native_width = 1280f;
	float native_height = 800f;
    
    void Start()
    {
        UpdateSettings();
    }

    void UpdateSettings()
    {
        size.x = Screen.width / 4;
        size.y = size.x;
        // GUI y runs downward from the top, so a 1280x800 screen gives size 320 and a centre at
        // (180, 620).
        pos = new Vector2(size.x/2f + 20, (Screen.height - size.y/2f) - 20);
        rect = new Rect(pos.x - size.x * 0.5f, pos.y - size.y * 0.5f, size.x, size.y);
		pivot = new Vector2(rect.xMin + rect.width * 0.5f, rect.yMin + rect.height * 0.5f);
    }

    void OnGUI()
    {

		if(Application.isEditor){

			UpdateSettings();

			
		}

		

		foreach (Touch touch in Input.touches) {

			steertouch = Input.touchCount;
			
			Vector2 inputPos = new Vector2 (touch.position.x, touch.position.y);
			inputPos.y = Screen.height - inputPos.y;
			
			if (touch.phase == TouchPhase.Began && rect.Contains (inputPos)) {
				
				Vector2 touchVector = inputPos - pivot;
				// Subtracting the current angle lets a regrabbed wheel continue from where it is
				// instead of jumping.
				initialMouseAngle = (Mathf.Atan2 (touchVector.y, touchVector.x) - (angle * Mathf.Deg2Rad));
				rotating = true;
				
			} else if (touch.phase == TouchPhase.Moved & rotating) {
				Vector2 currentVector = inputPos - pivot;
				angle = (Mathf.Atan2 (currentVector.y, currentVector.x) - initialMouseAngle) * Mathf.Rad2Deg;
				
				SrotateAngle = angle/60;
				
				if(SrotateAngle < 1 && SrotateAngle > -1){
					
					jangle = angle;
					rotateAngle = jangle/60;
					
				}

			} else if (touch.phase == TouchPhase.Ended && wheel.HitTest(touch.position)) {
				rotating = false;
				angle = 0;

				jangle = 0;

				rotateAngle = 0;

			}


		}

		angle = Mathf.Clamp(angle, -360, 360);
        Matrix4x4 oldMatrix = GUI.matrix;
		GUIUtility.RotateAroundPivot(jangle, pivot);
        GUI.DrawTexture (rect, texture);
		GUI.matrix = oldMatrix;
    }

	void Update(){

		if (!rotating) {
			
			if (SrotateAngle < -0.2) {
				SrotateAngle -= SrotateAngle/2f;
			} else if (SrotateAngle > 0.2) {
				SrotateAngle -= SrotateAngle/2f;
				
			} else {
				SrotateAngle = 0;
			}
			
		} 






	}

}
