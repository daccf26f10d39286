// Stand-in for the NGUI UI library: scrolling (UIScrollView, UIDragScrollView, SpringPanel) and layout (UIGrid, UICenterOnChild, UICenterOnClick).
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scrolls the content of the panel on its object: the panel's transform moves and its clip
/// offset moves the other way, so the clip region stays put while the content slides under it.
/// Drags come in through Press/Drag (from UIDragScrollView); the scroll bars follow the position
/// and move it when their value is set.
/// </summary>

public class UIScrollView : MonoBehaviour
{
	public enum Movement
	{
		Horizontal,
		Vertical,
		Unrestricted,
	}

	public enum DragEffect
	{
		None,
		MomentumAndSpring,
	}

	public delegate void OnDragNotification ();

	public Movement movement = Movement.Unrestricted;
	public DragEffect dragEffect = DragEffect.MomentumAndSpring;

	/// <summary>
	/// No dragging along an axis where the content fits inside the clip region.
	/// </summary>

	public bool disableDragIfFits = false;

	public UIProgressBar horizontalScrollBar;
	public UIProgressBar verticalScrollBar;

	public OnDragNotification onDragStarted;
	public OnDragNotification onDragFinished;

	protected Transform mTrans;
	protected UIPanel mPanel;
	protected Bounds mBounds;
	protected bool mCalculatedBounds = false;

	/// <summary>
	/// Speed the content keeps after a drag, in units per second.
	/// </summary>

	protected Vector3 mMomentum = Vector3.zero;

	/// <summary>
	/// Wheel movement not applied yet.
	/// </summary>

	protected float mScroll = 0f;

	protected bool mPressed = false;
	protected bool mDragStarted = false;
	bool mIgnoreCallbacks = false;

	public UIPanel panel
	{
		get
		{
			Init();
			return mPanel;
		}
	}

	void Init ()
	{
		if (mTrans == null) mTrans = transform;
		if (mPanel == null) mPanel = GetComponent<UIPanel>();
	}

	/// <summary>
	/// Bounds of the widgets below, in this object's space.
	/// </summary>

	public virtual Bounds bounds
	{
		get
		{
			if (!mCalculatedBounds)
			{
				Init();
				mCalculatedBounds = true;
				mBounds = NGUIMath.CalculateRelativeWidgetBounds(mTrans, mTrans);
			}
			return mBounds;
		}
	}

	bool CanMove (bool horizontal)
	{
		if (horizontal ? movement == Movement.Vertical : movement == Movement.Horizontal) return false;
		if (!disableDragIfFits || mPanel == null) return true;
		Vector4 clip = mPanel.finalClipRegion;
		return horizontal ? bounds.size.x > clip.z : bounds.size.y > clip.w;
	}

	void Awake () { Init(); }

	void Start ()
	{
		Init();
		if (horizontalScrollBar != null) EventDelegate.Add(horizontalScrollBar.onChange, OnScrollBar);
		if (verticalScrollBar != null) EventDelegate.Add(verticalScrollBar.onChange, OnScrollBar);
		UpdateScrollbars();
	}

	/// <summary>
	/// Moves the content by the offset (in this object's parent space).
	/// </summary>

	public virtual void MoveRelative (Vector3 relative)
	{
		Move(relative, true);
	}

	void Move (Vector3 relative, bool updateScrollbars)
	{
		Init();
		mTrans.localPosition += relative;
		if (mPanel != null)
		{
			Vector2 co = mPanel.clipOffset;
			co.x -= relative.x;
			co.y -= relative.y;
			mPanel.clipOffset = co;
		}
		if (updateScrollbars) UpdateScrollbars();
	}

	/// <summary>
	/// Scrolls to a place given per axis from 0 (left/top edge of the content in view) to 1
	/// (right/bottom edge in view).
	/// </summary>

	public virtual void SetDragAmount (float x, float y, bool updateScrollbars)
	{
		Init();
		if (mPanel == null) return;
		Vector4 clip = mPanel.finalClipRegion;
		if (clip.z <= 0f || clip.w <= 0f) return;

		Bounds b = bounds;
		Vector3 delta = Vector3.zero;

		if (movement != Movement.Vertical)
		{
			float range = Mathf.Max(0f, b.size.x - clip.z);
			float left = b.min.x + range * Mathf.Clamp01(x);
			delta.x = clip.x - (left + clip.z * 0.5f);
		}
		if (movement != Movement.Horizontal)
		{
			float range = Mathf.Max(0f, b.size.y - clip.w);
			float top = b.max.y - range * Mathf.Clamp01(y);
			delta.y = clip.y - (top - clip.w * 0.5f);
		}
		Move(delta, updateScrollbars);
	}

	/// <summary>
	/// Back to the start: the content's top-left in view, with no motion left over.
	/// </summary>

	public void ResetPosition ()
	{
		mCalculatedBounds = false;
		mMomentum = Vector3.zero;
		mScroll = 0f;
		SetDragAmount(0f, 0f, true);
	}

	/// <summary>
	/// Sets the scroll bars from the current position and the content's size.
	/// </summary>

	public void UpdateScrollbars ()
	{
		Init();
		if (mPanel == null || (horizontalScrollBar == null && verticalScrollBar == null)) return;
		Vector4 clip = mPanel.finalClipRegion;
		Bounds b = bounds;

		mIgnoreCallbacks = true;
		if (horizontalScrollBar != null)
		{
			float range = b.size.x - clip.z;
			float left = clip.x - clip.z * 0.5f;
			horizontalScrollBar.value = (range > 0f) ? (left - b.min.x) / range : 0f;
			UIScrollBar sb = horizontalScrollBar as UIScrollBar;
			if (sb != null) sb.barSize = (b.size.x > 0f) ? clip.z / b.size.x : 1f;
		}
		if (verticalScrollBar != null)
		{
			float range = b.size.y - clip.w;
			float top = clip.y + clip.w * 0.5f;
			verticalScrollBar.value = (range > 0f) ? (b.max.y - top) / range : 0f;
			UIScrollBar sb = verticalScrollBar as UIScrollBar;
			if (sb != null) sb.barSize = (b.size.y > 0f) ? clip.w / b.size.y : 1f;
		}
		mIgnoreCallbacks = false;
	}

	void OnScrollBar ()
	{
		if (mIgnoreCallbacks) return;
		float x = (horizontalScrollBar != null) ? horizontalScrollBar.value : 0f;
		float y = (verticalScrollBar != null) ? verticalScrollBar.value : 0f;
		SetDragAmount(x, y, false);
	}

	/// <summary>
	/// A touch went down on (true) or came off (false) the content. A touch going down stops a
	/// spring still moving the content (as the list's own one after it was made), so it does not
	/// pull the content back from where the finger drags it.
	/// </summary>

	public void Press (bool pressed)
	{
		if (!enabled || !gameObject.activeInHierarchy) return;

		if (pressed)
		{
			mPressed = true;
			mDragStarted = false;
			mMomentum = Vector3.zero;
			mScroll = 0f;
			mCalculatedBounds = false;
			SpringPanel sp = GetComponent<SpringPanel>();
			if (sp != null) sp.enabled = false;
			return;
		}
		if (!mPressed) return;
		mPressed = false;

		if (dragEffect == DragEffect.None) mMomentum = Vector3.zero;
		if (mMomentum == Vector3.zero) Constrain(false);

		if (mDragStarted)
		{
			mDragStarted = false;
			if (onDragFinished != null) onDragFinished();
		}
	}

	/// <summary>
	/// The touch moved by delta (in UI units) while pressed.
	/// </summary>

	public void Drag (Vector2 delta)
	{
		if (!mPressed || !enabled || !gameObject.activeInHierarchy) return;

		if (!mDragStarted)
		{
			mDragStarted = true;
			if (onDragStarted != null) onDragStarted();
		}

		Vector3 offset = new Vector3(CanMove(true) ? delta.x : 0f, CanMove(false) ? delta.y : 0f, 0f);
		float dt = Mathf.Max(RealTime.deltaTime, 0.001f);
		mMomentum = (dragEffect == DragEffect.None) ? Vector3.zero : offset / dt;
		MoveRelative(offset);
	}

	/// <summary>
	/// A wheel turned by delta steps over the content.
	/// </summary>

	public void Scroll (float delta)
	{
		if (enabled && gameObject.activeInHierarchy) mScroll += delta;
	}

	void LateUpdate ()
	{
		if (mPressed) return;
		float delta = RealTime.deltaTime;

		if (mScroll != 0f)
		{
			Vector3 step = CanMove(false) ? new Vector3(0f, -mScroll * 50f, 0f) : new Vector3(mScroll * 50f, 0f, 0f);
			mScroll = 0f;
			MoveRelative(step);
			Constrain(false);
		}

		if (mMomentum == Vector3.zero) return;
		MoveRelative(mMomentum * delta);
		mMomentum *= System.MathF.Exp(-9f * delta);

		if (mMomentum.sqrMagnitude < 1f)
		{
			mMomentum = Vector3.zero;
			Constrain(false);
		}
	}

	/// <summary>
	/// Brings the content back inside the clip region, springing unless instant or the drag
	/// effect has no spring.
	/// </summary>

	void Constrain (bool instant)
	{
		Init();
		if (mPanel == null || dragEffect == DragEffect.None) return;
		Bounds b = bounds;
		Vector3 constraint = mPanel.CalculateConstrainOffset(b.min, b.max);
		if (!CanMove(true)) constraint.x = 0f;
		if (!CanMove(false)) constraint.y = 0f;
		if (constraint.sqrMagnitude < 0.000001f) return;

		if (!instant && dragEffect == DragEffect.MomentumAndSpring)
		{
			SpringPanel.Begin(mPanel.gameObject, mTrans.localPosition + constraint, 13f);
		}
		else
		{
			MoveRelative(constraint);
			mMomentum = Vector3.zero;
			mScroll = 0f;
		}
	}
}

/// <summary>
/// Passes touches on its object to the scroll view it belongs to.
/// </summary>

public class UIDragScrollView : MonoBehaviour
{
	UIScrollView mScroll;

	/// <summary>
	/// The scroll view to drag: the nearest one above unless another is set.
	/// </summary>

	public UIScrollView scrollView
	{
		get
		{
			if (mScroll == null) mScroll = NGUITools.FindInParents<UIScrollView>(gameObject);
			return mScroll;
		}
		set { mScroll = value; }
	}

	void OnPress (bool pressed)
	{
		if (scrollView != null && enabled) scrollView.Press(pressed);
	}

	void OnDrag (Vector2 delta)
	{
		if (scrollView != null && enabled) scrollView.Drag(delta);
	}

	void OnScroll (float delta)
	{
		if (scrollView != null && enabled) scrollView.Scroll(delta);
	}
}

/// <summary>
/// Eases a panel's position to a target, moving the clip offset along, then calls onFinished.
/// </summary>

public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished ();

	/// <summary>
	/// Local position the panel moves to.
	/// </summary>

	public Vector3 target = Vector3.zero;

	/// <summary>
	/// How fast it gets there: the gap shrinks by e^-strength each second.
	/// </summary>

	public float strength = 10f;

	public OnFinished onFinished;

	UIPanel mPanel;
	UIScrollView mDrag;

	void Start ()
	{
		mPanel = GetComponent<UIPanel>();
		mDrag = GetComponent<UIScrollView>();
	}

	void Update ()
	{
		Transform t = transform;
		Vector3 before = t.localPosition;
		Vector3 after = Vector3.Lerp(before, target, 1f - System.MathF.Exp(-strength * RealTime.deltaTime));
		bool done = (after - target).sqrMagnitude < 0.01f;
		if (done) after = target;

		Vector3 offset = after - before;
		if (mDrag != null)
		{
			mDrag.MoveRelative(offset);
		}
		else
		{
			t.localPosition = after;
			if (mPanel != null)
			{
				Vector2 co = mPanel.clipOffset;
				co.x -= offset.x;
				co.y -= offset.y;
				mPanel.clipOffset = co;
			}
		}

		if (done)
		{
			enabled = false;
			if (onFinished != null) onFinished();
		}
	}

	/// <summary>
	/// Starts (or retargets) the spring on the object; onFinished replaces the previous callback.
	/// </summary>

	static public SpringPanel Begin (GameObject go, Vector3 pos, float strength, OnFinished onFinished = null)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = onFinished;
		sp.enabled = true;
		return sp;
	}
}

/// <summary>
/// Lays its children out in cells, in rows of maxPerLine (0: one line), from the top-left going
/// right and down. Reposition runs at Start and on the frame after repositionNow is set.
/// </summary>

public class UIGrid : MonoBehaviour
{
	public enum Arrangement
	{
		Horizontal,
	}

	public enum Sorting
	{
		None,
		Alphabetic,
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	public Sorting sorting = Sorting.None;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive = true;
	public bool repositionNow = false;

	void Start () { Reposition(); }

	void Update ()
	{
		if (!repositionNow) return;
		repositionNow = false;
		Reposition();
	}

	/// <summary>
	/// Places the children (only active ones when hideInactive), keeping each one's z.
	/// </summary>

	public void Reposition ()
	{
		Transform myTrans = transform;
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < myTrans.childCount; ++i)
		{
			Transform t = myTrans.GetChild(i);
			if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
		}
		if (sorting == Sorting.Alphabetic) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));

		int x = 0;
		int y = 0;
		for (int i = 0; i < list.Count; ++i)
		{
			Transform t = list[i];
			float z = t.localPosition.z;
			t.localPosition = new Vector3(cellWidth * x, -cellHeight * y, z);

			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
	}
}

/// <summary>
/// Springs the scroll view so the child nearest the middle of its clip region sits in the
/// middle, when it starts, on Recenter and after each drag; onCenter gets that child.
/// </summary>

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback (GameObject centeredObject);

	public float springStrength = 8f;
	public OnCenterCallback onCenter;

	UIScrollView mScrollView;
	GameObject mCenteredObject;

	public GameObject centeredObject { get { return mCenteredObject; } }

	void Start () { Recenter(); }

	void OnDragFinished ()
	{
		if (enabled) Recenter();
	}

	bool FindScrollView ()
	{
		if (mScrollView != null) return true;
		mScrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
		if (mScrollView == null) return false;
		mScrollView.onDragFinished += OnDragFinished;
		return true;
	}

	Vector3 PanelCenter (UIPanel panel)
	{
		Vector4 clip = panel.finalClipRegion;
		return panel.transform.TransformPoint(new Vector3(clip.x, clip.y, 0f));
	}

	public void Recenter ()
	{
		if (!FindScrollView() || mScrollView.panel == null) return;

		Vector3 center = PanelCenter(mScrollView.panel);
		Transform trans = transform;
		Transform closest = null;
		float min = float.MaxValue;

		for (int i = 0; i < trans.childCount; ++i)
		{
			Transform t = trans.GetChild(i);
			if (!t.gameObject.activeInHierarchy) continue;
			float d = (t.position - center).sqrMagnitude;
			if (d < min)
			{
				min = d;
				closest = t;
			}
		}
		CenterOn(closest, center);
	}

	/// <summary>
	/// Springs the scroll view so the target sits in the middle.
	/// </summary>

	public void CenterOn (Transform target)
	{
		if (!FindScrollView() || mScrollView.panel == null) return;
		CenterOn(target, PanelCenter(mScrollView.panel));
	}

	void CenterOn (Transform target, Vector3 panelCenter)
	{
		if (target == null) return;

		UIPanel panel = mScrollView.panel;
		Transform panelTrans = panel.transform;
		Matrix4x4 toLocal = panelTrans.worldToLocalMatrix;
		Vector3 offset = toLocal.MultiplyPoint3x4(target.position) - toLocal.MultiplyPoint3x4(panelCenter);
		if (mScrollView.movement == UIScrollView.Movement.Horizontal) offset.y = 0f;
		else if (mScrollView.movement == UIScrollView.Movement.Vertical) offset.x = 0f;
		offset.z = 0f;

		SpringPanel.Begin(panel.gameObject, panelTrans.localPosition - offset, springStrength);

		mCenteredObject = target.gameObject;
		if (onCenter != null) onCenter(mCenteredObject);
	}
}

/// <summary>
/// A click centres this object in the scroll view of the UICenterOnChild above it.
/// </summary>

public class UICenterOnClick : MonoBehaviour
{
	void OnClick ()
	{
		UICenterOnChild center = NGUITools.FindInParents<UICenterOnChild>(gameObject);
		if (center != null && center.enabled) center.CenterOn(transform);
	}
}
