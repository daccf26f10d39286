/*
 * Fills one reusable row of a team ranking list from a RankingData item. The row gets a
 * highlighted background when it is the user's own team, a rank label, a trophy or medal for the
 * top four ranks, and the team's logo and name looked up by DB index. Each widget reference is
 * optional and skipped when null. Because rows are reused, each branch sets or hides its widget so
 * no state is left over from earlier data.
 */
namespace MaguScrollViewItem
{
	using UnityEngine;

	public class Ranking : NGUIUsage.UIReuseScrollViewItem
	{
		public UISprite m_BG = null;
		public UILabel m_RankingLabel = null;
		public UITexture m_RankingTex = null;
		public UISprite m_RankingSpr = null;

		public UITexture m_TeamLogoTex = null;
		public UILabel m_TeamNameLabel = null;
		public UILabel m_PlayRecordLabel = null;

		public override void UpdateData(NGUIUsage.IReuseItemData itemData)
		{
			MaguScrollViewItemData.RankingData data = itemData as MaguScrollViewItemData.RankingData;

			// Items of any other data type leave the row unchanged.
			if (data == null)
				return;

			// Priority is zero-based, so priority 0 shows as rank 1.
			int ranking = (data.Priority + 1);
    	
			if (m_BG != null)
			{
				// The user's team index is a client index, so it is converted to a DB index before
				// comparing with the row's m_nTeamDBIdx.
				if (data.m_nTeamDBIdx == Data_Base.Database.GetInstance().GetTeamIndexClientToDB(Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIdx))
				{
					m_BG.spriteName = "common_list_bg_L_me";
				}
				else
				{
					m_BG.spriteName = "common_list_bg_L";
				}
			}

			if (m_RankingLabel != null)
			{
				m_RankingLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text18", ranking);
			}

			if (m_RankingSpr != null)
			{
				// Rank 1 gets a trophy at a fixed 52x46 size, and ranks 2 to 4 get medals at their
				// pixel-perfect size. Any other rank hides the sprite so a medal from an earlier
				// use of the row disappears.
				switch (ranking)
				{
				case 1:
					m_RankingSpr.spriteName = "single_trophy_L";
					m_RankingSpr.width = 52;
					m_RankingSpr.height = 46;
					m_RankingSpr.gameObject.SetActive(true);
					break;
				case 2:
					m_RankingSpr.spriteName = "single_medal_1";
					m_RankingSpr.MakePixelPerfect();
					m_RankingSpr.gameObject.SetActive(true);
					break;
				case 3:
					m_RankingSpr.spriteName = "single_medal_2";
					m_RankingSpr.MakePixelPerfect();
					m_RankingSpr.gameObject.SetActive(true);
					break;
				case 4:
					m_RankingSpr.spriteName = "single_medal_3";
					m_RankingSpr.MakePixelPerfect();
					m_RankingSpr.gameObject.SetActive(true);
					break;
				default:
					m_RankingSpr.gameObject.SetActive(false);
					break;
				}
			}

			if (m_TeamLogoTex != null)
			{
				m_TeamLogoTex.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(Data_Base.SingleTeamData.GetInstance().m_stTeamInfo.UiTeamLogoDBIdx(data.m_nTeamDBIdx, true));
			}
			if (m_TeamNameLabel != null)
			{
				m_TeamNameLabel.text = Data_Base.SingleTeamData.GetInstance().m_stTeamInfo.GetTeamString("TEAM_SAMSUNG", data.m_nTeamDBIdx);
			}
			if (m_PlayRecordLabel != null)
			{
				// Win, draw and loss counts are not shown here. Clearing the label keeps a reused
				// row from showing older text.
				m_PlayRecordLabel.text = string.Empty;
			}
		}
	}
}
