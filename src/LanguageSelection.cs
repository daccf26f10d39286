using UnityEngine;

/// <summary>
/// Language selection functionality -- attach to a popup list.
/// </summary>

[RequireComponent(typeof(UIPopupList))]
[AddComponentMenu("NGUI/Interaction/Language Selection")]
public class LanguageSelection : MonoBehaviour
{
	//---------------------------------------------------------------------------------------------

	UIPopupList mList;

	//---------------------------------------------------------------------------------------------

	void Awake ()
	{
		mList = GetComponent<UIPopupList>();
        Refresh();
	}

	//---------------------------------------------------------------------------------------------

	void Start ()
	{
		// Added in Start, after Awake has set mList; UIPopupList.current is the list that raised
		// the change.
		EventDelegate.Add(mList.onChange, delegate()
		{
			// Setting the language here follows the picker's current value on every change.
			Localization.language = UIPopupList.current.value;
		});
	}

	//---------------------------------------------------------------------------------------------

	public void Refresh ()
	{
		// Are we in the game?
		if (mList != null && Localization.knownLanguages != null)
		{
			// Clear the items
			mList.items.Clear();

			// Populate the popup list with languages
			for (int i = 0, imax = Localization.knownLanguages.Length; i < imax; ++i)
				mList.items.Add(Localization.knownLanguages[i]);

			// Select the needed language
			mList.value = Localization.language;
		}
	}

	//---------------------------------------------------------------------------------------------
}
