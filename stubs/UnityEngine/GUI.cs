// Stand-in for the engine (UnityEngine): the immediate-mode GUI. Nothing is drawn: each control of a pass is written to
// Player.screen, and a click reaches a Button, Toggle or SelectionGrid cell on the MouseUp pass when it names the
// control's text or style, or when the control's rect (offset by the open groups, areas and window) holds the point.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIStyle
	{
		public string name;
		public float fixedWidth, fixedHeight;

		public override string ToString() { return name; }
	}

	public class GUISkin : Object
	{
		public GUIStyle[] customStyles;
		public GUIStyle toggle;
	}

	public class GUIContent
	{
		public static readonly GUIContent none = new GUIContent();
		public string text;
		public Texture image;

		public GUIContent() { }
		public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
		/// <summary>
		/// The tooltip argument is dropped in this stub; Unity keeps it in GUIContent.tooltip.
		/// </summary>
		public GUIContent(string text, string tooltip) { this.text = text; }
	}

	public enum EventType { MouseDown, MouseUp, KeyDown, Repaint }

	public enum KeyCode { None, Space }

	public class Event
	{
		public static Event current = new Event { type = EventType.Repaint };
		public EventType type;
		public KeyCode keyCode;
		public Vector2 mousePosition;
	}

	// One control as the last pass drew it.
	public class Control
	{
		public string kind, text, image, style;
		public bool? on;
		public bool disabled;
		public Rect? rect;

		public bool Named(string label) { return label == text || label == style; }

		public override string ToString()
		{
			return kind + (string.IsNullOrEmpty(text) ? "" : " \"" + text + "\"") + (image == null ? "" : " image " + image)
				+ (style == null ? "" : " [" + style + "]") + (on == null ? "" : on.Value ? " on" : " off") + (disabled ? " disabled" : "")
				+ (rect == null || rect.Value.width == 0 ? "" : " at " + rect.Value.center.x + " " + rect.Value.center.y);
		}
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		public static int depth;
		public static GUISkin skin;
		public static Color color;
		public static bool enabled = true;
		internal static Vector2 offset;
		internal static readonly Stack<Vector2> offsets = new Stack<Vector2>();
		internal static readonly Dictionary<string, string> typed = new Dictionary<string, string>();
		internal static string nextName;

		internal static void Push(Rect r) { offsets.Push(offset); offset = new Vector2(offset.x + r.x, offset.y + r.y); }
		internal static void Pop() { offset = offsets.Pop(); }

		// Writes the control to the screen list and tells whether the click of this pass reaches it.
		internal static bool Draw(string kind, string text, GUIStyle style, bool? on = null, Rect? rect = null, Texture image = null)
		{
			if (rect != null)
				rect = new Rect(rect.Value.x + offset.x, rect.Value.y + offset.y, rect.Value.width, rect.Value.height);
			var control = new Control { kind = kind, text = text, image = image ? image.name : null, style = style == null ? null : style.name, on = on, disabled = !enabled, rect = rect };
			Player.screen.Add(control);
			return enabled && Event.current.type == EventType.MouseUp && Player.Reaches(control);
		}

		// A text field named by SetNextControlName returns what the host typed into it.
		internal static string Field(string kind, string text, GUIStyle style, char mask = '\0')
		{
			string typedText;
			if (nextName != null && typed.TryGetValue(nextName, out typedText))
			{
				text = typedText;
				typed.Remove(nextName);
			}
			Draw(kind, (mask == '\0' ? text : new string(mask, text.Length)) + " (" + nextName + ")", style);
			nextName = null;
			return text;
		}

		public static bool Button(Rect r, string text, GUIStyle style) { return Draw("Button", text, style, null, r); }
		public static bool Button(Rect r, GUIContent content, GUIStyle style) { return Draw("Button", content.text, style, null, r, content.image); }
		public static bool Toggle(Rect r, bool value, GUIContent content, GUIStyle style) { return Draw("Toggle", content.text, style, value, r) != value; }
		public static void Label(Rect r, string text, GUIStyle style) { Draw("Label", text, style, null, r); }
		public static void Label(Rect r, Texture image, GUIStyle style) { Draw("Label", null, style, null, r, image); }
		public static void Box(Rect r, GUIContent content, GUIStyle style) { Draw("Box", content.text, style, null, r); }
		public static void DrawTexture(Rect r, Texture image) { Draw("Texture", null, null, null, r, image); }
		public static void BeginGroup(Rect r, GUIStyle style) { Push(r); }
		public static void BeginGroup(Rect r, Texture image, GUIStyle style) { Draw("Group", null, style, null, r, image); Push(r); }
		public static void EndGroup() { Pop(); }
		public static void SetNextControlName(string name) { nextName = name; }

		/// <summary>
		/// Unity's GUI.Window returns the window's rect, which callers use to keep a moved window;
		/// this stub returns nothing.
		/// </summary>
		public static void Window(int id, Rect r, WindowFunction function, string text, GUIStyle style)
		{
			Draw("Window", text, style, null, r);
			Push(r);
			function(id);
			Pop();
		}
	}

	// Layout is not computed: layout controls have no rect, so a click reaches them by their text or style.
	public static class GUILayout
	{
		public static void BeginArea(Rect r) { GUI.Push(r); }
		public static void BeginArea(Rect r, GUIStyle style) { GUI.Push(r); }
		public static void EndArea() { GUI.Pop(); }
		/// <summary>
		/// This stub's layout groups do nothing, whereas Unity arranges the enclosed controls in a
		/// row or column.
		/// </summary>
		public static void BeginHorizontal() { }
		public static void EndHorizontal() { }
		public static void BeginVertical(GUIStyle style) { }
		public static void EndVertical() { }
		/// <summary>
		/// This stub always returns the scroll position it is given, whereas Unity returns it
		/// changed by the user's scrolling.
		/// </summary>
		public static Vector2 BeginScrollView(Vector2 scrollPosition) { return scrollPosition; }
		public static void EndScrollView() { }
		public static void FlexibleSpace() { }

		public static bool Button(string text, GUIStyle style) { return GUI.Draw("Button", text, style); }
		public static bool Button(GUIContent content, GUIStyle style) { return GUI.Draw("Button", content.text, style, null, null, content.image); }
		public static bool Toggle(bool value, string text, GUIStyle style) { return GUI.Draw("Toggle", text, style, value) != value; }
		public static void Label(string text, GUIStyle style) { GUI.Draw("Label", text, style); }
		public static void Label(GUIContent content, GUIStyle style) { GUI.Draw("Label", content.text, style, null, null, content.image); }
		public static void Box(string text, GUIStyle style) { GUI.Draw("Box", text, style); }
		public static string TextField(string text, GUIStyle style) { return GUI.Field("TextField", text, style); }
		public static string PasswordField(string text, char mask, GUIStyle style) { return GUI.Field("PasswordField", text, style, mask); }

		public static int SelectionGrid(int selected, string[] texts, int xCount, GUIStyle style)
		{
			int chosen = selected;
			for (int i = 0; i < texts.Length; i++)
				if (GUI.Draw("Cell", texts[i], style, i == selected))
					chosen = i;
			return chosen;
		}
	}
}
