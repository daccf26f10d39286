// Stand-in for the NGUI UI library: the value controls (UIProgressBar, UISlider, UIScrollBar, UIInput, UIToggle, UIPopupList).
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A value from 0 to 1. A change runs onChange with UIProgressBar.current set to the bar; letting
/// go of the bar (OnPress false) calls onDragFinished.
/// </summary>

public class UIProgressBar : MonoBehaviour
{
	public delegate void OnDragFinished ();

	static public UIProgressBar current;

	public OnDragFinished onDragFinished;

	/// <summary>
	/// The handle the user drags.
	/// </summary>

	public Transform thumb;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] protected float mValue = 1f;
	[SerializeField] float mAlpha = 1f;

	/// <summary>
	/// Alpha of the bar's widgets (on its object and below).
	/// </summary>

	public float alpha
	{
		get { return mAlpha; }
		set
		{
			mAlpha = Mathf.Clamp01(value);
			UIWidget[] widgets = GetComponentsInChildren<UIWidget>(true);
			for (int i = 0; i < widgets.Length; ++i) widgets[i].alpha = mAlpha;
		}
	}

	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (mValue == v) return;
			mValue = v;
			NotifyChange();
		}
	}

	protected void NotifyChange ()
	{
		UIProgressBar previous = current;
		current = this;
		EventDelegate.Execute(onChange);
		current = previous;
	}

	protected virtual void OnPress (bool isPressed)
	{
		if (!isPressed && onDragFinished != null) onDragFinished();
	}
}

/// <summary>
/// A progress bar the user drags.
/// </summary>

public class UISlider : UIProgressBar { }

/// <summary>
/// A scroll position from 0 to 1, with the visible part of the content as barSize.
/// </summary>

public class UIScrollBar : UIProgressBar
{
	[SerializeField] float mSize = 1f;

	public float barSize
	{
		get { return mSize; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (mSize == v) return;
			mSize = v;
			NotifyChange();
		}
	}
}

/// <summary>
/// A text field. Changing the value runs onChange; Submit runs onSubmit. UIInput.current is the
/// input raising the event.
/// </summary>

public class UIInput : MonoBehaviour
{
	static public UIInput current;

	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	public List<EventDelegate> onChange = new List<EventDelegate>();

	// The label showing the value, when a prefab gives one; never wired blank.
	[HideInInspector] public UILabel label;

	[SerializeField] string mValue = "";

	public string value
	{
		get { return mValue; }
		set
		{
			string s = value ?? "";
			if (mValue == s) return;
			mValue = s;
			if (label != null) label.text = s;
			Raise(onChange);
		}
	}

	/// <summary>
	/// Ends the entry as the return key does.
	/// </summary>

	public void Submit () { Raise(onSubmit); }

	void Raise (List<EventDelegate> list)
	{
		UIInput previous = current;
		current = this;
		EventDelegate.Execute(list);
		current = previous;
	}
}

/// <summary>
/// A check box. Toggles of the same non-zero group act as radio buttons: turning one on turns the
/// others off, and the one that is on cannot be turned off by itself unless optionCanBeNone.
/// A click flips it; a change runs onChange with UIToggle.current set.
/// </summary>

public class UIToggle : MonoBehaviour
{
	static public List<UIToggle> list = new List<UIToggle>();
	static public UIToggle current;

	public int group = 0;
	public bool optionCanBeNone = false;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] bool mIsActive = false;

	public bool value
	{
		get { return mIsActive; }
		set
		{
			if (!value && group != 0 && !optionCanBeNone && mIsActive) return;
			Set(value);
		}
	}

	void OnEnable () { if (!list.Contains(this)) list.Add(this); }

	void OnDisable () { list.Remove(this); }

	void OnClick ()
	{
		if (enabled) value = !value;
	}

	void Set (bool state)
	{
		if (mIsActive == state) return;

		if (state && group != 0)
		{
			foreach (UIToggle other in list.ToArray())
				if (other != this && other.group == group) other.Set(false);
		}

		mIsActive = state;

		UIToggle previous = current;
		current = this;
		EventDelegate.Execute(onChange);
		current = previous;
	}
}

/// <summary>
/// A list of choices with the chosen one as value. A change of value runs onChange with
/// UIPopupList.current set to the list. A tap opens its drop-down list ("Drop-down List", beside
/// it under its parent): one object a choice, named as the choice, whose tap chooses it and
/// closes the list; another tap on the popup closes the list.
/// </summary>

public class UIPopupList : MonoBehaviour
{
	static public UIPopupList current;

	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] string mSelectedItem;

	public string value
	{
		get { return mSelectedItem; }
		set
		{
			if (mSelectedItem == value) return;
			mSelectedItem = value;
			if (mSelectedItem == null) return;

			UIPopupList previous = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = previous;
		}
	}

	public void AddItem (string text) { items.Add(text); }

	/// <summary>
	/// As NGUI's list starts: one its prefab gives choices but no value takes the first (running onChange).
	/// </summary>

	void Start ()
	{
		if (string.IsNullOrEmpty(mSelectedItem) && items.Count > 0) value = items[0];
	}

	GameObject mChild;

	void OnClick ()
	{
		if (mChild != null)
		{
			Close();
			return;
		}
		mChild = new GameObject("Drop-down List");
		mChild.transform.parent = transform.parent;
		foreach (string item in items)
		{
			GameObject choice = new GameObject(item);
			choice.transform.parent = mChild.transform;
			choice.AddComponent<UIPopupListChoice>().Set(this, item);
		}
	}

	internal void Choose (string item)
	{
		Close();
		value = item;
	}

	void Close ()
	{
		Destroy(mChild);
		mChild = null;
	}

	/// <summary>
	/// Removes every choice.
	/// </summary>

	public void Clear () { items.Clear(); }
}

/// <summary>
/// A choice of an open popup list's drop-down: a tap chooses it.
/// </summary>

public class UIPopupListChoice : MonoBehaviour
{
	UIPopupList mList;
	string mItem;

	internal void Set (UIPopupList list, string item)
	{
		mList = list;
		mItem = item;
	}

	void OnClick ()
	{
		mList.Choose(mItem);
	}
}
