/*
 * Shows a rank-change popup as a lazily built singleton. Showing plays sounds and fills two rows
 * from Net_Data: the player and the league entry just below the player's new rank. It then swaps
 * the rank numbers from before to after via timed Invokes. The displayed numbers imply that
 * m_LeagueInSave holds the player's earlier rank and m_LeagueOutSave the new one. Closing is
 * possible only after the swap, and hiding copies the new rank into m_LeagueInSave and hands
 * control to the page for the current view.
 */
using UnityEngine;
using System.Collections;
using Network_Web;
using Data_Base;
 
public class Menu_RankingChange : MonoBehaviour
{
	public UILabel m_ranking_text;
	public UILabel[] m_userRanking;
	public UILabel[] m_userName;
	public UILabel[] m_userScore;
	public UITexture[] m_userPicture;
	public UISprite[] m_userTeam;
	/// <summary>
	/// Stays false until CallBack_FinishMove runs 2.5 seconds after showing, so an earlier touch
	/// cannot close the popup.
	/// </summary>
	bool m_closePopup;	// 터치처리를 위해서 껍니다	
    
	// 의뢰하는 함수
	private static Menu_RankingChange pInstance = null;
    /// <summary>
    /// Builds the popup from the asset-bundle prefab on the first call; OnDestroy and
    /// Hide_RankingChange reset the field, so the next call builds another.
    /// </summary>
    public static Menu_RankingChange GetInstance()
    {
        if (pInstance == null)
        {
            pInstance = ObjectTools.CreatePrefabs_AssetBundle("Panel", "m_popup/", "RankingChange")
                                   .GetComponent<Menu_RankingChange>();
        }

        return pInstance;
    }
	void OnDestroy()	
	{
		if( pInstance != null)
		{
			pInstance = null;
		} 	
	}
	
 	public void Init_RankingChange( FenreToData.MARBLERANK_MODE _mode)
	{
		Change_RankingChange( RANKINGCHANGE_STATE.INIT);
	}
	
	/// <summary>
	/// INIT resets the close flag and recurses straight into SHOW_POPUP.
	/// </summary>
	void	Change_RankingChange( RANKINGCHANGE_STATE _state)
	{		
		switch( _state)
		{
			case RANKINGCHANGE_STATE.INIT :
				m_closePopup = false;
				Change_RankingChange( RANKINGCHANGE_STATE.SHOW_POPUP);
			break;
			case RANKINGCHANGE_STATE.SHOW_POPUP :
				Show_RankingChange();
			break;
			case RANKINGCHANGE_STATE.CHANGE_POPUP :
			break;
			case RANKINGCHANGE_STATE.HIDE_POPUP :
				Hide_RankingChange();
			break;
		}
	}
	
	public void Show_RankingChange()
	{
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.EFF18);
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.shout01);
		
		gameObject.SetActive( true);
		Set_RankingChange();
	}
	
	/// <summary>
	/// Copies m_LeagueOutSave into m_LeagueInSave first, so Menu_RankingCheck's FINISH test (InSave
	/// greater than OutSave) stays false until the rank moves again.
	/// </summary>
	public void Hide_RankingChange()
    {
		// 2013-02-12 랭킹 갱신을 OutSave 실패시에도 갱신 되도록 수정 #RANKUPBUG
		Net_Data.GetInstance().m_LeagueInSave = Net_Data.GetInstance().m_LeagueOutSave;
        gameObject.SetActive(false);
		// Clearing the singleton makes the next GetInstance build a new popup.
		pInstance = null;
		// Returns to the page for the current view; the mission view gets nothing further.
		if( UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.HOMERUN)
		{
			HomerunPage.GetInstance().HR_Page2Active();
		}
		else if( UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.NEW_HOMERUN_BATTLE)
		{
			HomerunBattleModePage.GetInstance().m_bPageIniti = true;
		}
		else if( UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.NEW_SEASON_BATTLE)
		{
			SeasonBattleModePage.GetInstance().m_bPageIniti = true;
		}
		else if( UIManager.ViewManager.GetInstance().m_eViewMode != UIManager.eMANU.MiSSION) 
		{
			Util.PopupBox.GetInstance().SetRankingPopup();
		}
	}
	
	void Set_RankingChange()
	{	
		m_userName[0].text = UserInfo.GetInstance().m_stUserInfo.strNickName; //true-top
		// Ranks are one-based and stLeagueList is zero-based, so the player's entry at rank
		// m_LeagueOutSave sits at index m_LeagueOutSave-1; rank 3 reads index 2.
		m_userScore[0].text = string.Format( "{0}", Net_Data.GetInstance().m_stLeagueInfo.stLeagueList[(int)(Net_Data.GetInstance().m_LeagueOutSave-1)].nScore); //true-top
		m_userTeam[0].spriteName = SingleTeamData.GetInstance().m_stTeamInfo.TeamLogo( 
						Net_Data.GetInstance().m_stLeagueInfo.stLeagueList[(int)(Net_Data.GetInstance().m_LeagueOutSave-1)].nTeam);
        
		string strUrl = Net_Data.GetInstance().m_nLoginData.profile_url; //true-top
        m_userPicture[0].mainTexture = PicturePool.GetInstance().GetRoadTexture(strUrl);
        // A picture not yet in PicturePool shows the empty placeholder until the coroutine
        // replaces it.
        if (m_userPicture[0].mainTexture == null)
        {
            m_userPicture[0].mainTexture = PicturePool.GetInstance().GetEmptyTexture();
            StartCoroutine(DownloadKakaoImage(strUrl, m_userPicture[0]));
        }

		// Row 1 reads index m_LeagueOutSave, the entry one place below the player; with
		// m_LeagueOutSave 3 that is index 3, rank 4.
		m_userName[1].text = string.Format("{0}", Net_Data.GetInstance().m_stLeagueInfo.stLeagueList[(int)Net_Data.GetInstance().m_LeagueOutSave].strName);
		m_userScore[1].text =  string.Format( "{0}", Net_Data.GetInstance().m_stLeagueInfo.stLeagueList[(int)Net_Data.GetInstance().m_LeagueOutSave].nScore);
		m_userTeam[1].spriteName = SingleTeamData.GetInstance().m_stTeamInfo.TeamLogo( 
						Net_Data.GetInstance().m_stLeagueInfo.stLeagueList[(int)Net_Data.GetInstance().m_LeagueOutSave].nTeam);
            
		strUrl = Net_Data.GetInstance().m_stLeagueInfo.stLeagueList[(int) Net_Data.GetInstance().m_LeagueOutSave].strURL;
        m_userPicture[1].mainTexture = PicturePool.GetInstance().GetRoadTexture(strUrl);
        if (m_userPicture[1].mainTexture == null)
        {
            m_userPicture[1].mainTexture = PicturePool.GetInstance().GetEmptyTexture();
            StartCoroutine(DownloadKakaoImage(strUrl, m_userPicture[1]));
        }

		Set_RankData( true);
		// The number shown is the places gained, m_LeagueInSave minus m_LeagueOutSave; 5 - 3 gives
		// 2.
		m_ranking_text.text = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_RankingChange_text1", Net_Data.GetInstance().m_LeagueInSave - Net_Data.GetInstance().m_LeagueOutSave); //true-top 하단 랭크 숫자     
        
		// Invoke finds methods by name, so renaming playerSound or CallBack_FinishMove stops these
		// timers without any error.
		Invoke("playerSound", 1.2f);//효과음
		Invoke("CallBack_FinishMove", 2.5f);
	}
    
	void playerSound(){
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF25);
	}
	
	/// <summary>
	/// True shows the ranks before the move (player at m_LeagueInSave, other at m_LeagueOutSave);
	/// false shows them after (player at m_LeagueOutSave, other at m_LeagueOutSave+1).
	/// </summary>
	void Set_RankData( bool _isBefore)
	{
		if( _isBefore )
		{
			m_userRanking[0].text = string.Format( "{0}", Net_Data.GetInstance().m_LeagueInSave); //true-top
			m_userRanking[1].text = string.Format( "{0}", Net_Data.GetInstance().m_LeagueOutSave);
		}else{
			m_userRanking[0].text = string.Format( "{0}", Net_Data.GetInstance().m_LeagueOutSave);
			m_userRanking[1].text = string.Format( "{0}", Net_Data.GetInstance().m_LeagueOutSave+1);			
		}
	}
	
	// 애니메이션 모드
	public void CallBack_FinishMove()
	{		
		m_closePopup = true;
		Set_RankData( false);		
	}
	
	/// <summary>
	/// Shows the popup again when the total score list has entries, and hides it otherwise.
	/// </summary>
	public void CallBack_OtherRank( int _result)
	{
		if( FenreToData.GetInstance().m_stTotalUserList.stScorelist.Count > 0)
		{
			Change_RankingChange( RANKINGCHANGE_STATE.SHOW_POPUP);
		}else
		{
			Change_RankingChange( RANKINGCHANGE_STATE.HIDE_POPUP);
		}		
	}

	void Click_PressTouch()
	{
		if( m_closePopup)
			Hide_RankingChange();
	}

    /// <summary>
    /// Waits for PicturePool's load coroutine to finish, then assigns whatever GetRoadNEmptyTexture
    /// returns for that address.
    /// </summary>
    IEnumerator DownloadKakaoImage(string _url, UITexture _target)
    {
        yield return StartCoroutine(PicturePool.GetInstance().load(_url));
        _target.mainTexture = PicturePool.GetInstance().GetRoadNEmptyTexture(_url);
    }

	enum RANKINGCHANGE_STATE{
		INIT=0,
		SEND_OTHER,
		SHOW_POPUP,
		CHANGE_POPUP,
		HIDE_POPUP,
	};
}
