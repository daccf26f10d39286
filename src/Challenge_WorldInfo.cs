/*
 * Shows a popup panel that describes one challenge world and lets the player either enter it or
 * back out. Show_WorldInfo first settles the world index and positions the panel. It then stores
 * that index in the shared network data and player data, fills the labels through Init_WorldInfo,
 * and activates the object. The text comes from BpTextResourceManager keys and from the
 * m_stChallengeWorld entry for the world, and the lock sprite shows when the user's level is below
 * that entry's nOpenGrade. CallBack_Ok either sends a web request for the world's detail data or
 * shows a level popup, while CallBack_Cancel hides the panel and returns control to
 * Challenge_Mode.
 */
using UnityEngine;

public class Challenge_WorldInfo : MonoBehaviour {

	public UILabel m_title_label = null;
	public UILabel m_gamesub_label = null;

	/// <summary>
	/// Each array is used as a caption/value pair: index 0 gets a fixed caption and index 1 gets
	/// the world-specific value, so each array needs at least two labels assigned.
	/// </summary>
	public UILabel[] m_gametype;
	public UILabel[] m_gameopen;
	public UILabel[] m_gamestage;
	public UILabel[] m_gamestar;

	public UILabel m_cancel_label = null;
	public UILabel m_open_btn = null;

	/// <summary>
	/// Kept at the same local position as the panel by Set_WorldInfoPos.
	/// </summary>
	public GameObject m_mask = null;
	public UISprite m_complete_sprite = null;
	public UISprite m_lock_sprite = null;

	/// <summary>
	/// Set_WorldInfoPos must run first, because it may replace a zero worldindex with the stored
	/// index; the copy into m_nChallengeWorldIdx and Set_ChallengeModeWorldData then use the
	/// resolved value.
	/// </summary>
	public void Show_WorldInfo()
	{
		Set_WorldInfoPos();
		
		Network_Web.Net_Data.GetInstance().m_nChallengeWorldIdx = Challenge_Mode.GetInstance().worldindex;

		Data_Base.PlayerData.GetInstance().Set_ChallengeModeWorldData(Network_Web.Net_Data.GetInstance().m_nChallengeWorldIdx);
				
		Init_WorldInfo(Challenge_Mode.GetInstance().worldindex);
		
		gameObject.SetActive(true);
	}
	
	public void Hide_WorldInfo()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// A worldindex of 0 is treated as unset and replaced by the index last stored in Net_Data.
	/// Worlds 1, 3 and 5 place the panel at x = 248 and every other index at x = -248, so world 2
	/// goes to -248.
	/// </summary>
	void Set_WorldInfoPos()
	{
		if (Challenge_Mode.GetInstance().worldindex == 0)
		{
			Challenge_Mode.GetInstance().worldindex = Network_Web.Net_Data.GetInstance().m_nChallengeWorldIdx;
		}
		
		
		if(Challenge_Mode.GetInstance().worldindex == 1 || Challenge_Mode.GetInstance().worldindex == 3 || Challenge_Mode.GetInstance().worldindex == 5)
		{
			transform.localPosition = new Vector3(248, 0, 0);
			m_mask.transform.localPosition = new Vector3(248, 0, 0);
		}
		else
		{
			transform.localPosition = new Vector3(-248, 0, 0);
			m_mask.transform.localPosition = new Vector3(-248, 0, 0);
		}
	}
	
	/// <summary>
	/// Both branches read m_stChallengeWorld through Get_NetWorldArrayIndex(_worldindex), but the
	/// branch is chosen by Challenge_Mode's current worldindex rather than by the parameter.
	/// </summary>
	public void Init_WorldInfo(int _worldindex)
	{
		// World 5 uses its own layout: the game type comes from GetDayGameMode, the open row shows
		// the reward type, and the stage row shows the required level; the star labels and
		// complete sprite are not set here.
		if(Challenge_Mode.GetInstance().worldindex == 5)
		{
			string [] infotext = BpTextResourceManager.GetInstance().GetStringArrayWithKey("Challenge_WorldInfo1", 4);

			int networldarrayindex = Challenge_Mode.GetInstance().Get_NetWorldArrayIndex(_worldindex);

			m_title_label.text = Network_Web.Net_Data.GetInstance().m_stChallengeWorld[networldarrayindex].nWorldName.Replace("\n", " ");
			m_gamesub_label.text = Network_Web.Net_Data.GetInstance().m_stChallengeWorld[networldarrayindex].nWorldSub;

			m_gametype[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("Challenge_WorldInfo0");

			// The mode is looked up from the nDay of entry 4 of m_stChallengeWorld. Only modes 3,
			// 5 and 6 have text, so any other value leaves m_gametype[1] holding its previous
			// text.
			byte gametype = Challenge_Mode.GetInstance().GetDayGameMode((byte)Network_Web.Net_Data.GetInstance().m_stChallengeWorld[4].nDay, 0);

			switch(gametype)
			{
			case 3 : 	// 라인
				m_gametype[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("Challenge_WorldInfo2");
				break;
			case 5 : 	// 스피드
				m_gametype[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("Challenge_WorldInfo3");
				break;
			case 6 : 	// 콤보
				m_gametype[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("Challenge_WorldInfo4");
				break;			
			}

			m_gameopen[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("ChallengePopup1_label1");
			m_gameopen[1].text = Challenge_Mode.GetInstance().GetChallengeRewardTypeString();

			m_gamestage[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("Challenge_WorldInfo6");
			// The required level is first turned into text through the indexed EQUIP_BUY_LIMIT_0
			// string, then substituted into the Challenge_StageInfo10 template.
			m_gamestage[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("Challenge_StageInfo10",BpTextResourceManager.GetInstance().GetStringIndexWithKey("EQUIP_BUY_LIMIT_0",Network_Web.Net_Data.GetInstance().m_stChallengeWorld[networldarrayindex].nOpenGrade));

			if(Challenge_Mode.GetInstance().worldindex != 5)
			{
				m_gamestage[1].text = string.Format("{0}/{1}",Network_Web.Net_Data.GetInstance().m_stChallengeWorld[networldarrayindex].nCurrentStage+1,Network_Web.Net_Data.GetInstance().m_stChallengeWorld[networldarrayindex].nWorldCount);
			}
			else
			{

				int iChance = Network_Web.Net_Data.GetInstance().m_stChallengeWorld[networldarrayindex].nChanceCount;
				int iTotalChance = Network_Web.Net_Data.GetInstance().m_stChallengeWorld[networldarrayindex].nMaxChanceCount;
				int iUsedChance = iTotalChance - iChance;
				if(iUsedChance < 0)
				{
					iUsedChance = 0;
				}
			}
			
			// The lock sprite is fully shown when the player's level is below nOpenGrade and
			// hidden otherwise; an equal level counts as unlocked, matching the >= test in
			// CallBack_Ok.
			if (Data_Base.UserInfo.GetInstance().m_stUserInfo.nLevel < Network_Web.Net_Data.GetInstance().m_stChallengeWorld[networldarrayindex].nOpenGrade)
			{
				m_lock_sprite.alpha = 1.0f;
			}
			else
			{
				m_lock_sprite.alpha = 0;
			}

			m_cancel_label.text = BpTextResourceManager.GetInstance().GetStringWithKey("Challenge_WorldInfo9");
			m_open_btn.text = BpTextResourceManager.GetInstance().GetStringWithKey("Challenge_WorldInfo10");
		}
		else
		{
			string [] infotext = BpTextResourceManager.GetInstance().GetStringArrayWithKey("Challenge_WorldInfo1", 4);

			int networldarrayindex = Challenge_Mode.GetInstance().Get_NetWorldArrayIndex(_worldindex);

			m_title_label.text = Network_Web.Net_Data.GetInstance().m_stChallengeWorld[networldarrayindex].nWorldName.Replace("\n", " ");
			m_gamesub_label.text = Network_Web.Net_Data.GetInstance().m_stChallengeWorld[networldarrayindex].nWorldSub;

			m_gametype[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("Challenge_WorldInfo0");
			// nGameMode indexes the array fetched for Challenge_WorldInfo1, so it must be a valid
			// index into that array.
			m_gametype[1].text = infotext[Network_Web.Net_Data.GetInstance().m_stChallengeWorld[networldarrayindex].nGameMode];

			m_gameopen[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("Challenge_WorldInfo6");
			m_gameopen[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("Challenge_StageInfo10",BpTextResourceManager.GetInstance().GetStringIndexWithKey("EQUIP_BUY_LIMIT_0",Network_Web.Net_Data.GetInstance().m_stChallengeWorld[networldarrayindex].nOpenGrade));

			m_gamestage[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("Challenge_WorldInfo7");

			// nCurrentStage is zero-based, so with nCurrentStage 2 and nWorldCount 10 the label
			// reads 3/10. Once nCurrentStage reaches nWorldCount, the completion text replaces the
			// counter and the complete sprite is shown.
			if (Network_Web.Net_Data.GetInstance().m_stChallengeWorld[networldarrayindex].nCurrentStage < Network_Web.Net_Data.GetInstance().m_stChallengeWorld[networldarrayindex].nWorldCount)
			{
				m_gamestage[1].text = string.Format("{0}/{1}",Network_Web.Net_Data.GetInstance().m_stChallengeWorld[networldarrayindex].nCurrentStage+1,Network_Web.Net_Data.GetInstance().m_stChallengeWorld[networldarrayindex].nWorldCount);
				m_complete_sprite.alpha = 0;
			}
			else
			{
				m_gamestage[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("Challenge_WorldInfo11");
				m_complete_sprite.alpha = 1.0f;
			}
			
			if (Data_Base.UserInfo.GetInstance().m_stUserInfo.nLevel < Network_Web.Net_Data.GetInstance().m_stChallengeWorld[networldarrayindex].nOpenGrade)
			{
				m_lock_sprite.alpha = 1.0f;
			}
			else
			{
				m_lock_sprite.alpha = 0;
			}

			m_gamestar[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("Challenge_WorldInfo8");						
			// The denominator is nWorldCount times 3, so a ten-stage world with 12 stars reads
			// 12/30.
			m_gamestar[1].text = string.Format("{0}/{1}",Network_Web.Net_Data.GetInstance().m_stChallengeWorld[networldarrayindex].nWorldStar,Network_Web.Net_Data.GetInstance().m_stChallengeWorld[networldarrayindex].nWorldCount*3);

			m_cancel_label.text = BpTextResourceManager.GetInstance().GetStringWithKey("Challenge_WorldInfo9");
			m_open_btn.text = BpTextResourceManager.GetInstance().GetStringWithKey("Challenge_WorldInfo10");		
		}
	}
	
	public void CallBack_Ok()
	{
		// The entry is taken as worldindex minus 1, so world 3 reads m_stChallengeWorld[2].
		int networldarrayindex =  Challenge_Mode.GetInstance().worldindex - 1;

		if (Data_Base.UserInfo.GetInstance().m_stUserInfo.nLevel >= Network_Web.Net_Data.GetInstance().m_stChallengeWorld[networldarrayindex].nOpenGrade)
		{
			// 현재 습득한 스테이지 맨앞으로
			Challenge_Mode.GetInstance().stageindex = Network_Web.Net_Data.GetInstance().m_stChallengeWorld[networldarrayindex].nCurrentStage;
			// Both Challenge_Mode.stageindex and m_nChallengeCur get nCurrentStage, and the world
			// index is stored before Goto_StageMap sends the request.
			Network_Web.Net_Data.GetInstance().m_nChallengeCur = Network_Web.Net_Data.GetInstance().m_stChallengeWorld[networldarrayindex].nCurrentStage;

			Network_Web.Net_Data.GetInstance().m_nChallengeWorldIdx = Challenge_Mode.GetInstance().worldindex;

			Goto_StageMap();
		}
		else
		{
			// Both levels go through the same indexed text as the panel's level line, and the
			// popup body joins the two message lines with a newline.
			string strMyLevel = BpTextResourceManager.GetInstance().GetStringIndexWithKey("EQUIP_BUY_LIMIT_0", Data_Base.UserInfo.GetInstance().m_stUserInfo.nLevel);
			string strChallengeLevel = BpTextResourceManager.GetInstance().GetStringIndexWithKey("EQUIP_BUY_LIMIT_0", Network_Web.Net_Data.GetInstance().m_stChallengeWorld[networldarrayindex].nOpenGrade);
			
			string top_string = BpTextResourceManager.GetInstance().GetStringWithKey("Challenge_StageInfo7", strMyLevel, strChallengeLevel);
			string bottom_string = BpTextResourceManager.GetInstance().GetStringWithKey("Challenge_StageInfo8");
			
			Util.PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("Popup_CardInfo_label0"),top_string+"\n"+bottom_string, "common2_icon_nono", string.Empty, null);
		}
		
		// The sound plays on both paths, whether or not the player may enter.
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);
	}
	
	//=========================================================
	// 네트웍에서 정보 받은 뒤 스테이지맵으로 이동
	//=========================================================
	public void Goto_StageMap()
	{
		// The indicator is turned on before the request; this method only sends
		// GAME_CHALLENGE_CHALLENGEMODEDETAILINFO and does not change screens itself.
		Indicator.GetInstance().Active();
		Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_CHALLENGE_CHALLENGEMODEDETAILINFO);
	}

	public void CallBack_Cancel()
	{
		// The panel is hidden first, and then Challenge_Mode's return handler runs.
		Hide_WorldInfo();
		Challenge_Mode.GetInstance().CallBack_ReturnBtn();
	}
}
