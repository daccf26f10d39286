// The engine's stand-in: the immediate-mode GUI calls, which draw nothing and report no clicks, and the styles they take.
namespace UnityEngine
{
	public enum TextAnchor
	{
		UpperLeft = 0,
		MiddleLeft = 3,
		MiddleCenter = 4
	}

	public enum TextClipping
	{
		Overflow = 0,
		Clip = 1
	}

	public class GUIContent
	{
		public string text = "";
		public Texture image;
		public string tooltip = "";

		public GUIContent()
		{
		}

		public GUIContent(string text, Texture image, string tooltip)
		{
			this.text = text;
			this.image = image;
			this.tooltip = tooltip;
		}
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor = Color.black;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();
		public RectOffset border = new RectOffset();
		public RectOffset margin = new RectOffset();
		public RectOffset padding = new RectOffset();
		public TextAnchor alignment = TextAnchor.UpperLeft;
		public TextClipping clipping = TextClipping.Overflow;
		public bool wordWrap;
		public int fontSize;
	}

	public sealed class GUILayoutOption
	{
		internal readonly string m_Kind;
		internal readonly float m_Value;

		internal GUILayoutOption(string kind, float value)
		{
			m_Kind = kind;
			m_Value = value;
		}
	}

	public static class GUI
	{
		// Nothing is typed into a field that is not drawn: the text comes back as it went in, cut to maxLength.
		public static string TextField(Rect position, string text, int maxLength, GUIStyle style)
		{
			if (text != null && maxLength >= 0 && text.Length > maxLength)
				return text.Substring(0, maxLength);
			return text;
		}
	}

	public static class GUILayout
	{
		public static GUILayoutOption Width(float width) { return new GUILayoutOption("Width", width); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption("Height", height); }

		public static void BeginArea(Rect screenRect, GUIStyle style) { }
		public static void EndArea() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndVertical() { }

		// The view is not scrolled by anyone, so the position stays.
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }

		public static void FlexibleSpace() { }

		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { }
		public static void Label(GUIContent content, GUIStyle style, params GUILayoutOption[] options) { }

		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return false; }
		public static bool Button(GUIContent content, GUIStyle style, params GUILayoutOption[] options) { return false; }
	}

	// Text shown on screen: keeps its text and material, draws nothing.
	public class GUIText : Behaviour
	{
		Material m_Material;

		public string text = "";

		public Material material
		{
			get
			{
				if (m_Material == null)
					m_Material = new Material((Shader)null);
				return m_Material;
			}
			set { m_Material = value; }
		}
	}
}
