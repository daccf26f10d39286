/*
 * Sets up the pre-match talk scene for the current challenge stage, once, from Start. It reads
 * shared singletons (player data, network data, match manager) to find the stage, the player's and
 * the opponent's team logos, the names and the two talk lines. It then draws the opponent's card.
 * The homerun-battle flag, talk_order and show_order choose the animator state, the uniform
 * textures, the logo objects to enable and the player's card to draw. In the "kr" locale logo
 * numbers are used as they are; elsewhere they pass through ConvertLogoIdx, and "tw" enables named
 * children of MyLogoTW/AiLogoTW instead of the logo arrays.
 */
using UnityEngine;

public class Challenge_Talk : MonoBehaviour {

	public Animator m_Anim;
	
	public UILabel[] m_MyName;
	public UILabel[] m_AiName;

	public UITexture m_MyTeam;
	public UITexture m_AiTeam;
	
	public GameObject[] m_MyLogo;
	public GameObject[] m_AiLogo;
	public GameObject[] m_MyLogo_TW;
	public GameObject[] m_AiLogo_TW;
	
	public GameObject MyLogoTW;
	public GameObject AiLogoTW;

	public Transform m_MyCardSlot;
	public Transform m_AiCardSlot;

	private void Start ()
	{
		InitData();
	}

	private void Update ()
	{
	}

	// 로컬로고 인덱스 -> 서버로고 인덱스
	private int ConvertLogoIdx(int LogoIdx)
	{
		// The client index is converted to the database index first, and a few results are then
		// remapped to others. For example, a database index of 103 returns 53, and any value not
		// listed is returned unchanged. Callers format the result with "{0:00}", so 7 becomes
		// "07".
		LogoIdx = Data_Base.Database.GetInstance().GetTeamIndexClientToDB( LogoIdx );
		if(LogoIdx == 58 || LogoIdx == 75 || LogoIdx == 76 || LogoIdx == 81) return 95;
		if(LogoIdx == 103) return 53;
		return LogoIdx;
	}

	private void InitData() {
		
		// Locates the current challenge (m_nChallengeCur) in m_ChallengeStageList; stageInfo then
		// drives the names, talk text, opponent card and which animation branch runs below.
		int SearchIndex = Data_Base.PlayerData.GetInstance().Get_PlayerDataArrayIndex( Network_Web.Net_Data.GetInstance().m_nChallengeCur );
		Data_Base.stCHALLENGE stageInfo = Data_Base.PlayerData.GetInstance().m_ChallengeStageList[SearchIndex];
		// 내 로고
		int MyLogo = Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().teamLogo;
		
		// In homerun challenge battles the opponent logo comes from the team of the batter card at
		// the stage's cardindex, converted from a DB index to a client index. Otherwise it is the
		// rival team's logo.
		int AiLogo = 0; 
		if( CNetworkManager.GetInstance().isChallengeHomerunBattle )
		{
			// Same lookup as SearchIndex, so this reads the same stage entry.
			int SearchIndex2 = Data_Base.PlayerData.GetInstance().Get_PlayerDataArrayIndex( Network_Web.Net_Data.GetInstance().m_nChallengeCur );
			int CardIndex = Data_Base.PlayerData.GetInstance().m_ChallengeStageList[SearchIndex2].cardindex;
		
			Data_Base.BatterInfo stBatter = Data_Base.PlayerData.GetInstance().GetBatterByIndex(CardIndex);
			AiLogo = Data_Base.Database.GetInstance().GetTeamIndexDBToClient( stBatter.team );
		}
		else
		{
			AiLogo = Data_Base.PlayerData.GetInstance().m_RivalTeam.teamLogo;
		}
		
		string CardName = string.Empty;

		// The card index range picks the lookup: above 800000 cheer, 700001–800000 staff,
		// 200001–700000 batter, anything else pitcher. The checks must stay highest-first, since
		// 850000 also exceeds 200000; for example 750000 resolves through GetStaffByIndex.
		if(stageInfo.cardindex > 800000)
		{
			CardName = Data_Base.PlayerData.GetInstance().GetCheerByIndex(stageInfo.cardindex).player.name;
		}
		else if(stageInfo.cardindex > 700000)
		{
			CardName = Data_Base.PlayerData.GetInstance().GetStaffByIndex(stageInfo.cardindex).player.name;
		}
		else if(stageInfo.cardindex > 200000)
		{
			CardName = Data_Base.PlayerData.GetInstance().GetBatterByIndex(stageInfo.cardindex).player.name;
		}
		else 
		{
			CardName = Data_Base.PlayerData.GetInstance().GetPitcherByIndex(stageInfo.cardindex).player.name;
		}
		
		
		// Element 0 of each name array holds the display name and element 1 holds that side's talk
		// line.
		m_MyName[0].text = Data_Base.UserInfo.GetInstance().m_stUserInfo.strNickName;
		m_AiName[0].text = CardName;
			
		m_MyName[1].text = stageInfo.talk1; 
		m_AiName[1].text = stageInfo.talk2; 
		
		CB_Util.GetInstance().Draw_PlayerCardWithIndex(stageInfo.cardindex, m_AiCardSlot, null);
		
		// MyPitIndex is the card in the league team's starting pitcher slot. MyBatIndex is the
		// best batter, replaced by the selected homerun player when the match type is
		// HOMERUN_BATTLE.
		int MyPitIndex = Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().m_tblPI[Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().PitcherStartingSlot].Index;
		int MyBatIndex = Data_Base.PlayerData.GetInstance().GetMyTeamBest_Bat();
		if(GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.HOMERUN_BATTLE) {
			MyBatIndex = Director.MenuDirector.GetInstance().m_nHomerunPlayer.Index;
		}

		// Every logo is hidden first, so only those enabled below stay visible. This loop bounds
		// both arrays by m_MyLogo.Length.
		for (int i = 0; i < m_MyLogo.Length; ++i)
		{
			m_MyLogo[i].SetActive(false);
			m_AiLogo[i].SetActive(false);
		}
		
		for (int i = 0; i < m_MyLogo_TW.Length; ++i)
		{
			m_MyLogo_TW[i].SetActive(false);
		}

		for (int i = 0; i < m_AiLogo_TW.Length; ++i)
		{
			m_AiLogo_TW[i].SetActive(false);
		}

		if( CNetworkManager.GetInstance().isChallengeHomerunBattle)
		{
			if (Game_Setting.Get_Local().Equals("kr"))
			{
				// In kr homerun mode, logo numbers 18 to 37 all share the uniform38 texture; any
				// other number uses its own, e.g. 5 loads "T_Bat_uniform05".
				if(MyLogo > 17 && MyLogo < 38)
					m_MyTeam.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture( "g_image/T_Bat_uniform38" );
				else
					m_MyTeam.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture( string.Format("g_image/T_Bat_uniform{0:00}", MyLogo));
				
				if(AiLogo > 17 && AiLogo < 38)
					m_AiTeam.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture( "g_image/T_Bat_uniform38" );
				else
					m_AiTeam.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture( string.Format("g_image/T_Bat_uniform{0:00}", AiLogo));
			}
			else {
				m_MyTeam.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture( string.Format("g_image/T_Bat_uniform{0:00}", ConvertLogoIdx(MyLogo)));
				m_AiTeam.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture( string.Format("g_image/T_Bat_uniform{0:00}", ConvertLogoIdx(AiLogo)));
			}
			CB_Util.GetInstance().Draw_PlayerCardWithIndex(MyBatIndex, m_MyCardSlot, null);

			// In homerun mode only the player's side logo is enabled: kr indexes m_MyLogo
			// directly, and tw finds "SM_DF_CH_Logo{nn}_R" under MyLogoTW using the converted
			// index. Other locales enable none.
			if (Game_Setting.Get_Local().Equals("kr")){
				m_MyLogo[MyLogo].SetActive(true);
			} else if (Game_Setting.Get_Local().Equals("tw")) {
				ObjectTools.findChild(MyLogoTW, string.Format("SM_DF_CH_Logo{0:00}_R", ConvertLogoIdx(MyLogo)), true).SetActive(true);
			}

			// talk_order 0 plays the left-side talk animation; any other value plays the
			// right-side one.
			if(stageInfo.talk_order == 0)
			{
				m_Anim.Play( "Base Layer.Ani_Challenge_Bat_L_Talk02_1" );
			}
			else
			{
				m_Anim.Play( "Base Layer.Ani_Challenge_Bat_R_Talk02_2" );
			}
		}
		else
		{
			// Outside homerun mode, talk_order and show_order choose one of four animations. Only
			// the two Bat_L and Pit_R branches enable logo objects, and in those the textures and
			// logos are crossed: m_MyTeam/m_MyLogo show the opponent's logo and m_AiTeam/m_AiLogo
			// show the player's.
			if(stageInfo.talk_order == 0)
			{
				if(stageInfo.show_order == 0)
				{
					m_Anim.Play( "Base Layer.Ani_Challenge_Bat_L_Talk01" );
					if (Game_Setting.Get_Local().Equals("kr")) {
						m_MyTeam.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture( string.Format("g_image/T_Pit_uniform{0:00}", AiLogo));
						m_AiTeam.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture( string.Format("g_image/T_Bat_uniform{0:00}", MyLogo));
					} else {
						m_MyTeam.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture( string.Format("g_image/T_Pit_uniform{0:00}", ConvertLogoIdx(AiLogo)));
						m_AiTeam.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture( string.Format("g_image/T_Bat_uniform{0:00}", ConvertLogoIdx(MyLogo)));
					}


					if (Game_Setting.Get_Local().Equals("kr")) {
						// In kr, for opponent logos 2, 6, 8, 9, 13 and 16 the m_MyTeam texture is
						// mirrored horizontally through an x scale of -1 and no logo object is
						// enabled on that side. Other logos get unit scale and m_MyLogo[AiLogo] is
						// enabled.
						if(AiLogo == 2 || AiLogo == 6 || AiLogo == 8 || AiLogo == 9 || AiLogo == 13 || AiLogo == 16)
						{
							m_MyTeam.transform.localScale = new Vector3(-1,1,1);
						}
						else
						{
							m_MyTeam.transform.localScale = Vector3.one;
							m_MyLogo[AiLogo].SetActive(true);
						}
					} else if (Game_Setting.Get_Local().Equals("tw")) {
						ObjectTools.findChild(MyLogoTW, string.Format("SM_DF_CH_Logo{0:00}_R", ConvertLogoIdx(AiLogo)), true).SetActive(true);
					}

					// The m_AiTeam texture is always reset to unit scale in this branch before the
					// player's logo is shown on that side.
					m_AiTeam.transform.localScale = Vector3.one;
					if (Game_Setting.Get_Local().Equals("kr")) {
						m_AiLogo[MyLogo].SetActive(true);
					} else if (Game_Setting.Get_Local().Equals("tw")) {
						ObjectTools.findChild(AiLogoTW, string.Format("SM_DF_CH_Logo{0:00}_R", ConvertLogoIdx(MyLogo)), true).SetActive(true);
					}

					CB_Util.GetInstance().Draw_PlayerCardWithIndex(MyBatIndex, m_MyCardSlot, null);
				}
				else
				{
					// show_order nonzero with talk_order 0 gives the pitcher animation: no logo
					// objects are enabled and the player's starting pitcher card is drawn.
					m_Anim.Play( "Base Layer.Ani_Challenge_Pit_L_Talk01" );
					if (Game_Setting.Get_Local().Equals("kr")) {
						m_MyTeam.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture( string.Format("g_image/T_Bat_uniform{0:00}", AiLogo));
						m_AiTeam.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture( string.Format("g_image/T_Pit_uniform{0:00}", MyLogo));
					} else {
						m_MyTeam.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture( string.Format("g_image/T_Bat_uniform{0:00}", ConvertLogoIdx(AiLogo)));
						m_AiTeam.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture( string.Format("g_image/T_Pit_uniform{0:00}", ConvertLogoIdx(MyLogo)));
					}
					CB_Util.GetInstance().Draw_PlayerCardWithIndex(MyPitIndex, m_MyCardSlot, null);
				}
			}
			else
			{
				// talk_order nonzero: the same show_order split as above, with the right-side
				// animations.
				if(stageInfo.show_order == 0)
				{
					m_Anim.Play( "Base Layer.Ani_Challenge_Bat_R_Talk01" );
					if (Game_Setting.Get_Local().Equals("kr")) {
						m_MyTeam.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture( string.Format("g_image/T_Pit_uniform{0:00}", MyLogo));
						m_AiTeam.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture( string.Format("g_image/T_Bat_uniform{0:00}", AiLogo));
					} else {
						m_MyTeam.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture( string.Format("g_image/T_Pit_uniform{0:00}", ConvertLogoIdx(MyLogo)));
						m_AiTeam.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture( string.Format("g_image/T_Bat_uniform{0:00}", ConvertLogoIdx(AiLogo)));
					}
					// This branch enables no logo objects and uses the uncrossed textures:
					// m_MyTeam takes the player's pitcher uniform and m_AiTeam the opponent's
					// batter uniform.
					CB_Util.GetInstance().Draw_PlayerCardWithIndex(MyPitIndex, m_MyCardSlot, null);
				}
				else
				{
					m_Anim.Play( "Base Layer.Ani_Challenge_Pit_R_Talk01" );
					if (Game_Setting.Get_Local().Equals("kr")) {
						m_MyTeam.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture( string.Format("g_image/T_Pit_uniform{0:00}", AiLogo));
						m_AiTeam.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture( string.Format("g_image/T_Bat_uniform{0:00}", MyLogo));
					} else {
						m_MyTeam.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture( string.Format("g_image/T_Pit_uniform{0:00}", ConvertLogoIdx(AiLogo)));
						m_AiTeam.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture( string.Format("g_image/T_Bat_uniform{0:00}", ConvertLogoIdx(MyLogo)));
					}
					// Same mirroring and logo rules as the left-side batter branch above.
					if (Game_Setting.Get_Local().Equals("kr")) {
						if(AiLogo == 2 || AiLogo == 6 || AiLogo == 8 || AiLogo == 9 || AiLogo == 13 || AiLogo == 16)
						{
							m_MyTeam.transform.localScale = new Vector3(-1,1,1);
						}
						else
						{
							m_MyTeam.transform.localScale = Vector3.one;
							m_MyLogo[AiLogo].SetActive(true);
						}
					} else if (Game_Setting.Get_Local().Equals("tw")) {
						ObjectTools.findChild(MyLogoTW, string.Format("SM_DF_CH_Logo{0:00}_R", ConvertLogoIdx(AiLogo)), true).SetActive(true);
					}

					m_AiTeam.transform.localScale = Vector3.one;
					if (Game_Setting.Get_Local().Equals("kr")) {
						m_AiLogo[MyLogo].SetActive(true);
					} else if (Game_Setting.Get_Local().Equals("tw")) {
						ObjectTools.findChild(AiLogoTW, string.Format("SM_DF_CH_Logo{0:00}_R", ConvertLogoIdx(MyLogo)), true).SetActive(true);
					}
					CB_Util.GetInstance().Draw_PlayerCardWithIndex(MyBatIndex, m_MyCardSlot, null);
				}
			}
		}
	}
}
