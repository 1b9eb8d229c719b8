// Stand-in for the Standard Assets car (CarController, Wheel, CarAudio): a plain driving model on
// the car's Rigidbody instead of wheel physics. Move(steer, accel) sets the Rigidbody's velocity
// along the car's forward each fixed step and turns the car about up.
using UnityEngine;

public class CarController : MonoBehaviour {

	const float MphPerMetrePerSecond = 2.23693629f;
	const float Acceleration = 6f;		// m/s gained per second at full throttle
	const float BrakeDeceleration = 15f;	// m/s lost per second at full brake
	const float CoastDeceleration = 3f;	// m/s lost per second with no pedal
	const float TurnPerMetre = 10f;		// degrees turned per metre driven at full steer
	const float MaxTurnRate = 90f;		// degrees per second at most

	public float MaxSpeed = 20f;		// m/s forward; reverse goes up to a third of it
	public int GearMode = 1;		// 1 drive, 2 reverse

	/// <summary>True while the reverse gear is in.</summary>
	public bool GoReverse { get { return GearMode == 2; } }

	/// <summary>Speed along the car's forward in miles per hour; negative when rolling backwards.</summary>
	public float CurrentSpeed {
		get {
			Rigidbody body = GetComponent<Rigidbody>();
			return body == null ? 0f : Vector3.Dot(body.velocity, transform.forward) * MphPerMetrePerSecond;
		}
	}

	/// <summary>
	/// One fixed step of driving. accel above 0 speeds up toward MaxSpeed, forward in gear 1 and
	/// backward in gear 2; below 0 brakes; 0 rolls to a stop. steer (-1 left .. 1 right) turns the
	/// car in proportion to the distance driven, so a standing car does not turn.
	/// </summary>
	public void Move(float steer, float accel) {
		Rigidbody body = GetComponent<Rigidbody>();
		if (body == null) return;
		steer = Mathf.Clamp(steer, -1f, 1f);
		accel = Mathf.Clamp(accel, -1f, 1f);
		float dt = Time.fixedDeltaTime;
		float speed = Vector3.Dot(body.velocity, transform.forward);
		if (accel > 0f) {
			float top = GoReverse ? -MaxSpeed / 3f : MaxSpeed;
			speed = Mathf.MoveTowards(speed, top, Acceleration * accel * dt);
		} else if (accel < 0f) {
			speed = Mathf.MoveTowards(speed, 0f, BrakeDeceleration * -accel * dt);
		} else {
			speed = Mathf.MoveTowards(speed, 0f, CoastDeceleration * dt);
		}
		float turn = Mathf.Clamp(steer * speed * TurnPerMetre, -MaxTurnRate, MaxTurnRate) * dt;
		transform.rotation = Quaternion.AngleAxis(turn, Vector3.up) * transform.rotation;
		body.velocity = transform.forward * speed;
		body.angularVelocity = Vector3.zero;
	}

	/// <summary>Puts the throttle on the wheels; the scripts only call it with 0, which stops the car where it is.</summary>
	public void ProcessWheels(float accel) {
		if (accel != 0f) { Move(0f, accel); return; }
		Rigidbody body = GetComponent<Rigidbody>();
		if (body == null) return;
		body.velocity = Vector3.zero;
		body.angularVelocity = Vector3.zero;
	}
}

/// <summary>A wheel hub's script. Nothing reads it: callers enable, disable and destroy it with the car.</summary>
public class Wheel : MonoBehaviour {
}

/// <summary>The car's four sounds: looping sources made on the car when it starts (null before).</summary>
public class CarAudio : MonoBehaviour {

	public AudioSource EngineSource;
	public AudioSource ThrottleSource;
	public AudioSource BrakeSource;
	public AudioSource skidSource;

	void Start() {
		if (EngineSource != null) return;
		EngineSource = MakeSource();
		ThrottleSource = MakeSource();
		BrakeSource = MakeSource();
		skidSource = MakeSource();
	}

	AudioSource MakeSource() {
		AudioSource source = gameObject.AddComponent<AudioSource>();
		source.loop = true;
		source.playOnAwake = false;
		return source;
	}
}
