// The host's part: starts the engine stand-in with the scenes and assets, steps the frames and
// carries out the typed commands, one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Example
{
	public class Session
	{
		public const string Commands = "click OBJECT METHOD | swipe left|right|up|down | back | wait SECONDS | screen | prefs | pos OBJECT | offline | online | quit";

		public bool Quit { get { return Host.QuitRequested; } }

		/// <summary>Loads "Splash", with dataDir as the persistent data folder.</summary>
		public static Session Start(string dataDir)
		{
			Host.Scenes["Splash"] = Scenes.Splash;
			Host.Scenes["Game"] = Scenes.Game;
			Host.Start(dataDir, Assets.Register, "Splash");
			return new Session();
		}

		public void Run(string line)
		{
			string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) return;
			Host.Print("> " + line.Trim());
			switch (words.Length > 1 ? words[0] : words[0] + "/0")
			{
				case "click":
					GameObject target = Find(words[1]);
					if (target == null || words.Length < 3) break;
					// A press reaches only what the player sees: the object or a control below it on screen.
					if (Array.Exists(target.GetComponentsInChildren<dfControl>(false), Shown)) target.SendMessage(words[2]);
					else Host.Print("  " + words[1] + " is not on screen");
					break;
				case "swipe":
					Swipe(words[1]);
					break;
				case "back/0":
					Host.KeyUp(KeyCode.Escape);
					Host.Step();
					break;
				case "wait":
					Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
					break;
				case "screen/0":
					foreach (string control in OnScreen()) Host.Print("  " + control);
					foreach (string label in Host.GuiLabels) Host.Print("  GUI label: " + label);
					break;
				case "prefs/0":
					foreach (string pref in Host.SavedPrefs()) Host.Print("  " + pref);
					break;
				case "pos":
					GameObject g = Find(words[1]);
					if (g != null) Host.Print("  " + g.name + " at " + g.transform.position);
					break;
				case "offline/0":
					Host.SetOnline(false);
					break;
				case "online/0":
					Host.SetOnline(true);
					break;
				case "quit/0":
					Application.Quit();
					break;
				default:
					Host.Print("  commands: " + Commands);
					break;
			}
		}

		public void Wait(float seconds)
		{
			int frames = (int)Math.Round(seconds / Host.FrameTime);
			for (int i = 0; i < frames && !Quit; i++) Host.Step();
		}

		static GameObject Find(string name)
		{
			GameObject g = GameObject.Find(name);
			if (g == null) Host.Print("  no active object " + name);
			return g;
		}

		/// <summary>A finger drag of 100 pixels over two frames.</summary>
		static void Swipe(string direction)
		{
			Vector2 start = new Vector2(Screen.width / 2, Screen.height / 2);
			Vector2 move;
			switch (direction)
			{
				case "left": move = new Vector2(-100f, 0f); break;
				case "right": move = new Vector2(100f, 0f); break;
				case "up": move = new Vector2(0f, 100f); break;
				case "down": move = new Vector2(0f, -100f); break;
				default: Host.Print("  swipe left|right|up|down"); return;
			}
			Host.Touch(new Touch { fingerId = 0, position = start, phase = TouchPhase.Began, tapCount = 1 });
			Host.Step();
			Host.Touch(new Touch { fingerId = 0, position = start + move, phase = TouchPhase.Moved, tapCount = 1 });
			Host.Step();
		}

		/// <summary>
		/// Whether the control is on screen: active, and visible with every control above it. The
		/// GUI's y points up from the screen's top edge, so a control at y above 0 lies off screen.
		/// </summary>
		static bool Shown(dfControl control)
		{
			for (Transform t = control.transform; t != null; t = t.parent)
			{
				dfControl c = t.GetComponent<dfControl>();
				if (c != null && (!c.IsVisible || c.Position.y > 0f)) return false;
			}
			return control.gameObject.activeInHierarchy;
		}

		/// <summary>Each control on screen: its path, then its text, sprite or bar value.</summary>
		public static List<string> OnScreen()
		{
			List<string> shown = new List<string>();
			foreach (GameObject g in Host.SceneObjects())
			{
				dfControl control = g.GetComponent<dfControl>();
				if (control == null || !Shown(control)) continue;
				string path = g.name;
				for (Transform t = g.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
				if (control is dfLabel) path += ": \"" + ((dfLabel)control).Text + "\"";
				else if (control is dfButton) path += ": [" + ((dfButton)control).Text + "]";
				else if (control is dfSprite) path += ": sprite " + ((dfSprite)control).SpriteName;
				else if (control is dfProgressBar) path += ": " + ((dfProgressBar)control).Value.ToString("0.0") + " of " + ((dfProgressBar)control).MaxValue;
				shown.Add(path);
			}
			return shown;
		}
	}
}
