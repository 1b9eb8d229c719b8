// What GameLevel needs on every car prefab besides the customize parts: the parking, flashback and
// sound scripts, the "Colliders" holder of the body collider, and the (hidden) direction "Arrow".
using UnityEngine;

namespace Example
{
	public static partial class Cars
	{
		static partial void AddDrivingParts(GameObject car)
		{
			car.tag = "Player";
			car.AddComponent<ParkingSpot>();
			car.AddComponent<FlashBackScript>();
			car.AddComponent<CarAudio>();
			BoxCollider body = car.GetComponent<BoxCollider>();
			Ui.Node(car.transform, "Colliders").AddComponent<BoxCollider>().size = body.size;
			Object.DestroyImmediate(body);
			GameObject arrow = Ui.Node(car.transform, "Arrow", 0, 2, 0);
			arrow.AddComponent<MeshRenderer>();
			arrow.AddComponent<DirectionalArrow>();
		}
	}
}
