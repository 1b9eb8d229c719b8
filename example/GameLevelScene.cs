// The "GameLevel" scene: the city level. The core (car, HUD, parking, end screens, pause, shop)
// is built here; the on-foot, territory and city parts come from the other GameLevel files.
using UnityEngine;

namespace Example
{
	public static partial class GameLevelScene
	{
		public static void Build()
		{
			Core();
			OnFoot();
			Territory();
			City();
		}

		static void Core()
		{
		}

		static partial void OnFoot();
		static partial void Territory();
		static partial void City();
	}
}
