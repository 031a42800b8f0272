// Stand-in of the Unity engine, which no registry serves: immediate-mode GUI that keeps what each
// OnGUI drew for the host to show, and answers a button released inside its rect.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public class GUIStyle
	{
		public string name = "";
		public int fontSize;
	}

	public class GUISkin : Object { }

	public static class GUI
	{
		public static GUISkin skin;
		public static readonly List<(string kind, string text, Rect rect, string style)> drawn = new List<(string, string, Rect, string)>();
		static readonly Stack<Vector2> origins = new Stack<Vector2>();
		static Vector2 origin;

		internal static void Begin()
		{
			drawn.Clear();
			origins.Clear();
			origin = Vector2.zero;
		}

		static Rect Draw(string kind, string text, Rect position, GUIStyle style)
		{
			position.x += origin.x;
			position.y += origin.y;
			drawn.Add((kind, text, position, style?.name ?? ""));
			return position;
		}

		public static void DrawTexture(Rect position, Texture image) => Draw("texture", image.name, position, null);

		public static void Label(Rect position, string text) => Draw("label", text, position, null);

		public static void Label(Rect position, string text, GUIStyle style) => Draw("label", text, position, style);

		public static bool Button(Rect position, string text) => Button(position, text, null);

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			var r = Draw("button", text, position, style);
			float x = Input.mousePosition.x, y = Screen.height - Input.mousePosition.y;
			return Input.up && x >= r.x && x < r.x + r.width && y >= r.y && y < r.y + r.height;
		}

		public static void BeginGroup(Rect position)
		{
			origins.Push(origin);
			origin = new Vector2(origin.x + position.x, origin.y + position.y);
		}

		public static void EndGroup() => origin = origins.Pop();

		/// <summary>
		/// This only offsets by the scroll position: nothing is clipped, and the position comes
		/// back unchanged. Unity clips to the rect and returns the position the user scrolled to.
		/// </summary>
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical)
		{
			BeginGroup(new Rect(position.x - scrollPosition.x, position.y - scrollPosition.y, 0, 0));
			return scrollPosition;
		}

		public static void EndScrollView() => EndGroup();
	}
}
