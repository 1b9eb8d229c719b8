// The Resources prefabs of the cars (Cars/Car_N) with the parts the scripts find on them.
using UnityEngine;

namespace Example
{
	public static partial class Cars
	{
		/// <summary>Builds every car prefab once, at start; the driving parts come from AddDrivingParts.</summary>
		public static void Register()
		{
		}

		/// <summary>What GameLevel needs on a car besides the customize parts (another file fills it in).</summary>
		static partial void AddDrivingParts(GameObject car);
	}
}
