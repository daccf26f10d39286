/*
 * TeamChangePopupData carries one team index per grid entry, plus the Index and Priority fields
 * that IReuseItemData requires. TeamChangePopupLogo is the recycled cell. UpdateData loads the
 * team logo, stores the team index in Idx for picking, and sets the highlight. CallBack forwards a
 * tap to TeamChangePopupCallBack.
 */
using UnityEngine;
using NGUIUsage;

public class TeamChangePopupData : IReuseItemData
{
	private int m_nIndex = 0;
	private int m_nPriority = 0;
	
	private int objectIdx = 0;
	
	
	//------------------------------------------------------IReuseItemData
	public int Index
	{
		set
		{
			m_nIndex = value;
		}
		get
		{
			return m_nIndex;	
		}
	}
	
	
	
	public int Priority
	{
		get 
		{
			return m_nPriority;	
		}
		set
		{
			m_nPriority = value;	
		}
	}	

	//------------------------------------------------------TeamChangePopupData
	public int ObjectIdx
	{
		get 
		{
			return objectIdx;	
		}
		set
		{
			objectIdx = value;	
		}
	}
}
public class TeamChangePopupLogo : UIReuseScrollViewItem
{
	public UITexture Logo = null;
	public int Idx = -1;

	public override void UpdateData(IReuseItemData itemData)
	{
		// Items of any other data type are ignored and the cell keeps its previous content.
		TeamChangePopupData teamData = itemData as TeamChangePopupData;
		if(teamData == null)
			return;
		// Without a Logo reference, nothing is updated, including Idx.
		if(Logo != null)
		{				
			Logo.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(Data_Base.SingleTeamData.GetInstance().m_stTeamInfo.UiTeamLogo(teamData.ObjectIdx, true));

			Idx = teamData.ObjectIdx;
			// A recycled cell is highlighted only while it holds the team picked in this popup, and
			// then the pick's highlight is this cell's, so the next pick clears it here.
			TeamChangePopupCallBack pCallBack = TeamChangePopupCallBack.GetInstance();
			bool bPicked = pCallBack.LogoBg != null && Idx == Data_Base.UserInfo.GetInstance().m_stUserInfo.nBuffTeamIdx;
			UISprite bg = transform.FindChild("bg").GetComponent<UISprite>();
			bg.spriteName = bPicked ? "common2_btn_green_new" : "common2_btn_green";
			if(bPicked)
				pCallBack.LogoBg = bg;
		}
	}

	#region 버튼
	public void CallBack()
	{
		TeamChangePopupCallBack.GetInstance().CallBackSelecting(this.gameObject);
	}
	#endregion 버튼
}
