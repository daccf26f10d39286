/*
 * Builds a one-friend popup that either brags about the player's latest score or thanks a friend
 * who helped, and sends that message through the messenger. m_nType selects the mode: InitBoast
 * sets 0 and picks a league friend through InitData, while InitHR_Data sets 1 and picks a random
 * helper through InitHR_FriendList. Each init step writes the mode to Net_Data.m_nHelpAndBoastSend
 * and zeroes m_nKakaoBoastHelp, which BoastBtn raises when the chosen friend is not in the app
 * friend list. BoastBtn reads the m_nSelect or m_HelpFri set by those steps, then CallBackClose
 * closes this popup and the one keyed just above it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BoastFriendPopup : MonoBehaviour
{
    public UILabel  m_Score;
    public UILabel  m_Src;
    public UITexture m_Picture;

    public GameObject[] m_TypeLabel; // 0 : 자랑하기 , 1 : 도움주기
    public UILabel  m_boastfriendpopuplabel0;
    public UILabel  m_boastfriendpopuplabel1;
    public UILabel  m_boastfriendpopuplabel2;
    public UILabel  m_boastfriendpopuplabel3;
    /// <summary>
    /// Index of the chosen friend: into the league friend list in boast mode, and into the help
    /// list in help mode.
    /// </summary>
    public int      m_nSelect;
    /// <summary>
    /// Popup key parsed from the GameObject's name; CallBackClose sets it and ClosePop reads it.
    /// </summary>
    int             m_nKey;
    public int      m_nType = 0; // 0 : boast, 1 : help;

    /// <summary>
    /// Helper chosen in help mode; BoastBtn reads its messenger id, serial_idx and social fields.
    /// </summary>
    Network_Web.Net_Data.HR_HELP_LIST   m_HelpFri;

    private static BoastFriendPopup pInstance = null;
    /// <summary>
    /// Lazily finds the popup in the scene. OnDestroy drops the reference, so the next call
    /// searches again instead of returning a destroyed object.
    /// </summary>
    public static BoastFriendPopup GetInstance()
    {
        if (pInstance == null)
        {
            pInstance = FindObjectOfType(typeof(BoastFriendPopup)) as BoastFriendPopup;
        }
        return pInstance;
    }
    private void OnDestroy()
    {
        pInstance = null;
    }

    void    Start()
    {
    }

    void Update()
    {
    }

    #region InitBoast
    public void InitHR_Help()
    {
    }

    /// <summary>
    /// Help-mode setup: clears the previous helper, switches to mode 1 and shows the help label,
    /// then picks a friend.
    /// </summary>
    public void InitHR_Data()
    {
        // If the help list is empty, the picker returns early and m_HelpFri keeps this cleared
        // state.
        m_HelpFri.Clear();
        Network_Web.Net_Data.GetInstance().m_nKakaoBoastHelp = 0;
        Network_Web.Net_Data.GetInstance().m_nHelpAndBoastSend = m_nType = 1;
        m_TypeLabel[0].SetActive(false);
        m_TypeLabel[1].SetActive(true);
        InitHR_FriendList();

        string strSrc = BpTextResourceManager.GetInstance().GetStringWithKey("BoastFriendPopup_text8");
        string strDesc = BpTextResourceManager.GetInstance().GetStringWithKey("BoastFriendPopup_text8");
        string strBtn = BpTextResourceManager.GetInstance().GetStringWithKey("BoastFriendPopup_text9");
        m_boastfriendpopuplabel0.text = strSrc;
        m_boastfriendpopuplabel1.text = strDesc;
        m_boastfriendpopuplabel2.text = strBtn;
    }

    public void InitHR_FriendList()
    {
        int nFriendCnt = 0;
        nFriendCnt = Network_Web.Net_Data.GetInstance().m_stHR_Help_List.Count;
        if (nFriendCnt <= 0)
        {
            return;
        }
        // Random.Range with ints excludes the upper bound, so any entry from 0 to count - 1 may be
        // picked.
        m_nSelect = Random.Range(0, nFriendCnt);
        m_HelpFri = Network_Web.Net_Data.GetInstance().m_stHR_Help_List[m_nSelect];

        m_Src.text = BpTextResourceManager.GetInstance().GetStringWithKey("BoastFriendPopup_label5", m_HelpFri.game_nick);

        string kakaoURL = m_HelpFri.kakao_url;
        // Uses the pooled texture if it is already loaded. Otherwise it shows the empty texture
        // now and swaps in the download when DownloadKakaoImage finishes.
        m_Picture.mainTexture = Data_Base.PicturePool.GetInstance().GetRoadTexture(kakaoURL);
        if (m_Picture.mainTexture == null)
        {
            m_Picture.mainTexture = Data_Base.PicturePool.GetInstance().GetEmptyTexture();
            StartCoroutine(DownloadKakaoImage(kakaoURL, m_Picture));
        }
    }

    /// <summary>
    /// Boast-mode setup; m_nSelect is reset to 0 before InitData picks a friend, so it stays 0 if
    /// no friend qualifies.
    /// </summary>
    public void InitBoast()
	{
        Network_Web.Net_Data.GetInstance().m_nKakaoBoastHelp = 0;
        Network_Web.Net_Data.GetInstance().m_nHelpAndBoastSend = m_nType = 0;
        m_TypeLabel[0].SetActive(true);
        m_TypeLabel[1].SetActive(false);
		m_nSelect = 0;

		InitData();

        string strSrc = BpTextResourceManager.GetInstance().GetStringWithKey("BoastFriendPopup_label0");
        string strDesc = BpTextResourceManager.GetInstance().GetStringWithKey("BoastFriendPopup_label0");
        string strBtn = BpTextResourceManager.GetInstance().GetStringWithKey("BoastFriendPopup_label2");
        m_boastfriendpopuplabel0.text = strSrc;
        m_boastfriendpopuplabel1.text = strDesc;
        m_boastfriendpopuplabel2.text = strBtn;
        // The fourth label is filled only when it is assigned.
        if (m_boastfriendpopuplabel3 != null)
        {
            m_boastfriendpopuplabel3.text = BpTextResourceManager.GetInstance().GetStringWithKey("Mix_formula_label0");
        }
	}
	
	/// <summary>
	/// Shows the player's score for the finished match, picks one league friend to address and
	/// loads that friend's picture.
	/// </summary>
	public void InitData()
	{
		// Stays -1 for match types that have no score, and the score label is then left empty.
		int _nMyScore = -1;
		if(GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.CARDBATTLE)
		{
			_nMyScore = Network_Web.Net_Data.GetInstance().m_nGameEndRaderPoint[1];
			m_Score.text = _nMyScore.ToString();
		}
		else if(GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.HOMERUN_BATTLE && Director.MenuDirector.GetInstance().m_networkGame == Director.MenuDirector.GAMETYPE.LOCAL)
		{
			_nMyScore =	Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.hr_single_score;
			m_Score.text = _nMyScore.ToString();
		}
		else if(GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.HOMERUN_BATTLE)
		{
			_nMyScore =	Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.hr_pvp_score;
			m_Score.text = _nMyScore.ToString();
		}
        else
        {
            m_Score.text = string.Empty;
        }

		int _nSelect = -1;
        int _nFriendCnt = Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueFriendList.Count;
		// Local home-run games pick the first messenger friend, in list order, whose score is
		// below the player's.
		if(GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.HOMERUN_BATTLE && Director.MenuDirector.GetInstance().m_networkGame == Director.MenuDirector.GAMETYPE.LOCAL)
		{
			for(int i = 0; i < _nFriendCnt; ++i)
			{
				if(Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueFriendList[i].nScore < _nMyScore && Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueFriendList[i].bKakao)
				{
					_nSelect = i;
					break;
				}
			}
		}
		else
		{
            // Six candidate slots; unfilled ones keep -1, so a random pick that lands on one drops
            // to the fallback below.
            int[] _nArr		  = new int[6] {-1, -1, -1, -1, -1, -1 };
            // Stays -1 if the player's id is not in the list; the backward scan then does nothing
            // and the forward scan starts at index 0.
            int   nMyUserIdx  = -1;
            for (int i = 0; i < _nFriendCnt; ++i)
            {
                if (Network_Web.Net_Data.GetInstance().m_nLoginData.sns_idx == Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueFriendList[i].sKakaoid)
                {
                    nMyUserIdx = i;
                    break;
                }
            }
            int nListCnt = 0;
            // Walks upward from the player's entry, nearest first, and takes at most three
            // messenger friends.
            for (int i = nMyUserIdx - 1; i >= 0 ; --i) // 내 앞사람 찾기
            {
                if (Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueFriendList[i].bKakao && Network_Web.Net_Data.GetInstance().m_nLoginData.sns_idx != Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueFriendList[i].sKakaoid)
                {
                    _nArr[nListCnt] = i;
                    ++nListCnt;
                    if (nListCnt > 2)
                        break;
                }
            }

            // Walks downward and fills slots until six are taken in total, so fewer friends above
            // leaves room for more below. Example: two above and one below fill slots 0 to 2, and
            // the random pick then has a three-in-six chance of hitting -1.
            for (int i = nMyUserIdx + 1; i < Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueFriendList.Count; ++i) // 내 뒷사람 찾기
            {
                if (Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueFriendList[i].bKakao && Network_Web.Net_Data.GetInstance().m_nLoginData.sns_idx != Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueFriendList[i].sKakaoid)
                {
                    _nArr[nListCnt] = i;
                    ++nListCnt;
                    if (nListCnt > 5)
                        break;
                }
            }
             // Random.Range(0, 6) returns 0 to 5, which covers every slot.
             _nSelect = _nArr[Random.Range(0, 6)]; // 6명 중에 랜덤
        }
        // Fallback picks any messenger friend other than me; with none, the friend text and
        // picture are left as they were.
        if(_nSelect == -1) // 6명 안에 못찾으면
        {
            List<int>   _Arr = new List<int>();
            for (int i = 0; i < _nFriendCnt; ++i)
            {
                if (Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueFriendList[i].bKakao && Network_Web.Net_Data.GetInstance().m_nLoginData.sns_idx != Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueFriendList[i].sKakaoid)
                {
                    _Arr.Add(i);
                }
            }           
            if (_Arr.Count == 0)
            {
                return;
            }
            _nSelect = _Arr[Random.Range(0, _Arr.Count)];
        }
        m_nSelect = _nSelect;
		// m_nSelect changes only once a friend is found; the early return above leaves it at its
		// earlier value.
		Network_Web.Net_Data.stLEAGUE_FRIEND_LIST _Friend = Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueFriendList[m_nSelect];
		if(GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.HOMERUN_BATTLE && Director.MenuDirector.GetInstance().m_networkGame == Director.MenuDirector.GAMETYPE.LOCAL)
		{
			// The local home-run text receives the friend's name as both of its arguments.
			m_Src.text = BpTextResourceManager.GetInstance().GetStringWithKey("BoastFriendPopup_label3", _Friend.strName, _Friend.strName);
		}
		else
		{
			m_Src.text = BpTextResourceManager.GetInstance().GetStringWithKey("BoastFriendPopup_label4", _Friend.strName);
		}
		
		string _url = _Friend.strURL;
		m_Picture.mainTexture = Data_Base.PicturePool.GetInstance().GetRoadTexture(_url);
		if(m_Picture.mainTexture == null)
		{
			m_Picture.mainTexture = Data_Base.PicturePool.GetInstance().GetEmptyTexture();
			StartCoroutine(DownloadKakaoImage(_url, m_Picture));
		}
	}
    #endregion

	#region Callback
    /// <summary>
    /// The optional button argument lets this serve both as a button callback and as a plain call
    /// from BoastBtn.
    /// </summary>
    public void CallBackClose(GameObject _Button = null)
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_21);
		
		// Parsed from the name, so the GameObject's name must be a number.
		m_nKey = int.Parse(name);
		Network_Web.Net_Data.GetInstance().m_nHelpAndBoastSend = m_nType;
		ClosePop();
	}
	
	/// <summary>
	/// Depends on m_nKey, so it must run after CallBackClose has parsed the key; until then m_nKey
	/// is 0 and keys 0 and 1 would be deleted.
	/// </summary>
	public void ClosePop()
	{
		Util.PopupBox.GetInstance().DeletePopup(m_nKey);

		// 부모 팝업 resultpopup3
		Util.PopupBox.GetInstance().DeletePopup(m_nKey + 1);

		// In help mode the shared help list is emptied on close, so a later InitHR_Data finds no
		// friend until the list is refilled.
		if (m_nType == 1)
		{
			Network_Web.Net_Data.GetInstance().m_stHR_Help_List.Clear();
		}
    }

    /// <summary>
    /// Sends the brag or the thanks to the chosen friend and then closes. The early returns for
    /// blocked, unsupported or non-social helpers leave the popup open.
    /// </summary>
    public void BoastBtn(GameObject obj)
    {
        Network_Web.Net_Data.GetInstance().m_nHelpAndBoastSend = m_nType;
        //자랑하기 || 감사인사 
        if(m_nType == 0)
        {
            //자랑하기
            string strScore = string.Empty;
            string strTitle = string.Empty;
            // Card battle sends the radar point. Every other type sends a home-run score: the
            // single score for local games and the pvp score otherwise.
            if (GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.CARDBATTLE)
            {
                strTitle = BpTextResourceManager.GetInstance().GetStringWithKey("BoastFriendPopup_text3");
                strScore = Network_Web.Net_Data.GetInstance().m_nGameEndRaderPoint[1].ToString();
            }
            else
            {
                strTitle = BpTextResourceManager.GetInstance().GetStringWithKey("BoastFriendPopup_text4");
                if (GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.HOMERUN_BATTLE
                    && Director.MenuDirector.GetInstance().m_networkGame == Director.MenuDirector.GAMETYPE.LOCAL)
                    strScore = Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.hr_single_score.ToString();
                else
                    strScore = Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.hr_pvp_score.ToString();
            }

            bool bisKakao = false;
            // The selected league friend can be messaged only if the same id also appears in the
            // app friend list.
            for (int i = 0; i < SeldeTraAccount.SeldeTraAccountManager.GetInstance().FriendsList.AppFriendsList.Count; ++i)
            {
                if (Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueFriendList[m_nSelect].sKakaoid == SeldeTraAccount.SeldeTraAccountManager.GetInstance().FriendsList.AppFriendsList[i].ID)
                {
                    bisKakao = true;
                    break;
                }
            }

            if(bisKakao)
            {
                // The "tw" locale sends through the FB request with fixed texts and no score;
                // other locales send the nickname, title and score.
                if (Game_Setting.Get_Local() == "tw")
                {
                    SeldeTraAccount.SeldeTraAccountManager.GetInstance().Request_SendMessage_forFB(-1, Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueFriendList[m_nSelect].sKakaoid, BpTextResourceManager.GetInstance().GetStringWithKey("facebook_Platform_04"), BpTextResourceManager.GetInstance().GetStringWithKey("facebook_Platform_03"));
                }
                else
                {
                    SeldeTraAccount.SeldeTraAccountManager.GetInstance().Request_SendMessage_forKakao(-1, Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueFriendList[m_nSelect].sKakaoid, SeldeTraAccount.SeldeTraAccountManager.GetInstance().MyUserInfo.NickName, strTitle, strScore, null);
                }
                // The send is logged only when a message was actually requested.
                Network_Web.FenreToLogo.GetInstance().SendLogData_0010_0003();
            }
			else
			{
                // Counts each attempt at a friend who cannot be messaged; InitBoast and
                // InitHR_Data reset this count.
                ++Network_Web.Net_Data.GetInstance().m_nKakaoBoastHelp;
                Util.PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), "게임친구에게는 카카오톡 메시지로\n자랑하기를 할 수 없습니다.", "common2_icon_nono");
            }
        }
        else
        {
            Network_Web.Net_Data.GetInstance().m_nHelpAndBoastSend = 1;
            //감사인사
            int nIndex = 0;
			bool bisKakao = false;
			// A helper whose serial_idx is -1 skips the search and is treated as not a messenger
			// friend.
			if(m_HelpFri.serial_idx != -1)
			{
	            for (int i = 0; i < SeldeTraAccount.SeldeTraAccountManager.GetInstance().FriendsList.AppFriendsList.Count; ++i)
		        {
			        if (m_HelpFri.kakao_id == SeldeTraAccount.SeldeTraAccountManager.GetInstance().FriendsList.AppFriendsList[i].ID)
				    {
                        // nIndex is kept so the checks below read the same app friend entry.
                        nIndex = i;
					    bisKakao = true;
					    break;
				    }
				}
			}
			if(bisKakao)
			{
				// Blocked, device-unsupported and social-0 helpers each get a message popup, and
				// each returns before CallBackClose.
				if (SeldeTraAccount.SeldeTraAccountManager.GetInstance().FriendsList.AppFriendsList[nIndex].Block)
				{
					string strMessage = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text148");
					Util.PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO, string.Empty, strMessage, null, -1, 3300, -500);
					return;
				}

				if(!SeldeTraAccount.SeldeTraAccountManager.GetInstance().FriendsList.AppFriendsList[nIndex].DeviceSupport)
				{
					string strMessage = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text149");
					Util.PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO, string.Empty, strMessage, null, -1, 3300, -500);
					return;
				}

				if(m_HelpFri.social == 0)
				{
					string strMessage = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text148");
					Util.PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO, string.Empty, strMessage, null, -1, 3300, -500);
					return;
				}
				if (Game_Setting.Get_Local() == "tw")
				{
					// This sends to the chosen helper m_HelpFri.
					SeldeTraAccount.SeldeTraAccountManager.GetInstance().Request_SendMessage_forFB(-1, m_HelpFri.kakao_id, BpTextResourceManager.GetInstance().GetStringWithKey("facebook_Platform_04"), BpTextResourceManager.GetInstance().GetStringWithKey("facebook_Platform_03"));
				}
				else
				{
					SeldeTraAccount.SeldeTraAccountManager.GetInstance().Request_SendMessage_forKakao(-1, m_HelpFri.kakao_id, SeldeTraAccount.SeldeTraAccountManager.GetInstance().MyUserInfo.NickName,
						BpTextResourceManager.GetInstance().GetStringWithKey("BoastFriendPopup_text7"), string.Empty, null);
				}
            }
            else
            {
                ++Network_Web.Net_Data.GetInstance().m_nKakaoBoastHelp;
                Util.PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), "게임친구에게는 카카오톡 메시지로\n감사 인사를 전할 수 없습니다.", "common2_icon_nono");
			}
        }
		// Reached after a send or after the not-a-friend popup, so both cases close this popup and
		// its parent.
		CallBackClose();
	}
	#endregion

    /// <summary>
    /// Waits for the pool's load coroutine, then sets the target's texture from
    /// GetRoadNEmptyTexture for that URL.
    /// </summary>
    IEnumerator DownloadKakaoImage(string _url, UITexture _target)
	{
		yield return StartCoroutine(Data_Base.PicturePool.GetInstance().load(_url));
        _target.mainTexture = Data_Base.PicturePool.GetInstance().GetRoadNEmptyTexture(_url);
    }
}
