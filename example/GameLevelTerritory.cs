// The territory parts of "GameLevel": buildings and their menus, attacks, bombs and the squad.
using UnityEngine;

namespace Example
{
	public static partial class GameLevelScene
	{
		static partial void Territory()
		{
		}
	}
}
