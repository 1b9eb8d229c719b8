// The city parts of "GameLevel": traffic and pedestrians, the car dealer, the garage, the
// forklift, indicators, the house ad and the scenery scripts.
using UnityEngine;

namespace Example
{
	public static partial class GameLevelScene
	{
		static partial void City()
		{
		}
	}
}
