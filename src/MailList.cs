/*
 * Shows one mail row. SetMail or SetNotice fill its labels, icon and button target. Update counts
 * down the expiry of the gift at m_index in UserInfo's gift list and, when time runs out, removes
 * that gift and rebuilds MailPage's list.
 */
using UnityEngine;
using System;

public class MailList : MonoBehaviour
{
	public UITexture m_Icon;
	public UILabel m_strName;
	public UILabel m_strDesc;
	public UILabel m_strValueDesc;
	public UILabel m_strBtnDesc;
	public UIButtonMessage m_Button;

	/// <summary>
	/// Position of this row's gift in stGiftInfo; the countdown runs only while it is within the
	/// list.
	/// </summary>
	private int m_index = 0;

	private int Hour = 0;
	private int Minutes = 0;
	private int Seconds = 0;

	private int nDay;

	public UILabel m_DeleteTime;
	private int m_nTime;
	/// <summary>
	/// Makes sure the expired gift is removed only once by this row.
	/// </summary>
	private bool delete;

	// Use this for initialization
	void Start ()
	{
		Util.Utility.GetInstance().SetLabel(this.gameObject, "MailList_label0", "MailList_label0", null);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (m_index < Data_Base.UserInfo.GetInstance().m_stGiftInfoList.stGiftInfo.Count)
		{
			// Elapsed seconds since nRecvTime, on the Time.time clock; the remaining time is nTime
			// minus that.
			int tempTime = (int)(Time.time - Data_Base.UserInfo.GetInstance().m_stGiftInfoList.stGiftInfo[m_index].nRecvTime);
			m_nTime = Data_Base.UserInfo.GetInstance().m_stGiftInfoList.stGiftInfo[m_index].nTime - tempTime;
			
			if (m_nTime > 0)
			{
				// 3725 s shows "01:02:05"; 90061 s is 1 day, 1 h, 1 min and 1 s, formatted through
				// Jp_text50.
				nDay = m_nTime / 86400;
				Hour = (m_nTime % 86400) / 3600;
				
				Minutes = m_nTime % 3600;
				Minutes = Minutes / 60;
				Seconds = m_nTime % 60;
				
				if (nDay < 1)
					m_DeleteTime.text = string.Format("{0:00}:{1:00}:{2:00}", Hour, Minutes, Seconds);
				else
					m_DeleteTime.text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text50",nDay,Hour,Minutes,Seconds);
			}
			else
			{
				if (!delete)
				{
					delete = true;
					// The count field is kept in step with the list, then MailPage rebuilds its
					// rows.
					Data_Base.UserInfo.GetInstance().m_stGiftInfoList.stGiftInfo.RemoveAt(m_index);
					Data_Base.UserInfo.GetInstance().m_stGiftInfoList.nCount--;
					MailPage.GetInstance().InitMailList();
				}
			}
		}

	}

	public void SetMail(int index, string strName, string strDesc, string strValueDesc, GameObject Target, int nIcon, int nIndex, UITexture Photo=null)
	{
		m_Button.target = Target;
		
		m_strName.text = strName;
		

		m_strDesc.text = strDesc;
		m_strValueDesc.text = strValueDesc;
		
		m_strBtnDesc.text = BpTextResourceManager.GetInstance().GetStringWithKey("MailList_text0");
		// Every player category from BATTER to CHEER shares icon 5; other categories use their own
		// number.
		if (nIcon >= (int)EnumList.eITEM_CNS_CTG.BATTER && nIcon <= (int)EnumList.eITEM_CNS_CTG.CHEER)
		{
			m_Icon.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_cardpack/common3_bosang_5"));
		}
		else
		{
			m_Icon.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_cardpack/common3_bosang_{0}", nIcon));
		}

		m_index = index;


	}

	/// <summary>
	/// Leaves m_index unchanged, so a notice row still follows whatever gift index it last had.
	/// </summary>
	public void SetNotice(string strName,string strDesc, GameObject Target, UITexture Photo=null)
	{
		m_Button.target = Target;
		
		m_strName.text = strName;
		m_strDesc.text = strDesc;
		
		m_strBtnDesc.text = BpTextResourceManager.GetInstance().GetStringWithKey("MailList_text1");
	}

	/// <summary>
	/// Same as SetMail, but keeps the existing button target and button text.
	/// </summary>
	public void UpdateMail(int index, string strName, string strDesc, string strValueDesc, int nIcon, int nIndex, UITexture Photo = null)
	{
		m_strName.text = strName;
		m_strDesc.text = strDesc;
		m_strValueDesc.text = strValueDesc;

		m_index = index;

		// 아이콘
		if (nIcon >= (int)EnumList.eITEM_CNS_CTG.BATTER && nIcon <= (int)EnumList.eITEM_CNS_CTG.CHEER)
		{
			m_Icon.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_cardpack/common3_bosang_5"));
		}
		else
		{
			m_Icon.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_cardpack/common3_bosang_{0}", nIcon));
		}
	}
}
