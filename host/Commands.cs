using System;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace Host {
	// The player's typed commands (README.md). Run returns false on quit.
	public static class Commands {
		static bool inBackground;

		static Commands() {
			Engine.OnReset += () => inBackground = false;
		}

		public static bool Run(string line) {
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) return true;
			int space = line.IndexOf(' ');
			string command = space < 0 ? line : line.Substring(0, space);
			string arg = space < 0 ? "" : line.Substring(space + 1).Trim();
			GameObject target;
			switch (command) {
			case "click":
				target = Find(arg);
				if (target != null) target.SendMessage("OnClick");
				break;
			case "tap":
				target = Find(arg);
				if (target != null) {
					Vector3 position = target.transform.position;
					Input.SimulateTap(new Vector2(position.x, position.y));
					Engine.Step();
				}
				break;
			case "wait":
				if (!inBackground) Engine.Advance(float.Parse(arg, CultureInfo.InvariantCulture));  // a phone runs no frames for an app in the background
				break;
			case "back":
				Input.SimulateKey(KeyCode.Escape);
				Engine.Step();
				break;
			case "pause":
			case "resume":
				inBackground = command == "pause";
				Engine.SendPause(inBackground);
				Engine.Step();
				break;
			case "show":
				Console.Write(Show());
				break;
			case "quit":
				if (!inBackground && !Engine.QuitRequested) Run("pause");	// the player leaves the game: a phone sends it to the background first
				return false;
			default:
				Console.WriteLine("unknown command: " + line);
				break;
			}
			return true;
		}

		// The screen: the loaded scene, then each active label's text, sprite's name and tk2d sprite with its object path, where each scroll view stands, and the music that plays.
		public static string Show() {
			StringBuilder screen = new StringBuilder();
			screen.Append("scene: ").Append(Application.loadedLevelName).Append('\n');
			foreach (GameObject go in Engine.SceneObjects()) {
				if (!go.activeInHierarchy) continue;
				UILabel label = go.GetComponent<UILabel>();
				if (label != null) screen.Append(PathOf(go)).Append("  label: ").Append((label.text ?? "").Replace("\n", "\\n")).Append('\n');
				UISprite sprite = go.GetComponent<UISprite>();
				if (sprite != null) screen.Append(PathOf(go)).Append("  sprite: ").Append(sprite.spriteName).Append('\n');
				if (go.GetComponent<tk2dBaseSprite>() != null) screen.Append(PathOf(go)).Append("  tk2d sprite\n");
				if (go.GetComponent<UIScrollView>() != null) screen.Append(PathOf(go)).Append("  scroll: ").Append(go.transform.localPosition.x.ToString(CultureInfo.InvariantCulture)).Append('\n');
				AudioSource music = go.GetComponent<AudioSource>();
				if (music != null && music.isPlaying && music.loop) screen.Append(PathOf(go)).Append("  music: ").Append(music.clip.name).Append('\n');
			}
			return screen.ToString();
		}

		static GameObject Find(string name) {
			GameObject go = Engine.Find(name);
			if (go == null) Console.WriteLine("no active object: " + name);
			return go;
		}

		static string PathOf(GameObject go) {
			string path = go.name;
			for (Transform parent = go.transform.parent; parent != null; parent = parent.parent) path = parent.name + "/" + path;
			return path;
		}
	}
}
