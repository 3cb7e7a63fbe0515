// Stand-in for the Unity engine: immediate-mode GUI (GUI, GUIStyle, GUIContent, GUISkin, Font); the last pass is kept for the screen dump.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		internal static readonly List<string> drawn = new List<string>();
		static GUISkin currentSkin;

		public static Color color = Color.white;

		public static GUISkin skin {
			get { return currentSkin ?? (currentSkin = new GUISkin()); }
		}

		// GUI space has y from the top of the screen.
		static bool PointerWentDownIn(Rect r)
		{
			Vector3 p = Input.mousePosition;
			return Input.down && r.Contains(new Vector3(p.x, Screen.height - p.y, 0f));
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			drawn.Add("GUI texture " + (!image ? "none" : image.name == "" ? "unnamed" : image.name) + " " + position);
		}

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode)
		{
			// The scale mode is ignored here, while Unity uses it to fit the image into the
			// rectangle.
			DrawTexture(position, image);
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			drawn.Add("GUI label \"" + text + "\" " + position);
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			drawn.Add("GUI button \"" + text + "\" " + position);
			// True in the frame the pointer goes down inside the rectangle, whereas Unity reports
			// the click when the mouse is released over the button.
			return PointerWentDownIn(position);
		}
	}

	public sealed class GUIStyleState
	{
		public Color textColor = new Color(0f, 0f, 0f);
	}

	public sealed class GUIStyle
	{
		public int fontSize;
		public Font font;
		public TextAnchor alignment;
		public bool wordWrap;
		public GUIStyleState normal = new GUIStyleState();

		public GUIStyle()
		{
		}

		public GUIStyle(GUIStyle other)
		{
			fontSize = other.fontSize;
			font = other.font;
			alignment = other.alignment;
			wordWrap = other.wordWrap;
			normal.textColor = other.normal.textColor;
		}

		public static GUIStyle none {
			get { return new GUIStyle(); }
		}

		// Each character is half the font size wide; a line is the font size high.
		public Vector2 CalcSize(GUIContent content)
		{
			int size = fontSize > 0 ? fontSize : 13;
			int length = content.text == null ? 0 : content.text.Length;
			return new Vector2(size * 0.5f * length, size);
		}
	}

	public sealed class GUIContent
	{
		public string text;

		public GUIContent(string text)
		{
			this.text = text;
		}
	}

	public sealed class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle();
	}

	public sealed class Font : Object
	{
	}

	public enum TextAnchor
	{
		UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight
	}

	public enum ScaleMode
	{
		StretchToFill, ScaleAndCrop, ScaleToFit
	}
}
