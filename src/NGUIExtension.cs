/*
 * Computes an axis-aligned box, in the local space of a root transform, that encloses every widget
 * under two template transforms. It also tweens the relative offset of a UIAnchor on the same
 * object, blending between a start and an end value. The tween reads and writes the anchor
 * directly, so the current offset is always the anchor's own value.
 */
using UnityEngine;

static public class NGUIMath2
{
	/// <summary>
	/// Bounds encompassing the widgets under the specified game object.
	/// Should only be used for bounds calculation purposes.
	/// </summary>

	static public Bounds CalculateRelativeWidgetBounds2 (Transform root, Transform firstTemplate, Transform lastTemplate)
	{
		// If either template is missing, the result is a zero-size box at the origin rather than
		// the bounds of only one side.
		if(firstTemplate == null || lastTemplate == null)
			return new Bounds(Vector3.zero, Vector3.zero);
		
		// Passing true includes widgets on inactive objects, so hidden children still widen the
		// box.
		UIWidget[] widgets1 = firstTemplate.GetComponentsInChildren<UIWidget>(true);
		UIWidget[] widgets2 = lastTemplate.GetComponentsInChildren<UIWidget>(true);
		if (widgets1.Length == 0 || widgets2.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);

		// Min starts at float.MaxValue and max at float.MinValue, so the first corner seen
		// replaces both.
		Vector3 vMin = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
		Vector3 vMax = new Vector3(float.MinValue, float.MinValue, float.MinValue);
		// Widget corners come in world space, and this matrix maps them into root's local space.
		Matrix4x4 toLocal = root.transform.worldToLocalMatrix;
		bool isSet = false;

		int widgetCount = widgets1.Length;
		
		for (int i = 0; i < widgetCount; ++i)
		{
			UIWidget w = widgets1[i];
			Vector3[] corners = w.worldCorners;
			
			// Each widget has four corners. For example, local corners at x = -50 and x = 50 set
			// vMin.x to -50 and vMax.x to 50.
			for (int j = 0; j < 4; ++j)
			{
				Vector3 v = toLocal.MultiplyPoint3x4(corners[j]);
				vMax = Vector3.Max(v, vMax);
				vMin = Vector3.Min(v, vMin);
			}
			
			isSet = true;
		}


		// The second template's widgets fold into the same min and max, so the box spans both
		// templates and any gap between them.
		widgetCount = widgets2.Length;
		
		for (int i = 0; i < widgetCount; ++i)
		{
			UIWidget w = widgets2[i];
			Vector3[] corners = w.worldCorners;
			
			for (int j = 0; j < 4; ++j)
			{
				Vector3 v = toLocal.MultiplyPoint3x4(corners[j]);
				vMax = Vector3.Max(v, vMax);
				vMin = Vector3.Min(v, vMin);
			}
			
			isSet = true;
		}

		if (isSet)
		{
			// Growing a zero-size box at vMin to hold vMax gives center (vMin+vMax)/2 and size
			// vMax-vMin.
			Bounds b = new Bounds(vMin, Vector3.zero);
			b.Encapsulate(vMax);
			return b;
		}
		return new Bounds(Vector3.zero, Vector3.zero);
	}
}
/// <summary>
/// Tween the anchor's relative offset.
/// </summary>

[AddComponentMenu("NGUI/Tween/Tween RelativeOffset")]
[RequireComponent(typeof(UIAnchor))]
public class TweenRelativeOffset : UITweener 
{
	public Vector2 from;
	public Vector2 to;
	
	UIAnchor uiAnchor;
	
	/// <summary>
	/// Cache the anchor.
	/// </summary>

	public UIAnchor cachedTransform{ get
			{
				// The anchor is looked up once and then reused. RequireComponent keeps a UIAnchor
				// on this object.
				if ( uiAnchor == null )
					uiAnchor = GetComponent<UIAnchor>();
				return uiAnchor;
			} 
	}
	
	/// <summary>
	/// Current relative offset.
	/// </summary>

	[System.Obsolete("Use 'value' instead")]
	public Vector2 position { get { return this.value; } set { this.value = value; } }

	public Vector2 value
	{
		get
		{
			return cachedTransform.relativeOffset;
		}
		set 
		{
			cachedTransform.relativeOffset = value;
		}
	}
	
	/// <summary>
	/// Tween the value.
	/// </summary>
	protected override void OnUpdate (float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }
	
	/// <summary>
	/// Start the tweening operation.
	/// </summary>

	static public TweenRelativeOffset Begin (GameObject go, float duration, Vector2 pos)
	{
		TweenRelativeOffset comp = UITweener.Begin<TweenRelativeOffset>(go, duration);
		// The tween starts from the anchor's current offset, not from a stored value.
		comp.from = comp.value;
		comp.to = pos;
		
		// A zero or negative duration jumps straight to pos and disables the tween so it does not
		// keep updating.
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
	
	[ContextMenu("Set 'From' to current value")]
	public override void SetStartToCurrentValue () { from = value; }
	[ContextMenu("Set 'To' to current value")]
	public override void SetEndToCurrentValue () { to = value; }
	[ContextMenu("Assume value of 'From'")]
	void SetCurrentValueToStart () { value = from; }
	[ContextMenu("Assume value of 'To'")]
	void SetCurrentValueToEnd () { value = to; }
}
