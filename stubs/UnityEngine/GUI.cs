// Stand-in for the Unity engine: immediate-mode GUI that records what a frame draws and answers the input.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class GUI
	{
		public static GUISkin skin;
		public static Matrix4x4 matrix;
	}

	public class GUISkin : Object { }

	public class GUIStyle
	{
		public string name;

		public static implicit operator GUIStyle(string name) { return new GUIStyle { name = name }; }
	}

	public class GUILayoutOption { }

	public static class GUILayout
	{
		/// <summary>What the last frame drew, in order: texts as they are, buttons as [text], grid cells as
		/// [text] with a * behind the chosen one, sliders as "slider N: value".</summary>
		public static List<string> drawn = new List<string>();
		static Dictionary<string, int> seen = new Dictionary<string, int>();
		static int sliders;

		internal static void NewFrame()
		{
			drawn.Clear();
			seen.Clear();
			sliders = 0;
		}

		/// <summary>Counts one more control of this text; true when it is the one the input names.</summary>
		static bool Pressed(string text)
		{
			int n;
			seen[text] = n = seen.TryGetValue(text, out n) ? n + 1 : 1;
			return text == Input.press && n == Input.pressNth;
		}

		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }
		public static void BeginVertical(string text, GUIStyle style, params GUILayoutOption[] options) { drawn.Add(text); }
		public static void EndVertical() { }
		public static void FlexibleSpace() { }
		/// <summary>
		/// Returns the position it was given, so a scroll view never scrolls in this stub, unlike
		/// Unity, where dragging or the wheel changes it.
		/// </summary>
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }

		public static void Label(string text, params GUILayoutOption[] options) { drawn.Add(text); }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { drawn.Add(text); }

		public static bool Button(string text, params GUILayoutOption[] options)
		{
			drawn.Add("[" + text + "]");
			return Pressed(text);
		}

		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return Button(text); }
		public static bool Button(Texture image, GUIStyle style, params GUILayoutOption[] options) { return Button(image.name); }

		public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options)
		{
			drawn.Add("slider " + ++sliders + ": " + value);
			return Input.slider == sliders ? Mathf.Clamp(Input.sliderValue, leftValue, rightValue) : value;
		}

		public static int SelectionGrid(int selected, string[] texts, int xCount, params GUILayoutOption[] options)
		{
			drawn.Add(string.Join(" ", texts.Select((text, i) => "[" + text + "]" + (i == selected ? "*" : ""))));
			int chosen = selected;
			for (int i = 0; i < texts.Length; i++)
			{
				if (Pressed(texts[i])) chosen = i;
			}
			return chosen;
		}

		/// <summary>
		/// These ignore the size and return an empty option, unlike Unity, where such options set a
		/// control's minimum or maximum size in the layout.
		/// </summary>
		public static GUILayoutOption MinHeight(float minHeight) { return new GUILayoutOption(); }
		public static GUILayoutOption MinWidth(float minWidth) { return new GUILayoutOption(); }
		public static GUILayoutOption MaxWidth(float maxWidth) { return new GUILayoutOption(); }
	}
}
