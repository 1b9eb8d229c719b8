/*
 * Draws screen-space icons that point to world objects. Each OnGUI pass picks which targets matter
 * from the state in MainCarScript and TutorialScript, and UpdateArrow projects each target through
 * the camera. The icon is drawn over the target when it is on screen, or clamped to the screen
 * border when it is off screen or behind the camera. UpdateArrow fills the shared center, slope
 * and half-size fields before ProjectToEdge reads them. Scene objects are looked up by name and
 * cached in fields, and nothing is drawn while saves.Pause is set or during the first 30 OnGUI
 * calls.
 */
using System;
using UnityEngine;

public class ArrowIndicator : MonoBehaviour
{
	public Save_score saves;

	public Texture GarageIndicator;

	public Texture TruckIndicator;

	public Texture CarIndicator;

	public Texture CarIndicator2;

	public Texture CasinoIndicator;

	public Texture CrateIndicator;

	public Texture DollarIndicator;

	public Texture TaxiIndicator;

	public Texture TargetIndicator;

	public Texture TargetIndicatorTAR;

	public Texture CasinoIndicatorLIT;

	public Texture CasinoIndicatorOFF;

	public Texture TargetIndicatorSEE;

	public Texture TargetIndicatorNOSEE;

	public string tagToFind;

	public bool hoverOnScreen = true;

	public float distanceAbove = 20f;

	public float blindSpot = 0.5f;

	public float hoverAngle = 270f;

	private float xCenter;

	private float yCenter;

	private float halfSize;

	private float screenSlope;

	private Camera cam;

	private int UpdateObject;

	private GameObject StoreCar;

	private GameObject Garage;

	public GameObject CrateGO;

	private GameObject Truck;

	private GameObject Car;

	private GameObject Car2;

	private GameObject Casino;

	[HideInInspector]
	public GameObject TargetGO;

	private MainCarScript MCS;

	private GarageScript GS;

	private int ShowindicatorTimer;

	private TutorialScript TS;

	private bool hasbinintruck;

	private bool IndicatorSwitch = true;

	private float Tim1 = 3f;

	public void Start()
	{
		// Objects named "Car" and "UI Root" must exist when Start runs, because MCS and TS are
		// read on every OnGUI call without null checks.
		this.MCS = GameObject.Find("Car").GetComponent<MainCarScript>();
		this.TS = GameObject.Find("UI Root").GetComponent<TutorialScript>();
		// cam is only set when this GameObject carries a Camera, and UpdateArrow reads cam for
		// every projection, so this component must sit on a camera.
		Camera ownCamera = base.gameObject.GetComponent<Camera>();
		if (base.gameObject.GetComponent<Camera>())
		{
			this.cam = ownCamera;
		}
		// The first call still finds IndicatorSwitch true, so if a casino spin is stored the
		// casino icon switches to the lit texture straight away.
		this.SetIndicators();
		// Arrows to TargetGO use the TargetIndicatorSEE texture from the start.
		this.TargetIndicator = this.TargetIndicatorSEE;
	}

    private void SetIndicators()
	{
		// IndicatorSwitch flips on every call, and only the calls that find it true look at the
		// stored CasinoSpin count, so the check runs on every other call.
		if (this.IndicatorSwitch)
		{
			this.IndicatorSwitch = false;
			// A positive CasinoSpin count swaps the casino arrow to CasinoIndicatorLIT; the same
			// key also decides in OnGUI whether the casino arrow is drawn at all.
			if (PlayerPrefs.GetInt("CasinoSpin") > 0)
			{
				this.CasinoIndicator = this.CasinoIndicatorLIT;
			}
		}
		else
		{
			this.IndicatorSwitch = true;
		}
	}

    public void OnGUI()
    {
        // This counts OnGUI calls, not frames or seconds, and stops at 31; arrows stay hidden
        // until it passes 30.
        if (this.ShowindicatorTimer <= 30)
        {
            this.ShowindicatorTimer++;
        }
        // Tim1 starts at 3, so the first OnGUI call already exceeds 1.5 and refreshes the casino
        // texture. After that it resets to 0 and refreshes again each time the summed deltaTime
        // passes 1.5.
        this.Tim1 += Time.deltaTime;
        if (this.Tim1 > 1.5f)
        {
            this.Tim1 = 0f;
            this.SetIndicators();
        }
        if (!this.saves.Pause && this.ShowindicatorTimer > 30)
        {
            // An explicitly set TargetGO takes priority over the gangster mission target. Both are
            // drawn with a YOffset of 1, which lifts the aim point one unit above the object.
            if (this.TargetGO != null)
            {
                this.UpdateArrow(this.TargetGO, this.TargetIndicator, 1f);
            }
            else if (this.MCS.HasGangsterMission && this.MCS.CurrentGangsterMission != null)
            {
                this.UpdateArrow(this.MCS.CurrentGangsterMission, TargetIndicatorTAR, 1f);
            }
        }

		if (!this.saves.Pause && this.ShowindicatorTimer > 30)
		{
			// Outside the tutorial, arrows follow the mission state in MainCarScript; during the
			// tutorial they follow which TutorialScript step objects are active.
			if (!this.TS.TutorialIsActive)
			{
				// A name lookup runs only while its cached field is null, so a missing object is
				// searched for again on every call until it is found.
				if (this.Casino == null)
				{
					this.Casino = GameObject.Find("parking_spot_CasinoEnter");
				}
				if (this.Garage == null)
				{
					this.Garage = GameObject.Find("parking_spot_GarageEnter");
				}
				// Car is captured once a mission is taken, and Car2 while no mission is taken.
				// Neither is cleared here, so each keeps its first non-null value until that
				// object is destroyed, because a destroyed Unity object compares equal to null.
				if (this.Car == null && this.MCS.MissionTaken)
				{
					this.Car = this.MCS.MissionCar;
				}
				if (this.Car2 == null && !this.MCS.MissionTaken)
				{
					this.Car2 = this.MCS.PlayerCar;
				}
				// The finish marker is chosen only once the player carries the package, drives the
				// mission car, or is on mission type 3. MissionFinish indexes MissionsParticleList
				// and must be within its range.
				if (this.MCS.MissionFinishGO == null && this.MCS.MissionTaken)
				{
					if (this.MCS.HasPackage || this.MCS.DrivingMissionCar || this.MCS.CurrentMissionType == 3)
					{
						this.MCS.MissionFinishGO = this.MCS.MissionsParticleList[this.MCS.MissionFinish].gameObject;
					}
				}
				// For mission type 1 the crate is found by clone name, trying Package_1 through
				// Package_4 in that order; the first one present wins. The search repeats on every
				// call until a crate exists or the package is picked up.
				if (this.CrateGO == null && this.MCS.MissionTaken && this.MCS.CurrentMissionType == 1 && !this.MCS.HasPackage)
				{
					if (GameObject.Find("Package_1(Clone)") != null)
					{
						this.CrateGO = GameObject.Find("Package_1(Clone)");
					}
					else if (GameObject.Find("Package_2(Clone)") != null)
					{
						this.CrateGO = GameObject.Find("Package_2(Clone)");
					}
					else if (GameObject.Find("Package_3(Clone)") != null)
					{
						this.CrateGO = GameObject.Find("Package_3(Clone)");
					}
					else if (GameObject.Find("Package_4(Clone)") != null)
					{
						this.CrateGO = GameObject.Find("Package_4(Clone)");
					}
				}
				// The casino arrow shows only while a spin is stored; the garage arrow is drawn
				// whenever the garage object exists.
				if (this.Casino != null && PlayerPrefs.GetInt("CasinoSpin") > 0)
				{
					this.UpdateArrow(this.Casino, this.CasinoIndicator, 0f);
				}
				if (this.Garage != null)
				{
					this.UpdateArrow(this.Garage, this.GarageIndicator, 0f);
				}
				// Both the cached Car and a non-null MCS.MissionCar are required, so this arrow
				// goes away once the mission car itself is gone or is being driven.
				if (this.Car != null && !this.MCS.DrivingMissionCar && this.MCS.MissionCar != null)
				{
					this.UpdateArrow(this.Car, this.CarIndicator, 0f);
				}
				if (this.CrateGO != null && !this.MCS.HasPackage)
				{
					this.UpdateArrow(this.CrateGO, this.CrateIndicator, 0f);
				}
				// Car2 only decides whether this arrow shows; the icon itself is placed on
				// MCS.PlayerCar, which is read fresh each call.
				if (this.Car2 != null && (this.MCS.OnFoot || this.MCS.DrivingMissionCar))
				{
					this.UpdateArrow(this.MCS.PlayerCar, this.CarIndicator2, 0f);
				}
				// The dollar arrow to the drop-off appears in the same states that chose
				// MissionFinishGO, and also when the mission car is only in range.
				if (this.MCS.MissionFinishGO != null && (this.MCS.DrivingMissionCar || this.MCS.MissionCarInRange || this.MCS.HasPackage || this.MCS.CurrentMissionType == 3))
				{
					this.UpdateArrow(this.MCS.MissionFinishGO, this.DollarIndicator, 0f);
				}
			}
			else
			{
				// Each tutorial step object draws its arrow only while it is active, so several
				// arrows can show at once if more than one step object is active.
				if (this.TS.StartMission1.activeSelf)
				{
					this.UpdateArrow(this.TS.StartMission1, this.CrateIndicator, 0f);
				}
				if (this.TS.PackageObject.activeSelf)
				{
					this.UpdateArrow(this.TS.PackageObject, this.CrateIndicator, 0f);
				}
				if (this.TS.DropOff1.activeSelf)
				{
					this.UpdateArrow(this.TS.DropOff1, this.DollarIndicator, 0f);
				}
				if (this.TS.StartMission2.activeSelf)
				{
					this.UpdateArrow(this.TS.StartMission2, this.CarIndicator, 0f);
				}
				// The tutorial car arrow is hidden whenever the player is not on foot.
				if (this.TS.TutorialCar.activeSelf && this.MCS.OnFoot)
				{
					this.UpdateArrow(this.TS.TutorialCar, this.CarIndicator, 0f);
				}
				if (this.TS.DropOff2.activeSelf)
				{
					this.UpdateArrow(this.TS.DropOff2, this.DollarIndicator, 0f);
				}
				if (this.TS.StartMission3.activeSelf)
				{
					this.UpdateArrow(this.TS.StartMission3, this.TaxiIndicator, 0f);
					// During the taxi step and the third drop-off, a player on foot also gets an
					// arrow back to their own car.
					if (this.MCS.OnFoot)
					{
						this.UpdateArrow(this.MCS.PlayerCar, this.CarIndicator, 0f);
					}
				}
				if (this.TS.DropOff3.activeSelf)
				{
					this.UpdateArrow(this.TS.DropOff3, this.DollarIndicator, 0f);
					if (this.MCS.OnFoot)
					{
						this.UpdateArrow(this.MCS.PlayerCar, this.CarIndicator, 0f);
					}
				}
				if (this.TS.StartMission4.activeSelf)
				{
					this.UpdateArrow(this.TS.StartMission4, this.TargetIndicatorTAR, 0f);
				}
				// All three gangster objects must be non-null before activeSelf is read. If any of
				// them is active, one arrow points to the shared TutorialGangsterPosition rather
				// than to each gangster.
				if (this.TS.Gangster1 != null && this.TS.Gangster2 != null && this.TS.Gangster3 != null && (this.TS.Gangster1.activeSelf || this.TS.Gangster2.activeSelf || this.TS.Gangster3.activeSelf))
				{
					this.UpdateArrow(this.TS.TutorialGangsterPosition, this.TargetIndicatorTAR, 0f);
				}
			}
		}
	}

	public void UpdateArrow(GameObject ob, Texture Tex, float YOffset = 0)
	{
		// OnGUI also runs for layout and input events; drawing only on Repaint means each icon is
		// drawn once per repaint.
		if (Event.current.type.Equals(EventType.Repaint))
		{
			// These shared fields must be set before ProjectToEdge runs, since it reads xCenter,
			// yCenter, halfSize and screenSlope. A size of 120 gives a halfSize of 60.
			this.xCenter = this.cam.pixelWidth / 2f;
			this.yCenter = this.cam.pixelHeight / 2f;
			this.screenSlope = (float)this.cam.pixelHeight / this.cam.pixelWidth;
			this.halfSize = this.size / 2f;
			// The aim point is pushed distanceAbove along the camera's right-plus-up diagonal.
			// With the default of 20, it sits 20 times the square root of 2, about 28 world units,
			// up and to the right of the object, because right and up are unit vectors at right
			// angles.
			Vector3 upRight = this.cam.transform.right + this.cam.transform.up;
			Vector3 position = new Vector3(ob.transform.position.x, ob.transform.position.y + YOffset, ob.transform.position.z) + upRight * this.distanceAbove;
            // Viewport x and y run from 0 to 1 across the visible screen, and z is the depth in
            // front of the camera; a negative z means the point is behind the camera.
            Vector3 viewportPoint = this.cam.WorldToViewportPoint(position);
			// For points behind the camera, x and y are negated, so the edge arrow lands on the
			// side opposite to where the raw projection would put it.
			if (viewportPoint.z < 0f)
			{
				viewportPoint.x *= -1f;
				viewportPoint.y *= -1f;
			}
			// An arrow is drawn when the point is in front, or when it is behind and outside the
			// central blind-spot square on both axes. With blindSpot 0.5 that square spans 0.25 to
			// 0.75, so a behind point at x 0.6 is skipped while one at x -0.2, y -0.3 is drawn.
			if (viewportPoint.z > 0f || (viewportPoint.z < 0f && (viewportPoint.x > 0.5 + this.blindSpot / 2.0 || viewportPoint.x < 0.5 - this.blindSpot / 2.0) && (viewportPoint.y < 0.5 - this.blindSpot / 2.0 || viewportPoint.y > 0.5 + this.blindSpot / 2.0)))
			{
				// Viewport coordinates become GUI pixels with y flipped, because GUI y grows
				// downward; on a 1920x1080 camera, viewport (0.25, 0.75) becomes (480, 270).
				float screenX = viewportPoint.x * this.cam.pixelWidth;
				float screenY = this.cam.pixelHeight - viewportPoint.y * this.cam.pixelHeight;
				// Points behind the camera or off screen are clamped to the border; points on
				// screen are drawn at the target only when hoverOnScreen is true.
				if (viewportPoint.z < 0f || screenY < 0f || screenY > this.cam.pixelHeight || screenX < 0f || screenX > this.cam.pixelWidth)
				{
					this.CalculateAngle(this.cam.pixelWidth / 2f, this.cam.pixelHeight / 2f, screenX, screenY);
					Vector2 edgePoint = this.ProjectToEdge(screenX, screenY);
					// The texture is centered on the point by subtracting halfSize on both axes.
					Graphics.DrawTexture(new Rect(edgePoint.x - this.halfSize, edgePoint.y - this.halfSize, this.size, this.size), Tex);
				}
				else if (this.hoverOnScreen)
				{
					Graphics.DrawTexture(new Rect(screenX - this.halfSize, screenY - this.halfSize, this.size, this.size), Tex, null);
				}
			}
		}
	}

	private float CalculateAngle(float x1, float y1, float x2, float y2)
	{
		// Returns the direction from (x1, y1) to (x2, y2) in degrees, in GUI coordinates where y
		// points down. Atan only covers -90 to 90, so 180 is added when the second point lies to
		// the left; for example, dx -1 and dy 0 give 180.
		float dx = x2 - x1;
		float dy = y2 - y1;
		float radians = Mathf.Atan(dy / dx);
		// Converts radians to degrees.
		float degrees = radians * 180f / Mathf.PI;
		if (dx < 0f)
		{
			degrees += 180f;
		}
		return degrees;
	}

	private Vector2 ProjectToEdge(float x2, float y2)
	{
		// Works from the screen center outward; comparing the offset's slope with the screen's
		// height-to-width slope tells whether a line from the center leaves through the top or
		// bottom or through a side.
		float dx = x2 - this.cam.pixelWidth / 2f;
		float dy = y2 - this.cam.pixelHeight / 2f;
		float slope = dy / dx;
		Vector2 result = new Vector2(0f, 0f);
		float scale;
		// A slope steeper than the screen diagonal means the top or bottom edge. A target straight
		// above or below has dx 0, which makes slope infinite, so it also lands here.
		if (slope > this.screenSlope || slope < -this.screenSlope)
		{
			// scale stretches the offset so its vertical part just reaches the border minus halfSize,
			// keeping the whole icon on screen; for a point above the screen it is made positive.
			// On 1920x1080, an offset of (0, -1080) gives 480/-1080, flipped to 0.444, and the
			// result (960, 60).
			scale = (this.yCenter - this.halfSize) / dy;
			if (dy < 0f)
			{
				result.y = this.halfSize;
				scale *= -1f;
			}
			else
			{
				result.y = this.cam.pixelHeight - this.halfSize;
			}
			result.x = this.xCenter + dx * scale;
		}
		else
		{
			// Side-edge case, with the same scaling along x: an offset of (1920, 0) gives scale =
			// 900/1920 = 0.46875 and the result (1860, 540).
			scale = (this.xCenter - this.halfSize) / dx;
			if (dx < 0f)
			{
				result.x = this.halfSize;
				scale *= -1f;
			}
			else
			{
				result.x = this.cam.pixelWidth - this.halfSize;
			}
			result.y = this.yCenter + dy * scale;
		}
		return result;
	}

	private float size = 120f;
}
