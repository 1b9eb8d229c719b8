using UnityEngine;

namespace Example
{
	public static class CustomizeScene
	{
		public static void Build()
		{
		}
	}
}
