using UnityEngine;

namespace Example
{
	public static class ShopScene
	{
		public static void Build()
		{
		}
	}
}
