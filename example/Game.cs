// Starts the game as the engine would: the shared save, the scene builders, then the menu.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Example
{
	public static class Game
	{
		/// <summary>The one shared save, on an object that survives scene loads.</summary>
		public static Save_score Saves;

		/// <summary>Registers every scene (in LoadingScreen's order), makes the save and loads "menu".</summary>
		public static void Start()
		{
			// The house ad's requests go to the stand-in ad server unless the http_proxy setting names a proxy.
			if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("http_proxy"))) Environment.SetEnvironmentVariable("http_proxy", HouseAdServer.Address);
			Scene("menu", MenuScene.Build);
			Scene("CustomizeMenu", CustomizeScene.Build);
			Scene("level_selection", LevelSelectionScene.Build);
			Scene("GameLevel", GameLevelScene.Build);
			Scene("Shop", ShopScene.Build);
			Host.Build(() =>
			{
				Cars.Register();
				GameObject holder = new GameObject("Save_score");
				Saves = holder.AddComponent<Save_score>();
				Saves.BundleIndentifier = Application.bundleIdentifier;
				UnityEngine.Object.DontDestroyOnLoad(holder);
			});
			Host.LoadScene("menu");
		}

		static void Scene(string name, Action build)
		{
			Host.RegisterScene(name, () => { build(); WireSaves(); });
		}

		/// <summary>Puts the shared save into every `saves` field, in the scene and in the Resources prefabs.</summary>
		static void WireSaves()
		{
			Wire("saves", Saves, Resources.LoadAll<GameObject>(""));
		}

		/// <summary>Puts the value into every public field of that name and the value's type on the scripts of the
		/// scene's root objects and of the given ones, children too.</summary>
		public static void Wire(string field, object value, params GameObject[] more)
		{
			IEnumerable<GameObject> all = UnityEngine.Object.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>().Where(g => g.transform.parent == null).Concat(more);
			foreach (GameObject root in all)
				foreach (MonoBehaviour mb in root.GetComponentsInChildren<MonoBehaviour>(true))
				{
					FieldInfo f = mb.GetType().GetField(field);
					if (f != null && f.FieldType == value.GetType()) f.SetValue(mb, value);
				}
		}
	}
}
