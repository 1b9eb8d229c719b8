// The typed input: one command a line, turned into pointer and key input for the running frames.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Example
{
	public static class Commands
	{
		/// <summary>Runs one typed command; false when it asks to quit. Unknown names and commands print an error.</summary>
		public static bool Run(string line)
		{
			string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) return true;
			try
			{
				switch (w[0])
				{
					case "click": Click(Target(w, 0)); break;
					case "hold": Hold(Target(w, 1), Number(w, w.Length - 1)); break;
					case "drag": Drag(Target(w, 3), Number(w, w.Length - 3), Number(w, w.Length - 2), Number(w, w.Length - 1)); break;
					case "key": Host.Key(Key(w)); break;
					case "type": Host.TypeText(line.Trim().Substring(4).TrimStart()); break;
					case "wait": Host.Run(Number(w, 1)); break;
					case "look": Look(); break;
					case "where": Where(Target(w, 0)); break;
					case "quit": return false;
					default: Console.WriteLine("error: unknown command " + w[0]); break;
				}
			}
			catch (ArgumentException e) { Console.WriteLine("error: " + e.Message); }
			return !Host.QuitRequested;
		}

		/// <summary>The object named by the words after the command, up to the given number of trailing numbers (names may hold spaces).</summary>
		static GameObject Target(string[] w, int numbers)
		{
			if (w.Length <= 1 + numbers) throw new ArgumentException(w[0] + " needs an object name" + (numbers > 0 ? " and " + numbers + " number(s)" : ""));
			string name = string.Join(" ", w, 1, w.Length - 1 - numbers);
			GameObject go = Host.Named(name);
			if (go == null) throw new ArgumentException("no object named " + name);
			return go;
		}
		static KeyCode Key(string[] w)
		{
			KeyCode k = w.Length > 1 ? Input.KeyOf(w[1]) : KeyCode.None;
			if (k == KeyCode.None) throw new ArgumentException("key needs a key name (escape, space, ...)");
			return k;
		}
		static float Number(string[] w, int i)
		{
			float f;
			if (w.Length <= i || !float.TryParse(w[i], NumberStyles.Float, CultureInfo.InvariantCulture, out f))
				throw new ArgumentException(w[0] + " needs a number as word " + (i + 1));
			return f;
		}

		/// <summary>Press and release on the object, then a moment for what it starts.</summary>
		public static void Click(GameObject go)
		{
			Host.PointerDown(Host.ScreenPointOf(go));
			Host.PointerUp();
			Host.Run(0.1f);
		}
		public static void Hold(GameObject go, float seconds)
		{
			Host.PointerDown(Host.ScreenPointOf(go));
			Host.Run(seconds);
			Host.PointerUp();
		}
		public static void Drag(GameObject go, float dx, float dy, float seconds)
		{
			Vector2 start = Host.ScreenPointOf(go);
			Host.PointerDown(start);
			int frames = Math.Max(1, (int)Math.Round(seconds / Host.FrameTime));
			for (int i = 1; i <= frames && !Host.QuitRequested; i++)
				Host.PointerMove(start + new Vector2(dx, dy) * ((float)i / frames));
			Host.PointerUp();
		}
		public static void Look()
		{
			Console.WriteLine("scene " + Application.loadedLevelName);
			foreach (UILabel label in UnityEngine.Object.FindObjectsOfType(typeof(UILabel)).Cast<UILabel>().Where(l => l.enabled))
				Console.WriteLine("  " + label.name + ": " + label.text);
			foreach (var drawn in Host.Drawn)
				Console.WriteLine("  picture " + (drawn.Key != null ? drawn.Key.name : "none") + " at " + drawn.Value.center);
		}
		static void Where(GameObject go)
		{
			Console.WriteLine(go.name + (go.activeInHierarchy ? " active" : " inactive") + " at " + go.transform.position + " turned " + go.transform.eulerAngles);
		}
	}
}
