/*
 * Handles the level-up effect's animation callback by opening the user upgrade popup with a reward
 * experience entry, choosing the popup's flag from the current view mode.
 */
using UnityEngine;
using Network_Web;

public class AnimationEvent : MonoBehaviour
{
	public void LevelUpEffCallBack()
	{
		switch (UIManager.ViewManager.GetInstance().m_eViewMode)
		{
			//! 일반 플레이
			case UIManager.eMANU.LOBBY:
			case UIManager.eMANU.SINGLE:
			case UIManager.eMANU.HOMERUN:
			case UIManager.eMANU.BATTLE:
			{
				Util.PopupBox.GetInstance().SetUserUpgradeBox(Net_Data.GetInstance().m_nGameEndRewardExp[4], true);
				break;
			}
			
			//! 홈런 : 팜 설정에 대한 경험치 보여주기 추가
			case UIManager.eMANU.HOMERUN_BATTLE:
			case UIManager.eMANU.NEW_HOMERUN_BATTLE:
			case UIManager.eMANU.NEW_SEASON_BATTLE:
			{
				// Uses the same reward entry as the regular-play case, and only the second
				// argument differs; any other view mode opens no popup.
				Util.PopupBox.GetInstance().SetUserUpgradeBox(Net_Data.GetInstance().m_nGameEndRewardExp[4], false);
				break;
			}
			
			default :
				break;
		}
	}
}
