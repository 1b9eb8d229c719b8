// The "Shop" scene LoadingScreen opens as number 6. No first-commit script belongs to it
// (ShopScript is GameLevel's in-game shop), so it is only the UI root, its camera and the curtain.
using UnityEngine;

namespace Example
{
	public static class ShopScene
	{
		public static void Build()
		{
			Ui.MainCamera(new Vector3(0, 3, -10));
			Ui.Curtain(Ui.Root());
		}
	}
}
