// Stand-in for the engine's immediate-mode GUI (GUI, GUILayout, GUIStyle): what OnGUI draws is
// recorded for the host to print; GUI.Button returns true in the frame after the host presses a
// button of that caption.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIStyleState
	{
		public Color textColor = Color.black;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
	}

	public sealed class GUILayoutOption { }

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		static string pressNext, pressed;
		static List<string> drawing = new List<string>();

		/// <summary>What OnGUI drew in the last frame, a line an element.</summary>
		public static IReadOnlyList<string> Drawn { get; private set; } = new List<string>();

		/// <summary>The host presses the button of that caption; it answers in the next frame.</summary>
		public static void Press(string caption) { pressNext = caption; }

		internal static void Reset() { pressNext = pressed = null; drawing = new List<string>(); Drawn = drawing; }

		internal static void BeginFrame()
		{
			pressed = pressNext;
			pressNext = null;
			drawing = new List<string>();
		}

		internal static void EndFrame()
		{
			Drawn = drawing;
			pressed = null;
		}

		internal static void Record(string line) { drawing.Add(line); }

		public static bool Button(Rect position, string text)
		{
			Record("[button " + text + "]");
			return text == pressed;
		}

		public static Rect Window(int id, Rect rect, WindowFunction func, string title)
		{
			Record("window \"" + title + "\":");
			func(id);
			Record("end of window \"" + title + "\"");
			return rect;
		}
	}

	public static class GUILayout
	{
		public static void Label(string text, params GUILayoutOption[] options) { GUI.Record(text); }

		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options)
		{
			GUI.Record(style != null && style.normal.textColor != Color.black ? text + " (color " + (Color32)style.normal.textColor + ")" : text);
		}

		public static void FlexibleSpace() { }

		public static Vector2 BeginScrollView(Vector2 position, params GUILayoutOption[] options) { return position; }

		public static void EndScrollView() { }

		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }

		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
	}
}
