/*
 * Fills one reusable row of the custom team list from its CustomSelectPopupData: it names the row,
 * loads the team logo and routes clicks to the popup. The texture is loaded only when the slot is
 * empty or shows another team, and the cover shows the selection.
 */
using UnityEngine;
using NGUIUsage;
using Data_Base;

public class CustomList : UIReuseScrollViewItem 
{
	public UIButtonMessage m_UIButton;
	public GameObject m_cover;
	public UITexture m_logo;
	
	private CustomSelectPopupData element = null;
	private AssetBundleManager m_AssetBundleMgr = null;
	
	public override void UpdateData (IReuseItemData itemData)
	{
		// Item data must be CustomSelectPopupData; any other type leaves element null and fails on
		// the next line.
		element = itemData as CustomSelectPopupData;
		// The name is the row's list index, which CustomSelectPopup.SelectCover parses back from
		// the clicked button.
		this.name = element.m_strName;
		
		if(this.m_logo.mainTexture == null)
		{
			this.m_logo.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_teamlogo/ui_team_logo_{0:D2}", element.m_nIdex));

			// For the "tw" locale the numbered logo is replaced by the team-data logo path for the
			// converted index.
			if(Game_Setting.Get_Local().Equals("tw") == true)
				this.m_logo.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture
					(SingleTeamData.GetInstance().m_stTeamInfo.TeamLogo
					(Database.GetInstance().GetTeamIndexDBToClient(element.m_nIdex), true));
		}
		else
		{
			// Reused rows keep their old texture, so the texture name is compared with the
			// expected one to detect a different team.
			if(this.m_logo.mainTexture.name != string.Format("ui_team_logo_{0:D2}", element.m_nIdex))
			{
				this.m_logo.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_teamlogo/ui_team_logo_{0:D2}", element.m_nIdex));
				
				if(Game_Setting.Get_Local().Equals("tw") == true)
					this.m_logo.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture
					(SingleTeamData.GetInstance().m_stTeamInfo.TeamLogo
					(Database.GetInstance().GetTeamIndexDBToClient(element.m_nIdex), true));
			}
		}
		
		this.m_UIButton.target = element.m_Target;
		this.m_cover.SetActive(element.m_bSelect);
	}
}
