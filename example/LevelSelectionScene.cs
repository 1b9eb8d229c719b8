using UnityEngine;

namespace Example
{
	public static class LevelSelectionScene
	{
		public static void Build()
		{
		}
	}
}
