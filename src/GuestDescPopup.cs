/*
 * Fills popup labels from text keys; confirming requests a guest login, then either button closes
 * the popup using the numeric ID in its object name.
 */
using UnityEngine;
using Util;
using SeldeTraAccount;

public class GuestDescPopup : MonoBehaviour {
	public GameObject DescLabel;
	public UIPanel DescPanel;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void Init()
	{
		Utility.GetInstance().SetLabel(gameObject, "DescLabel", "guest_03", null);

		Utility.GetInstance().SetLabel(gameObject, "Title", "ui_itemTab_text8", null);

		Utility.GetInstance().SetLabel(gameObject, "OkLabel", "User_UpGrade_label1", null);

		Vector3 labelSize = DescLabel.GetComponent<UILabel>().localSize;
		// Matches the click area to the size of the filled text.
		DescLabel.GetComponent<BoxCollider>().size = labelSize;

		// One depth above this popup's panel, so the description draws in front.
		DescPanel.depth = transform.GetComponent<UIPanel>().depth + 1;
	}

	public void CallBackOk(GameObject _GameObject)
	{
		SeldeTraAccountManager.GetInstance().Request_GuestLogin();

		CallBackCancel(_GameObject);
	}

	public void CallBackCancel(GameObject _GameObject)
	{
		// A non-numeric object name makes int.Parse throw.
		int nPopupID = int.Parse(_GameObject.transform.name);
		PopupBox.GetInstance().DeletePopup(nPopupID);
	}
}
