// Stand-in for the NGUI UI library: the helpers NGUITools, NGUIText, NGUIMath, Localization and RealTime.
using UnityEngine;

/// <summary>
/// Object and camera helpers of the UI.
/// </summary>

static public class NGUITools
{
	/// <summary>
	/// An instance of the prefab (a new empty object when null) placed under the parent at its
	/// origin, unrotated, at scale one and on the parent's layer.
	/// </summary>

	static public GameObject AddChild (GameObject parent, GameObject prefab)
	{
		GameObject go = (prefab != null) ? Object.Instantiate(prefab) : new GameObject();
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	/// <summary>
	/// Gives the object a box collider covering its widgets, so it can be touched.
	/// </summary>

	static public BoxCollider AddWidgetCollider (GameObject go)
	{
		if (go == null) return null;
		BoxCollider box = go.GetComponent<BoxCollider>();
		if (box == null) box = go.AddComponent<BoxCollider>();

		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(go.transform, go.transform);
		box.center = b.center;
		box.size = new Vector3(b.size.x, b.size.y, 0f);
		return box;
	}

	/// <summary>
	/// The first enabled camera that draws the layer, or null.
	/// </summary>

	static public Camera FindCameraForLayer (int layer)
	{
		int layerMask = 1 << layer;
		Camera[] cameras = Camera.allCameras;
		for (int i = 0; i < cameras.Length; ++i)
			if ((cameras[i].cullingMask & layerMask) != 0) return cameras[i];
		return null;
	}

	/// <summary>
	/// The component of type T on the object or the nearest object above it.
	/// </summary>

	static public T FindInParents<T> (GameObject go) where T : Component
	{
		if (go == null) return null;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}
}

/// <summary>
/// Text helpers: label text takes colours as [RRGGBB]...[-].
/// </summary>

static public class NGUIText
{
	/// <summary>
	/// The colour as six hex digits, RRGGBB.
	/// </summary>

	static public string EncodeColor (Color c)
	{
		Color32 c32 = c;
		return c32.r.ToString("X2") + c32.g.ToString("X2") + c32.b.ToString("X2");
	}
}

/// <summary>
/// Geometry helpers of the UI.
/// </summary>

static public class NGUIMath
{
	/// <summary>
	/// Bounds of the active widgets under content, in relativeTo's space; empty at the origin
	/// when there are none.
	/// </summary>

	static public Bounds CalculateRelativeWidgetBounds (Transform relativeTo, Transform content)
	{
		if (relativeTo == null || content == null) return new Bounds(Vector3.zero, Vector3.zero);

		UIWidget[] widgets = content.GetComponentsInChildren<UIWidget>();
		Matrix4x4 toLocal = relativeTo.worldToLocalMatrix;
		bool isSet = false;
		Bounds b = new Bounds(Vector3.zero, Vector3.zero);

		for (int i = 0; i < widgets.Length; ++i)
		{
			if (!widgets[i].enabled) continue;
			Vector3[] corners = widgets[i].worldCorners;

			for (int j = 0; j < 4; ++j)
			{
				Vector3 v = toLocal.MultiplyPoint3x4(corners[j]);
				if (!isSet)
				{
					b = new Bounds(v, Vector3.zero);
					isSet = true;
				}
				else b.Encapsulate(v);
			}
		}
		return b;
	}
}

/// <summary>
/// The language of the UI's text. The languages known are the columns after the first of the
/// header line of the "Localization" text resource; the choice is kept in the player prefs.
/// </summary>

static public class Localization
{
	const string LanguageKey = "Language";

	static string[] mLanguages;
	static string mLanguage;

	static public string[] knownLanguages
	{
		get
		{
			if (mLanguages == null) LoadLanguages();
			return mLanguages;
		}
	}

	static public string language
	{
		get
		{
			if (string.IsNullOrEmpty(mLanguage))
			{
				string[] known = knownLanguages;
				string fallback = (known != null && known.Length > 0) ? known[0] : "English";
				string saved = PlayerPrefs.GetString(LanguageKey);
				mLanguage = string.IsNullOrEmpty(saved) ? fallback : saved;
			}
			return mLanguage;
		}
		set
		{
			if (string.IsNullOrEmpty(value) || mLanguage == value) return;
			mLanguage = value;
			PlayerPrefs.SetString(LanguageKey, value);
		}
	}

	static void LoadLanguages ()
	{
		TextAsset asset = Resources.Load("Localization", typeof(TextAsset)) as TextAsset;
		if (asset == null) return;

		string text = asset.text;
		int end = text.IndexOfAny(new char[] { '\r', '\n' });
		string header = (end < 0) ? text : text.Substring(0, end);
		string[] columns = header.Split(',');
		if (columns.Length < 2) return;

		mLanguages = new string[columns.Length - 1];
		for (int i = 1; i < columns.Length; ++i)
			mLanguages[i - 1] = columns[i].Trim();
	}
}

/// <summary>
/// Time that runs on while the game is paused (Time.timeScale 0).
/// </summary>

static public class RealTime
{
	static int mFrame = -1;
	static float mTime = 0f;
	static float mDelta = 0f;

	static public float time { get { return Time.realtimeSinceStartup; } }

	/// <summary>
	/// Real seconds the current frame took: the game delta undone by the time scale, or, while
	/// paused, the real clock's step since the last frame (the last known step when it was not
	/// read then).
	/// </summary>

	static public float deltaTime
	{
		get
		{
			int frame = Time.frameCount;
			if (frame != mFrame)
			{
				float now = Time.realtimeSinceStartup;
				if (Time.timeScale > 0f) mDelta = Time.deltaTime / Time.timeScale;
				else if (frame == mFrame + 1) mDelta = now - mTime;
				mFrame = frame;
				mTime = now;
			}
			return mDelta;
		}
	}
}
