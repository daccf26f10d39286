// Stand-in for the NGUI UI library: UITweener and the tweens (TweenAlpha, TweenColor, TweenPosition, TweenRotation, TweenScale, TweenWidth, TweenHeight).
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

/// <summary>
/// Moves a value from `from` to `to` over `duration` seconds, after `delay`, on the engine's
/// frames while enabled. The tween factor runs from 0 to 1 going forward and back going in
/// reverse; a tween that reaches the end disables itself and runs onFinished. It runs on real
/// time, so a paused game (timeScale 0) does not stop it.
/// </summary>

public abstract class UITweener : MonoBehaviour
{
	public enum Method
	{
		Linear,
		BounceIn,
	}

	public Method method = Method.Linear;

	/// <summary>
	/// Kept for the scripts that copy it between tweens; a curve has no keys here, so it does not
	/// change the factor.
	/// </summary>

	public AnimationCurve animationCurve;

	public float delay = 0f;
	public float duration = 1f;

	public List<EventDelegate> onFinished = new List<EventDelegate>();

	bool mStarted = false;
	float mStartTime = 0f;
	float mDuration = 0f;
	float mAmountPerDelta = 1000f;
	float mFactor = 0f;

	/// <summary>
	/// Factor change per second, negative when playing in reverse.
	/// </summary>

	public float amountPerDelta
	{
		get
		{
			if (duration <= 0f) return (mAmountPerDelta < 0f) ? -1000f : 1000f;
			if (mDuration != duration)
			{
				mDuration = duration;
				mAmountPerDelta = Mathf.Abs(1f / duration) * ((mAmountPerDelta < 0f) ? -1f : 1f);
			}
			return mAmountPerDelta;
		}
	}

	public float tweenFactor
	{
		get { return mFactor; }
		set { mFactor = Mathf.Clamp01(value); }
	}

	public Direction direction { get { return (amountPerDelta < 0f) ? Direction.Reverse : Direction.Forward; } }

	void Start () { Update(); }

	void Update ()
	{
		float delta = RealTime.deltaTime;
		float time = RealTime.time;

		if (!mStarted)
		{
			mStarted = true;
			mStartTime = time + delay;
			delta = 0f;
		}
		if (time < mStartTime) return;

		mFactor += amountPerDelta * delta;

		if (duration <= 0f || mFactor > 1f || mFactor < 0f)
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
		else
		{
			Sample(mFactor, false);
		}
	}

	/// <summary>
	/// Takes the callback off onFinished.
	/// </summary>

	public void RemoveOnFinished (EventDelegate del)
	{
		if (onFinished != null) onFinished.Remove(del);
	}

	/// <summary>
	/// Shows the value at the factor (0..1) after the method's easing.
	/// </summary>

	public void Sample (float factor, bool isFinished)
	{
		float val = Mathf.Clamp01(factor);

		if (method == Method.BounceIn) val = 1f - BounceOut(1f - val);

		OnUpdate(val, isFinished);
	}

	static float BounceOut (float val)
	{
		if (val < 1f / 2.75f) return 7.5625f * val * val;
		if (val < 2f / 2.75f)
		{
			val -= 1.5f / 2.75f;
			return 7.5625f * val * val + 0.75f;
		}
		if (val < 2.5f / 2.75f)
		{
			val -= 2.25f / 2.75f;
			return 7.5625f * val * val + 0.9375f;
		}
		val -= 2.625f / 2.75f;
		return 7.5625f * val * val + 0.984375f;
	}

	/// <summary>
	/// Plays forward (or in reverse) from where the factor is now.
	/// </summary>

	public void Play (bool forward)
	{
		mAmountPerDelta = Mathf.Abs(amountPerDelta);
		if (!forward) mAmountPerDelta = -mAmountPerDelta;
		enabled = true;
	}

	public void PlayForward () { Play(true); }

	public void PlayReverse () { Play(false); }

	/// <summary>
	/// Back to the start of the current direction; the delay counts again on the next play.
	/// </summary>

	public void ResetToBeginning ()
	{
		mStarted = false;
		mFactor = (amountPerDelta < 0f) ? 1f : 0f;
		Sample(mFactor, false);
	}

	/// <summary>
	/// Plays toward the other end.
	/// </summary>

	public void Toggle ()
	{
		if (mFactor > 0f) mAmountPerDelta = -amountPerDelta;
		else mAmountPerDelta = Mathf.Abs(amountPerDelta);
		enabled = true;
	}

	/// <summary>
	/// Applies the value at the eased factor.
	/// </summary>

	protected abstract void OnUpdate (float factor, bool isFinished);

	public abstract void SetStartToCurrentValue ();

	public abstract void SetEndToCurrentValue ();

	/// <summary>
	/// Gets the tween of type T on the object (adding one if needed) and plays it forward from the
	/// start over the duration.
	/// </summary>

	static public T Begin<T> (GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();

		comp.mStarted = false;
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.mAmountPerDelta = Mathf.Abs(comp.amountPerDelta);
		comp.enabled = true;
		return comp;
	}
}

/// <summary>
/// Tweens the alpha of the widget or panel on the object (or below it).
/// </summary>

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	UIRect mRect;

	UIRect cachedRect
	{
		get
		{
			if (mRect == null)
			{
				mRect = GetComponent<UIRect>();
				if (mRect == null) mRect = GetComponentInChildren<UIRect>();
			}
			return mRect;
		}
	}

	public float value
	{
		get { return (cachedRect != null) ? cachedRect.alpha : 1f; }
		set { if (cachedRect != null) cachedRect.alpha = value; }
	}

	protected override void OnUpdate (float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

	public override void SetStartToCurrentValue () { from = value; }

	public override void SetEndToCurrentValue () { to = value; }
}

/// <summary>
/// Tweens the colour of the widget on the object.
/// </summary>

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	UIWidget mWidget;

	public Color value
	{
		get
		{
			if (mWidget == null) mWidget = GetComponent<UIWidget>();
			return (mWidget != null) ? mWidget.color : Color.white;
		}
		set
		{
			if (mWidget == null) mWidget = GetComponent<UIWidget>();
			if (mWidget != null) mWidget.color = value;
		}
	}

	protected override void OnUpdate (float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

	public override void SetStartToCurrentValue () { from = value; }

	public override void SetEndToCurrentValue () { to = value; }
}

/// <summary>
/// Tweens the object's local position.
/// </summary>

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Vector3 value
	{
		get { return transform.localPosition; }
		set { transform.localPosition = value; }
	}

	protected override void OnUpdate (float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

	static public TweenPosition Begin (GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = UITweener.Begin<TweenPosition>(go, duration);
		comp.from = comp.value;
		comp.to = pos;

		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}

	public override void SetStartToCurrentValue () { from = value; }

	public override void SetEndToCurrentValue () { to = value; }
}

/// <summary>
/// Tweens the object's local rotation through the Euler angles from `from` to `to`.
/// </summary>

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Quaternion value
	{
		get { return transform.localRotation; }
		set { transform.localRotation = value; }
	}

	protected override void OnUpdate (float factor, bool isFinished) { value = Quaternion.Euler(from * (1f - factor) + to * factor); }

	public override void SetStartToCurrentValue () { from = value.eulerAngles; }

	public override void SetEndToCurrentValue () { to = value.eulerAngles; }
}

/// <summary>
/// Tweens the object's local scale.
/// </summary>

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	public Vector3 value
	{
		get { return transform.localScale; }
		set { transform.localScale = value; }
	}

	protected override void OnUpdate (float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

	public override void SetStartToCurrentValue () { from = value; }

	public override void SetEndToCurrentValue () { to = value; }
}

/// <summary>
/// Tweens the width of the widget on the object.
/// </summary>

public class TweenWidth : UITweener
{
	public int from = 100;
	public int to = 100;

	UIWidget mWidget;

	public int value
	{
		get
		{
			if (mWidget == null) mWidget = GetComponent<UIWidget>();
			return (mWidget != null) ? mWidget.width : 0;
		}
		set
		{
			if (mWidget == null) mWidget = GetComponent<UIWidget>();
			if (mWidget != null) mWidget.width = value;
		}
	}

	protected override void OnUpdate (float factor, bool isFinished) { value = (int)System.MathF.Round(from * (1f - factor) + to * factor); }

	public override void SetStartToCurrentValue () { from = value; }

	public override void SetEndToCurrentValue () { to = value; }
}

/// <summary>
/// Tweens the height of the widget on the object.
/// </summary>

public class TweenHeight : UITweener
{
	public int from = 100;
	public int to = 100;

	UIWidget mWidget;

	public int value
	{
		get
		{
			if (mWidget == null) mWidget = GetComponent<UIWidget>();
			return (mWidget != null) ? mWidget.height : 0;
		}
		set
		{
			if (mWidget == null) mWidget = GetComponent<UIWidget>();
			if (mWidget != null) mWidget.height = value;
		}
	}

	protected override void OnUpdate (float factor, bool isFinished) { value = (int)System.MathF.Round(from * (1f - factor) + to * factor); }

	public override void SetStartToCurrentValue () { from = value; }

	public override void SetEndToCurrentValue () { to = value; }
}
