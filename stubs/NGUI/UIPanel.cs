// Stand-in for the NGUI UI library: UIPanel (depth, alpha and clip region of a group of widgets) and UIAnchor.
using UnityEngine;

/// <summary>
/// Groups the widgets below it. The clip region is a rectangle (centre x, y and size z, w) in the
/// panel's own space, moved by clipOffset; a size of zero means no clipping.
/// </summary>

public class UIPanel : UIRect
{
	[SerializeField] float mAlpha = 1f;
	[SerializeField] int mDepth = 0;
	[SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 0f, 0f);
	[SerializeField] Vector2 mClipOffset = Vector2.zero;

	/// <summary>
	/// Render queue the panel's draw calls start from.
	/// </summary>

	public int startingRenderQueue = 3000;

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	public Vector4 baseClipRegion
	{
		get { return mClipRange; }
		set { mClipRange = value; }
	}

	public Vector2 clipOffset
	{
		get { return mClipOffset; }
		set { mClipOffset = value; }
	}

	/// <summary>
	/// The clip region with its offset applied.
	/// </summary>

	public Vector4 finalClipRegion
	{
		get { return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, mClipRange.z, mClipRange.w); }
	}

	/// <summary>
	/// How far content spanning min..max (in the panel's space) must move to sit inside the clip
	/// region. Content smaller than the region is aligned to its left and top edges.
	/// </summary>

	public virtual Vector3 CalculateConstrainOffset (Vector2 min, Vector2 max)
	{
		Vector4 clip = finalClipRegion;
		if (clip.z <= 0f || clip.w <= 0f) return Vector3.zero;

		float halfX = clip.z * 0.5f;
		float halfY = clip.w * 0.5f;
		float x = ConstrainAxis(min.x, max.x, clip.x - halfX, clip.x + halfX, true);
		float y = ConstrainAxis(min.y, max.y, clip.y - halfY, clip.y + halfY, false);
		return new Vector3(x, y, 0f);
	}

	static float ConstrainAxis (float contentMin, float contentMax, float viewMin, float viewMax, bool alignMin)
	{
		if (contentMax - contentMin <= viewMax - viewMin)
			return alignMin ? viewMin - contentMin : viewMax - contentMax;
		if (contentMin > viewMin) return viewMin - contentMin;
		if (contentMax < viewMax) return viewMax - contentMax;
		return 0f;
	}
}

/// <summary>
/// Keeps its object at a side or corner of the view of the camera drawing its layer, moved by
/// relativeOffset (a fraction of the view's size).
/// </summary>

public class UIAnchor : MonoBehaviour
{
	public enum Side
	{
		BottomLeft,
		Left,
		TopLeft,
		Top,
		TopRight,
		Right,
		BottomRight,
		Bottom,
		Center,
	}

	public Side side = Side.Center;
	public Vector2 relativeOffset = Vector2.zero;

	Camera mCamera;

	void Update ()
	{
		if (mCamera == null) mCamera = NGUITools.FindCameraForLayer(gameObject.layer);
		if (mCamera == null) return;

		float x = 0.5f, y = 0.5f;
		if (side == Side.BottomLeft || side == Side.Left || side == Side.TopLeft) x = 0f;
		else if (side == Side.TopRight || side == Side.Right || side == Side.BottomRight) x = 1f;
		if (side == Side.BottomLeft || side == Side.Bottom || side == Side.BottomRight) y = 0f;
		else if (side == Side.TopLeft || side == Side.Top || side == Side.TopRight) y = 1f;

		Transform t = transform;
		float z = mCamera.WorldToViewportPoint(t.position).z;
		Vector3 pos = mCamera.ViewportToWorldPoint(new Vector3(x + relativeOffset.x, y + relativeOffset.y, z));
		if (t.position != pos) t.position = pos;
	}
}
