// Stand-in for the NGUI UI library: UICamera (event delivery), UIButtonColor, UIButton, UIButtonMessage and UIEventTrigger.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Delivers the UI's events as messages (OnClick, OnPress, OnDrag ...) to the objects they
/// concern. Nothing reads real input here: a click is UICamera.Notify(go, "OnClick", null).
/// </summary>

public class UICamera : MonoBehaviour
{
	/// <summary>
	/// A touch or the mouse, and the objects it is on.
	/// </summary>

	public class MouseOrTouch
	{
		public GameObject dragged;
	}

	/// <summary>
	/// The camera of the UI that sends the events.
	/// </summary>

	static public Camera currentCamera = null;

	/// <summary>
	/// Where the last touch or click happened, in screen pixels.
	/// </summary>

	static public Vector2 lastTouchPosition = Vector2.zero;

	/// <summary>
	/// The touch the event being sent belongs to.
	/// </summary>

	static public MouseOrTouch currentTouch = null;

	Camera mCam;

	void Awake ()
	{
		mCam = GetComponent<Camera>();
		if (currentCamera == null) currentCamera = mCam;
	}

	void OnDestroy ()
	{
		if (mCam != null && currentCamera == mCam) currentCamera = null;
	}

	/// <summary>
	/// Sends the event to the object's scripts, if the object is active.
	/// </summary>

	static public void Notify (GameObject go, string funcName, object obj)
	{
		if (go == null || !go.activeInHierarchy) return;
		go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}
}

/// <summary>
/// Colours the target widget by the button's state.
/// </summary>

public class UIButtonColor : MonoBehaviour
{
	public enum State
	{
		Normal,
		Pressed,
		Disabled,
	}

	/// <summary>
	/// Object whose widget shows the state; this object when not set.
	/// </summary>

	public GameObject tweenTarget { get; set; }
	public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
	public Color disabledColor = Color.grey;

	protected State mState = State.Normal;
	protected UIWidget mWidget;
	protected Color mDefaultColor = Color.white;
	protected bool mInitDone = false;

	protected virtual void OnInit ()
	{
		mInitDone = true;
		if (tweenTarget == null) tweenTarget = gameObject;
		mWidget = tweenTarget.GetComponent<UIWidget>();
		if (mWidget != null) mDefaultColor = mWidget.color;
	}

	protected virtual void Awake ()
	{
		if (!mInitDone) OnInit();
	}

	/// <summary>
	/// Changes the state and shows it on the target widget.
	/// </summary>

	public virtual void SetState (State state, bool instant)
	{
		if (!mInitDone) OnInit();
		mState = state;
		if (mWidget == null) return;

		switch (state)
		{
			case State.Pressed: mWidget.color = pressed; break;
			case State.Disabled: mWidget.color = disabledColor; break;
			default: mWidget.color = mDefaultColor; break;
		}
	}

	protected virtual void OnPress (bool isPressed)
	{
		if (enabled) SetState(isPressed ? State.Pressed : State.Normal, false);
	}
}

/// <summary>
/// A button: on a click it runs its onClick list, with UIButton.current set to itself.
/// </summary>

public class UIButton : UIButtonColor
{
	/// <summary>
	/// The button whose onClick list is running.
	/// </summary>

	static public UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();

	[SerializeField] string mNormalSprite;
	public string hoverSprite;
	public string pressedSprite;
	UISprite mSprite;

	/// <summary>
	/// Whether the button takes clicks; a disabled button shows its disabled state.
	/// </summary>

	public bool isEnabled
	{
		get { return enabled; }
		set
		{
			if (enabled == value) return;
			enabled = value;
			SetState(value ? State.Normal : State.Disabled, false);
		}
	}

	/// <summary>
	/// Sprite of the target in the normal state.
	/// </summary>

	public string normalSprite
	{
		get
		{
			if (!mInitDone) OnInit();
			return mNormalSprite;
		}
		set
		{
			if (!mInitDone) OnInit();
			mNormalSprite = value;
			if (mSprite != null && mState == State.Normal) mSprite.spriteName = value;
		}
	}

	protected override void OnInit ()
	{
		base.OnInit();
		mSprite = mWidget as UISprite;
		if (mSprite != null && string.IsNullOrEmpty(mNormalSprite)) mNormalSprite = mSprite.spriteName;
	}

	public override void SetState (State state, bool instant)
	{
		base.SetState(state, instant);
		if (mSprite == null) return;

		string name = mNormalSprite;
		if (state == State.Pressed && !string.IsNullOrEmpty(pressedSprite)) name = pressedSprite;
		if (!string.IsNullOrEmpty(name)) mSprite.spriteName = name;
	}

	protected override void OnPress (bool isPressed)
	{
		if (isEnabled) base.OnPress(isPressed);
	}

	protected virtual void OnClick ()
	{
		if (current == null && isEnabled)
		{
			current = this;
			EventDelegate.Execute(onClick);
			current = null;
		}
	}
}

/// <summary>
/// On a click, sends functionName to the target (this object when none is set), with this object
/// as the argument; nothing while a UIButton beside it is disabled (NGUI turns a disabled button's
/// collider off, so no touch reaches the object).
/// </summary>

public class UIButtonMessage : MonoBehaviour
{
	// Kept by a prefab and its copies; never wired blank, so an unset target stays this object.
	[SerializeField, HideInInspector] GameObject mTarget;

	/// <summary>
	/// Object the message goes to: this object unless another is set.
	/// </summary>

	public GameObject target
	{
		get { return (mTarget != null) ? mTarget : gameObject; }
		set { mTarget = value; }
	}

	public string functionName;

	void OnClick ()
	{
		UIButton button = GetComponent<UIButton>();
		if (enabled && (button == null || button.isEnabled)) Send();
	}

	void Send ()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

/// <summary>
/// Runs its onClick list on a click, with UIEventTrigger.current set to itself.
/// </summary>

public class UIEventTrigger : MonoBehaviour
{
	static public UIEventTrigger current;

	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick ()
	{
		if (current != null) return;
		current = this;
		EventDelegate.Execute(onClick);
		current = null;
	}
}
