// Stand-in for the NGUI UI library: the widgets (UIRect, UIWidget, UILabel, UISprite, UITexture), UIAtlas and UISpriteAnimation. Nothing is drawn; they keep what is set.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of everything with an alpha on the UI: widgets and panels.
/// </summary>

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }

	/// <summary>
	/// The nearest UIRect on the objects above this one, or null.
	/// </summary>

	public UIRect parent
	{
		get
		{
			Transform t = transform.parent;
			while (t != null)
			{
				UIRect rect = t.GetComponent<UIRect>();
				if (rect != null) return rect;
				t = t.parent;
			}
			return null;
		}
	}
}

/// <summary>
/// A rectangle of width x height centred on its transform, with a colour and a depth.
/// </summary>

public class UIWidget : UIRect
{
	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected int mDepth = 0;
	protected bool mChanged = true;

	public virtual Color color
	{
		get { return mColor; }
		set
		{
			if (mColor.r == value.r && mColor.g == value.g && mColor.b == value.b && mColor.a == value.a) return;
			mColor = value;
			mChanged = true;
		}
	}

	public override float alpha
	{
		get { return mColor.a; }
		set
		{
			Color c = mColor;
			c.a = value;
			color = c;
		}
	}

	public int width
	{
		get { return mWidth; }
		set
		{
			int w = Mathf.Max(0, value);
			if (mWidth == w) return;
			mWidth = w;
			mChanged = true;
		}
	}

	public int height
	{
		get { return mHeight; }
		set
		{
			int h = Mathf.Max(0, value);
			if (mHeight == h) return;
			mHeight = h;
			mChanged = true;
		}
	}

	public int depth
	{
		get { return mDepth; }
		set
		{
			if (mDepth == value) return;
			mDepth = value;
			mChanged = true;
		}
	}

	/// <summary>
	/// Size in the widget's own space.
	/// </summary>

	public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

	/// <summary>
	/// Left, bottom, right and top edges in the widget's own space.
	/// </summary>

	public virtual Vector4 drawingDimensions
	{
		get
		{
			float x = mWidth * 0.5f;
			float y = mHeight * 0.5f;
			return new Vector4(-x, -y, x, y);
		}
	}

	/// <summary>
	/// Bottom-left, top-left, top-right and bottom-right corners in world space.
	/// </summary>

	public Vector3[] worldCorners
	{
		get
		{
			Vector4 d = drawingDimensions;
			Transform t = transform;
			return new Vector3[]
			{
				t.TransformPoint(new Vector3(d.x, d.y, 0f)),
				t.TransformPoint(new Vector3(d.x, d.w, 0f)),
				t.TransformPoint(new Vector3(d.z, d.w, 0f)),
				t.TransformPoint(new Vector3(d.z, d.y, 0f)),
			};
		}
	}

	/// <summary>
	/// Marks the widget, and its child widgets when asked, as changed.
	/// </summary>

	public void Invalidate (bool includeChildren)
	{
		mChanged = true;
		if (!includeChildren) return;
		UIWidget[] widgets = GetComponentsInChildren<UIWidget>(true);
		for (int i = 0; i < widgets.Length; ++i) widgets[i].mChanged = true;
	}

	/// <summary>
	/// Snaps the position to whole pixels and the scale to one; widgets with a source image also
	/// take its size.
	/// </summary>

	public virtual void MakePixelPerfect ()
	{
		Transform t = transform;
		Vector3 pos = t.localPosition;
		pos.x = System.MathF.Round(pos.x);
		pos.y = System.MathF.Round(pos.y);
		t.localPosition = pos;

		Vector3 scale = t.localScale;
		t.localScale = new Vector3(scale.x < 0f ? -1f : 1f, scale.y < 0f ? -1f : 1f, 1f);
	}
}

/// <summary>
/// A text widget.
/// </summary>

public class UILabel : UIWidget
{
	[SerializeField] string mText = "";
	[SerializeField] int mFontSize = 16;
	[SerializeField] int mSpacingX = 0;
	[SerializeField] Color mEffectColor = Color.black;

	public string text
	{
		get { return mText; }
		set
		{
			string s = value ?? "";
			if (mText == s) return;
			mText = s;
			mChanged = true;
		}
	}

	public int fontSize
	{
		get { return mFontSize; }
		set { mFontSize = Mathf.Max(0, value); mChanged = true; }
	}

	/// <summary>
	/// Colour of the shadow or outline.
	/// </summary>

	public Color effectColor
	{
		get { return mEffectColor; }
		set { mEffectColor = value; mChanged = true; }
	}

	public int spacingX
	{
		get { return mSpacingX; }
		set { mSpacingX = value; mChanged = true; }
	}
}

/// <summary>
/// Widgets that draw an image and can show only part of it.
/// </summary>

public abstract class UIBasicSprite : UIWidget
{
	[SerializeField] float mFillAmount = 1f;

	/// <summary>
	/// Part of the image shown, 0 to 1.
	/// </summary>

	public float fillAmount
	{
		get { return mFillAmount; }
		set
		{
			float f = Mathf.Clamp01(value);
			if (mFillAmount == f) return;
			mFillAmount = f;
			mChanged = true;
		}
	}
}

/// <summary>
/// An image named from an atlas.
/// </summary>

public class UISprite : UIBasicSprite
{
	UIAtlas mAtlas;
	[SerializeField] string mSpriteName;
	[SerializeField] bool mGray = false;

	public UIAtlas atlas
	{
		get { return mAtlas; }
		set
		{
			if (mAtlas == value) return;
			mAtlas = value;
			mChanged = true;
		}
	}

	public string spriteName
	{
		get { return mSpriteName; }
		set
		{
			if (mSpriteName == value) return;
			mSpriteName = value;
			mChanged = true;
		}
	}

	/// <summary>
	/// Shows the sprite greyed out, or in its colours again.
	/// </summary>

	public void GrayScale (bool gray)
	{
		if (mGray == gray) return;
		mGray = gray;
		mChanged = true;
	}

	public bool IsGray () { return mGray; }

	public override void MakePixelPerfect ()
	{
		base.MakePixelPerfect();
		UISpriteData sp = (mAtlas != null) ? mAtlas.GetSprite(mSpriteName) : null;
		if (sp == null) return;
		width = sp.width;
		height = sp.height;
	}
}

/// <summary>
/// A widget showing a whole texture.
/// </summary>

public class UITexture : UIBasicSprite
{
	[SerializeField] Texture mTexture;

	public Texture mainTexture
	{
		get { return mTexture; }
		set
		{
			if (mTexture == value) return;
			mTexture = value;
			mChanged = true;
		}
	}

	public override void MakePixelPerfect ()
	{
		base.MakePixelPerfect();
		if (mTexture == null) return;
		width = mTexture.width;
		height = mTexture.height;
	}
}

/// <summary>
/// One named image of an atlas, with its size in pixels.
/// </summary>

[System.Serializable]
public class UISpriteData
{
	public string name = "Sprite";
	public int width = 0;
	public int height = 0;
}

/// <summary>
/// The list of images sprites are named from.
/// </summary>

public class UIAtlas : MonoBehaviour
{
	public List<UISpriteData> spriteList = new List<UISpriteData>();

	public UISpriteData GetSprite (string name)
	{
		if (string.IsNullOrEmpty(name)) return null;
		for (int i = 0; i < spriteList.Count; ++i)
			if (spriteList[i] != null && spriteList[i].name == name) return spriteList[i];
		return null;
	}
}

/// <summary>
/// Plays the atlas sprites whose names start with namePrefix, in name order, on the sprite of
/// its object.
/// </summary>

[RequireComponent(typeof(UISprite))]
public class UISpriteAnimation : MonoBehaviour
{
	public int framesPerSecond = 30;
	public bool loop = true;
	public bool isPlaying = true;

	[SerializeField] string mPrefix = "";
	UISprite mSprite;
	float mDelta = 0f;
	int mIndex = 0;
	List<string> mSpriteNames = new List<string>();

	public string namePrefix
	{
		get { return mPrefix; }
		set
		{
			if (mPrefix == value) return;
			mPrefix = value;
			RebuildSpriteList();
		}
	}

	void Start () { RebuildSpriteList(); }

	void Update ()
	{
		if (!isPlaying || mSpriteNames.Count < 2 || framesPerSecond <= 0) return;

		mDelta += RealTime.deltaTime;
		float rate = 1f / framesPerSecond;

		while (rate < mDelta)
		{
			mDelta = (rate > 0f) ? mDelta - rate : 0f;

			if (++mIndex >= mSpriteNames.Count)
			{
				mIndex = 0;
				if (!loop)
				{
					isPlaying = false;
					return;
				}
			}
			mSprite.spriteName = mSpriteNames[mIndex];
		}
	}

	/// <summary>
	/// Collects the frame names from the sprite's atlas.
	/// </summary>

	void RebuildSpriteList ()
	{
		if (mSprite == null) mSprite = GetComponent<UISprite>();
		mSpriteNames.Clear();
		if (mSprite == null || mSprite.atlas == null) return;

		List<UISpriteData> sprites = mSprite.atlas.spriteList;
		for (int i = 0; i < sprites.Count; ++i)
		{
			UISpriteData sp = sprites[i];
			if (sp != null && (string.IsNullOrEmpty(mPrefix) || sp.name.StartsWith(mPrefix)))
				mSpriteNames.Add(sp.name);
		}
		mSpriteNames.Sort(System.StringComparer.Ordinal);
	}

	/// <summary>
	/// Shows the first frame and plays from there.
	/// </summary>

	public void ResetToBeginning ()
	{
		isPlaying = true;
		mIndex = 0;
		mDelta = 0f;
		if (mSprite != null && mSpriteNames.Count > 0) mSprite.spriteName = mSpriteNames[0];
	}
}
