/*
 * Shows another club's details in a popup. Awake fills three caption labels from localized text
 * keys. Each time the popup is enabled, OnEnable resets the service toggles and reads the club
 * stored in Net_Data.recvOtherClubInfo. It writes that club's name, boss, rank, notice, member
 * count, level and experience to labels, then picks the emblem texture and a price-based
 * background sprite. Start runs once after the first OnEnable and fills the member grid with ten
 * placeholder rows. The popup removes itself through PopupBox, using its GameObject name as the
 * popup id.
 */
using UnityEngine;
using System.Collections.Generic;
using Data_Base;
using Util;
using Network_Web;

public class ClubInfoPopup : MonoBehaviour 
{
	public UILabel [] translateLabels;
	public GameObject [] listServiceList;
	public UITexture tex_Emblem;
	public UISprite spr_EmblemBG;
	public UILabel lb_ClubName;
	public UILabel lb_BossName;
	public UILabel lb_ClubRanking;
	public UILabel lb_ClubNotice;
	public UILabel lb_ClubUserCount;
	public UILabel lb_ClubExp;
	public NGUIUsage.UIReuseGrid gridUserList;
	public NGUIUsage.UIReuseScrollView scrolluserList;
	public UIPanel panelUserList;

	/// <summary>
	/// Awake copies entry i to translateLabels[i], so translateLabels must have no more than three
	/// entries.
	/// </summary>
	private string [] translateText = {string.Empty, string.Empty, string.Empty};

	void Awake()
	{
		BpTextResourceManager btm = BpTextResourceManager.GetInstance ();
		// The two localized strings are joined with no separator between them.
		string param1 = string.Format ("{0}{1}", btm.GetStringWithKey ("club_text26"), btm.GetStringWithKey ("TeamPage_label8"));
		string param2 = btm.GetStringWithKey ("ClubFacility_text47");
		string param3 = btm.GetStringWithKey ("Menu_Download_text0");

		translateText [0] = param1;
		translateText [1] = param2;
		translateText [2] = param3;

		for (int i = 0; i < translateLabels.Length; i++) 
		{
			translateLabels [i].text = translateText [i];
		}
	}

	void OnEnable()
	{
		// On every enable, only service 0 shows its "Enable" child and services 1 and 2 show
		// "Disable", whatever state they were left in.
		setEnableService (0, true);
		setEnableService (1, false);
		setEnableService (2, false);

		// This must already hold the club to show when the popup is enabled, because every label
		// below reads from it.
		ClubInfo targetClubInfo = Net_Data.GetInstance ().recvOtherClubInfo;

		string param1 = BpTextResourceManager.GetInstance ().GetStringWithKey ("club_text23");
		string param2 = BpTextResourceManager.GetInstance ().GetStringWithKey ("ClubFacility_text13");

		lb_ClubName.text = targetClubInfo.name;
		lb_BossName.text = string.Format ("{0} : {1}",param1, targetClubInfo.bossName);
		lb_ClubRanking.text = string.Format ("{0} : {1}",param2, targetClubInfo.rank);
		lb_ClubNotice.text = targetClubInfo.notice;
		lb_ClubUserCount.text = string.Format (BpTextResourceManager.GetInstance ().GetStringWithKey ("ClubFacility_text10"), targetClubInfo.joinCount, targetClubInfo.maxJoinCount);
		// This overwrites the Awake caption on label 1. OnEnable always runs after Awake, so the
		// level text is what stays visible.
		translateLabels [1].text = string.Format ("Lv.{0}", targetClubInfo.ClubLevel);

		// The divisor is the fixed 20000 for every level, so exp 5000 shows "5000/20000".
		lb_ClubExp.text = string.Format ("{0}/{1}", targetClubInfo.exp, 20000);

		List <Database.EmblemData> emblemList = Database.GetInstance().emblemData;

		// Only the upper bound is checked. An out-of-range index leaves the emblem texture and
		// background as they were before.
		if( targetClubInfo.emblemIndex < emblemList.Count )
		{
			string resourcePath = string.Format ("c_teamlogo/{0}", emblemList [targetClubInfo.emblemIndex].spriteName);

			tex_Emblem.mainTexture = AssetBundleManager.GetInstance ().LoadAsset_Texture (resourcePath);

			// A price of 2 or more gets the charge background, and a price of 0 or 1 gets the free
			// one.
			if (emblemList [targetClubInfo.emblemIndex].price > 1) 
			{
				spr_EmblemBG.spriteName = "common_club_E_charge_bg";
			} 
			else 
			{
				spr_EmblemBG.spriteName = "common_club_E_free_bg";
			}

		}
	}

	void Start()
	{
		// Start runs only once, so later re-enables do not rebuild or refresh the member rows.
		gridUserList.ClearItem (false);
		initClubUserInfo ();
	}

	public void initClubUserInfo()
	{
		// Each of the ten rows carries only its Index, with no member data.
		for (int i = 0; i < 10; i++)
		{
			ClubuserInfoData item = new ClubuserInfoData();
			item.Index = i;
			gridUserList.AddItem(item, false);
		}
		
		gridUserList.UpdateAllItemData();
	}

	public void closePopup()
	{
		// The GameObject name must parse as an integer popup id, or int.Parse throws.
		PopupBox.GetInstance().DeletePopup (int.Parse (gameObject.name));
	}

	/// <summary>
	/// Visibility is switched by scaling the "Enable" and "Disable" children to one or zero rather
	/// than by SetActive. Both children must exist under listServiceList[nIndex].
	/// </summary>
	public void setEnableService( int nIndex, bool enable )
	{
		if (enable) 
		{
			ObjectTools.findChild (listServiceList [nIndex], "Enable", true).transform.localScale = Vector3.one;
			ObjectTools.findChild (listServiceList [nIndex], "Disable", true).transform.localScale = Vector3.zero;
		}
		else
		{
			ObjectTools.findChild (listServiceList [nIndex], "Enable", true).transform.localScale = Vector3.zero;
			ObjectTools.findChild (listServiceList [nIndex], "Disable", true).transform.localScale = Vector3.one;
		}
	}
}
