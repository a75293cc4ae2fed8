/*
 * Drives one game run from typed commands and prints what changed after each. The constructor
 * resets Engine, applies the seed, routes Engine's log lines into a buffer, registers the scenes,
 * loads the first one and runs one frame. Do parses a command, reaches scene objects through Find,
 * usually advances time, and returns Screen. Screen compares the panels, labels, buttons and GUI
 * draws with the state kept from the previous call, and returns the buffered log followed by only
 * the differences.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Host
{
	/// <summary>One run of the game: the typed commands of the host, and the screen printed after each.</summary>
	public class Session
	{
		readonly StringBuilder output = new StringBuilder();
		readonly Dictionary<string, string> shown = new Dictionary<string, string>();
		string drawn = "";

		public Session(string scene, int? seed = null)
		{
			// Engine is used through static members, so it is reset first, before the seed, the
			// output and the scenes are set for this run.
			Engine.Reset();
			if (seed.HasValue) UnityEngine.Random.seed = seed.Value;
			// Every line Engine writes is collected in output, which Screen prints and then
			// clears.
			Engine.Output = line => output.AppendLine(line);
			Scenes.Register();
			Engine.LoadNow(scene);
			// One frame runs after loading, so the first Screen call sees the scene after one
			// frame.
			Engine.Frame();
		}

		public bool Quit { get { return Engine.quitRequested; } }

		/// <summary>Runs one command line and returns what it printed and what changed on the screen.</summary>
		public string Do(string line)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, 2);
			// Only the command word is lowercased and the argument keeps its case, which matters
			// because Find compares names exactly. For example, Click New game gives the command
			// click and the argument New game.
			string command = words[0].ToLowerInvariant(), argument = words.Length > 1 ? words[1].Trim() : "";
			switch (command)
			{
				case "click": Click(argument); Engine.Frame(); break;
				case "hover": WithObject(argument, go => go.SendMessage("OnHover", true, SendMessageOptions.DontRequireReceiver)); Engine.Frame(); break;
				case "key":
					KeyCode key;
					// Key names are matched without regard to case, so space and Space both work;
					// an unknown name prints a message and runs no frame.
					if (Enum.TryParse(argument, true, out key)) { Input.PressKey(key); Engine.Frame(); }
					else output.AppendLine("no key " + argument);
					break;
				case "mouse":
					string[] xy = argument.Split(' ');
					// Both numbers are parsed with the invariant culture, so 1.5 reads the same on
					// every machine.
					Input.mousePosition = new Vector3(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture), 0);
					Engine.Frame();
					break;
				case "gui": GUI.Press(argument); Engine.Frame(); break;
				// wait advances Engine by the given seconds instead of one frame; seed and show
				// advance nothing.
				case "wait": Engine.Run(float.Parse(argument, CultureInfo.InvariantCulture)); break;
				case "seed": UnityEngine.Random.seed = int.Parse(argument); break;
				case "show": Show(argument); break;
				// Program's loop stops once Quit turns true.
				case "quit": Application.Quit(); break;
				default: output.AppendLine("commands: click NAME, hover NAME, key KEYCODE, mouse X Y, gui CAPTION, wait SECONDS, seed N, show NAME, quit"); break;
			}
			return Screen();
		}

		/// <summary>The log lines since the last call, then what changed on the screen.</summary>
		public string Screen()
		{
			var changes = new StringBuilder();
			var now = new Dictionary<string, string>();
			foreach (GameObject go in Engine.SceneObjects())
			{
				string path = PathOf(go);
				GUITexture picture = go.GetComponent<GUITexture>();
				// Panels and GUITextures are recorded even when they are inactive, so a panel that
				// becomes hidden is reported. A GUITexture whose alpha is 0.01 or less counts as
				// hidden.
				if (go.GetComponent<UIPanel>() != null || picture != null)
					now["panel " + path] = go.activeInHierarchy && (picture == null || picture.color.a > 0.01f) ? "shown" : "hidden";
				// Labels and buttons of inactive objects are left out of now, so they drop out of
				// shown and are reported again when they come back.
				if (!go.activeInHierarchy) continue;
				UILabel label = go.GetComponent<UILabel>();
				if (label != null && label.enabled) now["label " + path] = label.text;
				GUIText text = go.GetComponent<GUIText>();
				// When an object has both a UILabel and a GUIText, the GUIText's text overwrites
				// the entry for that path.
				if (text != null) now["label " + path] = text.text;
				UIButton button = go.GetComponent<UIButton>();
				if (button != null) now["button " + path] = button.isEnabled ? "enabled" : "disabled";
			}
			foreach (var pair in now)
			{
				string before;
				if (shown.TryGetValue(pair.Key, out before) && before == pair.Value) continue;
				// A panel is printed when its state changes, or when it is first seen shown. A
				// label is printed when its text is non-empty or it was recorded before. A button
				// is printed when its state changes, or when it is first seen disabled. For
				// example, a new enabled button prints nothing, while a new disabled one prints
				// button path disabled. Entries that vanish from now are not printed.
				if (pair.Key.StartsWith("panel ")) { if (before != null || pair.Value == "shown") changes.AppendLine(pair.Value + ": " + pair.Key.Substring(6)); }
				else if (pair.Key.StartsWith("label ")) { if (pair.Value.Trim().Length > 0 || before != null) changes.AppendLine(pair.Key.Substring(6) + ": " + Indent(pair.Value)); }
				else if (before != null || pair.Value == "disabled") changes.AppendLine(pair.Key + " " + pair.Value);
			}
			// shown is replaced as a whole by now, so the next call compares against this call
			// only.
			shown.Clear();
			foreach (var pair in now) shown[pair.Key] = pair.Value;
			string gui = string.Join("\n", GUI.Drawn);
			// GUI draws are compared as one joined string; when they become empty, gui: nothing is
			// printed once.
			if (gui != drawn) { changes.AppendLine(gui.Length > 0 ? "gui:\n  " + Indent(gui) : "gui: nothing"); drawn = gui; }
			// Log lines come before the changes, and the buffer is then emptied so no line is
			// printed twice.
			string text2 = output.ToString() + changes;
			output.Clear();
			return text2;
		}

		static string Indent(string text) { return text.Replace("\n", "\n  "); }

		public static string PathOf(GameObject go)
		{
			string path = go.name;
			// Parent names are prepended up to the root, so an object c under b under a gives
			// a/b/c.
			for (Transform t = go.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
			return path;
		}

		/// <summary>The active object of that name or path (a/b/c), a clickable one first; else, if asked, an inactive one.</summary>
		public static GameObject Find(string name, bool activeOnly = true)
		{
			// A name matches an object's own name, its full path, or any tail of the path after a
			// slash, so Back matches every object called Back; the order of SceneObjects decides
			// among equals.
			GameObject[] all = Engine.SceneObjects().Where(g => g.name == name || PathOf(g) == name || PathOf(g).EndsWith("/" + name)).ToArray();
			// Active objects with a collider come first, then any active object, then, only when
			// activeOnly is false, the first match even if it is inactive.
			return all.FirstOrDefault(g => g.activeInHierarchy && g.GetComponent<Collider>() != null) ?? all.FirstOrDefault(g => g.activeInHierarchy)
				?? (activeOnly ? null : all.FirstOrDefault());
		}

		void WithObject(string name, Action<GameObject> action)
		{
			GameObject go = Find(name);
			if (go == null) output.AppendLine("no active object " + name);
			else action(go);
		}

		void Click(string name)
		{
			WithObject(name, go =>
			{
				UIButton button = go.GetComponent<UIButton>();
				// A disabled UIButton is reported and gets no OnClick.
				if (button != null && !button.isEnabled) { output.AppendLine(name + " is disabled"); return; }
				GUITexture picture = go.GetComponent<GUITexture>();
				if (picture != null)
				{
					Rect rect = picture.GetScreenRect();
					// The mouse goes to the centre of the picture's screen rectangle before button
					// 0 is pressed; a rectangle at 100, 50 sized 40 by 20 puts it at 120, 60.
					Input.mousePosition = new Vector3(rect.x + rect.width / 2, rect.y + rect.height / 2, 0);
					Input.PressMouseButton(0);
				}
				// lastHit is set before OnClick so that handlers reading UICamera.lastHit see this
				// object's collider, which is null when the object has none.
				UICamera.lastHit = new RaycastHit { collider = go.GetComponent<Collider>() };
				go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			});
		}

		void Show(string name)
		{
			// Inactive objects are found too, and labels are listed from all children, hidden ones
			// marked as such.
			GameObject go = Find(name, false);
			if (go == null) { output.AppendLine("no object " + name); return; }
			output.AppendLine(PathOf(go) + ": " + (go.activeInHierarchy ? "active" : "inactive") + " at " + go.transform.position);
			output.AppendLine("  rotation " + go.transform.eulerAngles);
			if (go.audio != null && go.audio.clip != null) output.AppendLine("  clip " + go.audio.clip.name + (go.audio.isPlaying ? " playing" : ""));
			if (go.renderer != null) output.AppendLine("  colour " + (Color32)go.renderer.material.color);
			if (go.animation != null) output.AppendLine("  animation " + (go.animation.isPlaying ? "playing" : "stopped"));
			UISprite sprite = go.GetComponent<UISprite>();
			if (sprite != null) output.AppendLine("  fill " + sprite.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
			foreach (UILabel label in go.GetComponentsInChildren<UILabel>(true))
				output.AppendLine("  " + PathOf(label.gameObject) + (label.gameObject.activeInHierarchy ? "" : " (hidden)") + ": " + Indent(label.text));
		}
	}
}
