// The on-foot parts of "GameLevel": the walker, the joystick, missions, picklocking and jail,
// weapons and gangsters, the casino and the tutorial.
using UnityEngine;

namespace Example
{
	public static partial class GameLevelScene
	{
		static partial void OnFoot()
		{
		}
	}
}
