/*
 * Shows or hides the detail popup for the card in m_SelectData[0], and fills it according to
 * m_nSelectTab: 0 for batters, 1 for pitchers, 2 for coaches, cheer squads and mat cards. When
 * m_SelectData[0].bDouble is set and m_SelectData[1].nType is not -1, m_SelectData[1] is a second
 * card to compare against. Its stat differences go to the add labels and, through setProgressAdd,
 * to the gauge sprites. Label and sprite references are looked up under the popups once and cached
 * in fields, so later calls only rewrite text, widths and alpha. Batters and pitchers sitting in a
 * slot that does not suit their position also get a penalized view built from the position_penalty
 * percentage.
 */
using UnityEngine;
using Util;
using Data_Base;
using LitJson;
using System.Linq;
using System;

public partial class TeamManagerment : MonoBehaviour 
{
	// 정보
	// <param name="bShow">정보창을 여부!!</param>
	public void  SetPlayerInfo( bool bShow = false)
	{
		// 정보창 끄기
		if( bShow == false)
		{
			// Hiding brings back the tab's graph view and the team rating, then returns before any
			// of the lazy lookups below run.
			Set_GraphActive( m_nSelectTab);
			m_TeamRating.SetActive(true);
			return ;
		}
		// The team rating and the tab's graph page are hidden while the info view is up; the bShow
		// false path brings them back.
		m_TeamRating.SetActive(false);
		int i = 0;

		// 정보 활성화
		Set_InforActive( m_nSelectTab);
		// 그래프꺼
		m_pGraphPage[m_nSelectTab].SetActive(false);


		// 처음 ?
		if( m_BatState == null)
		{
			// First show only, with m_BatState doubling as the flag that these arrays exist. Eight
			// slots fit the pitcher rows (stamina, control and six pitch types); batters use the
			// first five.
			m_BatState = new UILabel[8];
			m_BatAddState = new UILabel[8];
			
			m_PitState= new UILabel[8];
			m_PitAddState = new UILabel[8];
			m_PitStateName = new UILabel[8];
			
			// Gauge arrays are indexed as [stat row, column]. Each stat has three sprites named
			// with suffixes 1 to 3 and stored in columns 0 to 2. The compare and penalty code
			// later sets column 0 and column 2 separately.
			m_Bat_gage = new UISprite[5,3];		// power, contact,speed,Throwing,Fielding
			// Pitcher rows are 0 for stamina, 1 for control, and 2 to 7 for the six pitch types.
			m_Pit_gage = new UISprite[8, 3];

			// Batter sprites sit under m_pInforPopup[0], so row 0 gets pow1 to pow3 and row 4 gets
			// def1 to def3.
			for( i = 1 ; i < 4 ; i++)
			{
				// 타자 일때
				m_Bat_gage[0,i-1] = ObjectTools.findChild< UISprite>( m_pInforPopup[0],string.Format("pow{0}",i), true);
				m_Bat_gage[1,i-1] = ObjectTools.findChild< UISprite>( m_pInforPopup[0],string.Format("con{0}",i), true);
				m_Bat_gage[2,i-1] = ObjectTools.findChild< UISprite>( m_pInforPopup[0],string.Format("spd{0}",i), true);
				m_Bat_gage[3,i-1] = ObjectTools.findChild< UISprite>( m_pInforPopup[0],string.Format("thro{0}",i), true);
				m_Bat_gage[4,i-1] = ObjectTools.findChild< UISprite>( m_pInforPopup[0],string.Format("def{0}",i), true);
			}
			for( i = 1 ; i < 4 ; i++)
			{
				// 투수일때
				m_Pit_gage[0,i-1] = ObjectTools.findChild< UISprite>( m_pInforPopup[1],string.Format("sta{0}",i), true);
				// Pitcher rows 0 and 1 take the sta and con sprites under m_pInforPopup[1].
				m_Pit_gage[1,i-1] = ObjectTools.findChild< UISprite>( m_pInforPopup[1],string.Format("con{0}",i), true);
			}
			// 6가지 구종
			for( i = 0 ; i< 6 ;i++)
			{
				for( int n = 1 ; n < 4 ; n++)
				{
					// Pitch type i maps to gauge row i+2, with sprite names running from 0ball1 to
					// 5ball3.
					m_Pit_gage[i+2,n-1] = ObjectTools.findChild< UISprite>( m_pInforPopup[1],string.Format("{0}ball{1}",i,n), true);
				}
			}
		}

		// 정보 다꺼
		for( i = 0 ; i < 3 ; i++)
		{
			// Only the first three popups are hidden before the selected one is shown, so
			// m_nSelectTab must stay within 0 to 2 here.
			m_pInforPopup[i].SetActive( false);
		}

		m_pInforPopup[m_nSelectTab].SetActive( true);
		if( m_nSelectTab == 0)
		{
			// 선수 정보 - 타자
			Set_InforActive( 0);

			// Add labels are looked up lazily; a null first entry means the whole group, plus the
			// state-and-grade label, is still unresolved.
			if( m_BatAddState[0] == null)
			{
				m_BatAddState[0] = ObjectTools.findChild<UILabel>( m_pInforPopup[0],"add1",true);		//  파워
				m_BatAddState[1] = ObjectTools.findChild<UILabel>( m_pInforPopup[0],"add2",true);		//	컨택
				m_BatAddState[2] = ObjectTools.findChild<UILabel>( m_pInforPopup[0],"add3",true);		// 스피드
				m_BatAddState[3] = ObjectTools.findChild<UILabel>( m_pInforPopup[0],"add4",true);		// 수비
				m_BatAddState[4] = ObjectTools.findChild<UILabel>( m_pInforPopup[0],"add5",true);	    // 그라운드
				m_BatStateAndGrade = ObjectTools.findChild<UILabel>( m_pInforPopup[0],"StateAndMaxGrade",true);
			}

			// 중복 선수의 스탯치이 / 보유 스탯치이
			if( m_SelectData[0].bDouble == true && m_SelectData[1].nType != -1)
			{
				// The compared card minus the shown card, so a positive result means
				// m_SelectData[1] is stronger. For example, powers of 82 and 75 give
				// getAddString(7). These texts are written before the labels' alpha is decided
				// further down.
				float pow1 = m_SelectData[1].pBat.get_TotalPower();
				float contact = m_SelectData[1].pBat.get_TotalContact();
				float speed = m_SelectData[1].pBat.get_TotalSpeed();
				float fielding = m_SelectData[1].pBat.get_TotalFielding();
				float throwing = m_SelectData[1].pBat.get_TotalThrowing();

				float pow2 = m_SelectData[0].pBat.get_TotalPower();
				float contact2 = m_SelectData[0].pBat.get_TotalContact();
				float speed2 = m_SelectData[0].pBat.get_TotalSpeed();
				float fielding2 = m_SelectData[0].pBat.get_TotalFielding();
				float throwing2 = m_SelectData[0].pBat.get_TotalThrowing();

				m_BatAddState[0].text = getAddString( (int)(pow1 - pow2));
				m_BatAddState[1].text = getAddString( (int)(contact - contact2));
				m_BatAddState[2].text = getAddString( (int)(speed - speed2));
				m_BatAddState[3].text = getAddString( (int)(fielding - fielding2));
				m_BatAddState[4].text = getAddString( (int)(throwing - throwing2));
			}

			// 이름
			string name = string.Empty;
			// Grade 11 cards show only the name. Other cards prefix a two-digit year, so year 2015
			// gives "15 " before the name and year 2005 gives "05 ".
			if(m_SelectData[0].pBat.grade == 11)
			{
				name = m_SelectData[0].pBat.player.name;
			}
			else
			{
				name = string.Format( "{0:D2} {1}", m_SelectData[0].pBat.year % 100, m_SelectData[0].pBat.player.name);
			}
			// hand1 and hand2 are 1-based and index the POSITION_RIGHT_BATTER text list, so a hand
			// value of 1 reads entry 0; both entries come from that same list.
			string Pos = string.Format ("{0} ({1}{2})", name, GetResourceText("POSITION_RIGHT_BATTER", m_SelectData[0].pBat.hand1-1), GetResourceText("POSITION_RIGHT_BATTER", m_SelectData[0].pBat.hand2-1));
			SetLabelText( "selectName", Pos);
			// The card's team value is converted to the client's team index, which then picks a
			// short team name from the TEAM_SHORT_SAMSUNG list.
			Pos = GetResourceText( "TEAM_SHORT_SAMSUNG",Database.GetInstance().GetTeamIndexDBToClient( m_SelectData[0].pBat.team));
			SetLabelText( "selectTeam", Pos);

			// LOCK / UNLOCK card
			ObjectTools.findChild(m_pInforPopup[0], "lock_on", true).SetActive(m_SelectData[0].pBat.bLockCard);
			ObjectTools.findChild(m_pInforPopup[0], "lock_off", true).SetActive(!m_SelectData[0].pBat.bLockCard);

			// 포텐샬
			PlayerData.GetInstance().GetMyLeagueTeam().setPotential();

			// All three columns of each batter gauge get the same width from GetCardState on the
			// card's own stat. The compare and penalty branches below overwrite some of these
			// columns, so this step has to run first.
			for( i = 1 ; i < 4 ; i++)
			{
				// 타자 일때
				m_Bat_gage[0,i-1].width = Card_Utill.GetInstance().GetCardState( (int)m_SelectData[0].pBat.get_pow());
				m_Bat_gage[1,i-1].width = Card_Utill.GetInstance().GetCardState( (int)m_SelectData[0].pBat.get_con());
				m_Bat_gage[2,i-1].width = Card_Utill.GetInstance().GetCardState( (int)m_SelectData[0].pBat.get_spd());
				m_Bat_gage[3,i-1].width = Card_Utill.GetInstance().GetCardState( (int)m_SelectData[0].pBat.get_thro());
				m_Bat_gage[4,i-1].width = Card_Utill.GetInstance().GetCardState( (int)m_SelectData[0].pBat.get_def());
			}

			// Basic stat labels are cached on first use, in the same way as the add labels.
			if( m_BatState[0] == null)
			{
				m_BatState[0] = ObjectTools.findChild<UILabel>( m_pInforPopup[0],"basic1",true);	//  파워
				m_BatState[1] = ObjectTools.findChild<UILabel>( m_pInforPopup[0],"basic2",true);	//	컨택
				m_BatState[2] = ObjectTools.findChild<UILabel>( m_pInforPopup[0],"basic3",true);	// 스피드
				m_BatState[3] = ObjectTools.findChild<UILabel>( m_pInforPopup[0],"basic4",true);	// 수비
				m_BatState[4] = ObjectTools.findChild<UILabel>( m_pInforPopup[0],"basic5",true);	// 그라운드
			}

			

			string enchant = string.Empty;

			// Grade 11 uses a fixed legend enchant text. Otherwise, enchant values below 11 index
			// PLAYER_ENCHANT_0 directly and higher values drop by 10, so 13 reads entry 3.
			if (m_SelectData [0].pBat.grade == 11)
			{
				enchant = m_BpText.GetStringWithKey("legend_enchant1");
			}
			else
			{	int enchantValue = (int)m_SelectData[0].pBat.enchant;
				enchant = m_BpText.GetStringIndexWithKey("PLAYER_ENCHANT_0", (enchantValue < 11) ? (enchantValue) : (enchantValue - 10));
			}

			// TeamManagerment_text45 is a format string that takes the enchant text and the grade
			// text from SetNextGrade.
			m_BatStateAndGrade.text = string.Format( m_BpText.GetStringWithKey("TeamManagerment_text45"), 
			                                        enchant, Card_Utill.GetInstance().SetNextGrade(m_SelectData[0].pBat.maxGrade, m_SelectData[0].pBat.grade));
			// 색상 변경
			Card_Utill.GetInstance().Get_myState_Color( m_BatState,null,m_SelectData[0].pBat, null, true, m_SelectData[0].bHave );

			// 차이값 표시 !!!
			if( m_SelectData[0].bDouble == true && m_SelectData[1].nType != -1)
			{
				// The same differences as above, now shown: labels become visible and
				// setProgressAdd gets each difference for its gauge row. Without a comparison
				// card, the labels are made transparent but keep their text.
				m_BatAddState[0].alpha = 1;
				m_BatAddState[1].alpha = 1;
				m_BatAddState[2].alpha = 1;
				m_BatAddState[3].alpha = 1;
				m_BatAddState[4].alpha = 1;

				float pow1 = m_SelectData[1].pBat.get_TotalPower();
				float contact = m_SelectData[1].pBat.get_TotalContact();
				float speed = m_SelectData[1].pBat.get_TotalSpeed();
				float fielding = m_SelectData[1].pBat.get_TotalFielding();
				float throwing = m_SelectData[1].pBat.get_TotalThrowing();

				float pow2 = m_SelectData[0].pBat.get_TotalPower();
				float contact2 = m_SelectData[0].pBat.get_TotalContact();
				float speed2 = m_SelectData[0].pBat.get_TotalSpeed();
				float fielding2 = m_SelectData[0].pBat.get_TotalFielding();
				float throwing2 = m_SelectData[0].pBat.get_TotalThrowing();

				// setProgressAdd takes the whole gauge array, a row index and the signed
				// difference for that row.
				setProgressAdd( m_Bat_gage,0, (int)(pow1 - pow2));
				setProgressAdd( m_Bat_gage,1, (int)(contact - contact2));
				setProgressAdd( m_Bat_gage,2, (int)(speed - speed2));
				setProgressAdd( m_Bat_gage,3, (int)(throwing - throwing2));
				setProgressAdd( m_Bat_gage,4, (int)(fielding - fielding2));
			}
			else
			{
				m_BatAddState[0].alpha = 0;
				m_BatAddState[1].alpha = 0;
				m_BatAddState[2].alpha = 0;
				m_BatAddState[3].alpha = 0;
				m_BatAddState[4].alpha = 0;
			}

			// 포지션으로 인한 감소치 표시?
			if( m_SelectData[0].pBat.currentPosition != 1 && m_SelectData[0].pBat.currentPosition != m_SelectData[0].pBat.position1 &&
			    m_SelectData[1].nType == -1 && m_SelectData[0].bHave == false && m_SelectData[0].nSlot < 9)
			{
				// 차이값 표시 !!!
				m_BatAddState[0].alpha = 1;
				// The penalty view applies only to a card with bHave false and no comparison card,
				// placed in slot 0 to 8, whose current position is neither 1 nor its first
				// position. It overwrites the labels and gauge columns set above.
				m_BatAddState[1].alpha = 1;
				m_BatAddState[2].alpha = 1;
				m_BatAddState[3].alpha = 1;
				m_BatAddState[4].alpha = 1;

				float fPow = 0f;
				// position_penalty is a percentage. At 80, a power of 70 becomes 56: the label
				// shows getAddString(-14), column 0 is 56 wide and column 2 keeps the full 70.
				// These widths are raw stat values, not passed through GetCardState.
				fPow = Database.GetInstance().m_stParameter.stBatterParam.position_penalty/100f * m_SelectData[0].pBat.get_pow();
				m_BatAddState[0].text = getAddString( (int)(fPow - m_SelectData[0].pBat.get_pow()));
				m_Bat_gage[0,0].width = (int)fPow;
				m_Bat_gage[0,2].width = (int)m_SelectData[0].pBat.get_pow();

				fPow = Database.GetInstance().m_stParameter.stBatterParam.position_penalty/100f * m_SelectData[0].pBat.get_con();
				m_BatAddState[1].text = getAddString( (int)(fPow - m_SelectData[0].pBat.get_con()));
				m_Bat_gage[1,0].width = (int)fPow;
				m_Bat_gage[1,2].width = (int)m_SelectData[0].pBat.get_con();

				fPow = Database.GetInstance().m_stParameter.stBatterParam.position_penalty/100f * m_SelectData[0].pBat.get_spd();
				m_BatAddState[2].text = getAddString( (int)(fPow - m_SelectData[0].pBat.get_spd()));
				m_Bat_gage[2,0].width = (int)fPow;
				m_Bat_gage[2,2].width = (int)m_SelectData[0].pBat.get_spd();

				fPow = Database.GetInstance().m_stParameter.stBatterParam.position_penalty/100f * m_SelectData[0].pBat.get_thro();
				m_BatAddState[3].text = getAddString( (int)(fPow - m_SelectData[0].pBat.get_thro()));
				m_Bat_gage[3,0].width = (int)fPow;
				m_Bat_gage[3,2].width = (int)m_SelectData[0].pBat.get_thro();

				fPow = Database.GetInstance().m_stParameter.stBatterParam.position_penalty/100f * m_SelectData[0].pBat.get_def();
				m_BatAddState[4].text = getAddString( (int)(fPow - m_SelectData[0].pBat.get_def())) ;
				m_Bat_gage[4,0].width = (int)fPow;
				m_Bat_gage[4,2].width = (int)m_SelectData[0].pBat.get_def();
			}

			// The name background follows the card's grade.
			SetNameBG( m_pInforPrefab, m_SelectData[0].pBat.grade);

			// 보유한 선수에 대한 정보
			InitHaveBatter();
		}

		else if( m_nSelectTab == 1)
		{
			// 정보 - 투수
			Set_InforActive( 1);

			// n is shared by several loops below and keeps its last value between them.
			int n = 0;

			// Pitcher add labels are cached on first use: entries 0 and 1 are stamina and control,
			// and entries 2 to 7 are the pitch types.
			if( m_PitAddState[0] == null)
			{
				m_PitAddState[0] = ObjectTools.findChild<UILabel>( m_pInforPopup[1],"add1",true);		//  스태미너
				m_PitAddState[1] = ObjectTools.findChild<UILabel>( m_pInforPopup[1],"add2",true);		//  제구
				m_PitAddState[2] = ObjectTools.findChild<UILabel>( m_pInforPopup[1],"add3",true);		//  구종1
				m_PitAddState[3] = ObjectTools.findChild<UILabel>( m_pInforPopup[1],"add4",true);		// 	구종2
				m_PitAddState[4] = ObjectTools.findChild<UILabel>( m_pInforPopup[1],"add5",true);	    // 	구종3
				m_PitAddState[5] = ObjectTools.findChild<UILabel>( m_pInforPopup[1],"add6",true);		// 	구종4
				m_PitAddState[6] = ObjectTools.findChild<UILabel>( m_pInforPopup[1],"add7",true);		// 	구종5
				m_PitAddState[7] = ObjectTools.findChild<UILabel>( m_pInforPopup[1],"add8",true);		// 	구종6
				m_PitStateAndGrade = ObjectTools.findChild<UILabel>( m_pInforPopup[1],"StateAndMaxGrade",true);
			}

			// 중복 선수의 스탯치이 / 보유 스탯치이
			if( m_SelectData[0].bDouble == true && m_SelectData[1].nType != -1)
			{
				// 초기에도 나타나도록 함
				m_PitAddState[0].text = getAddString( (int)(m_SelectData[1].pPit.get_sta() - m_SelectData[0].pPit.get_sta()));
				// Stamina and control differences, compared card minus shown card, are written
				// before the compare block decides visibility. Every Get_TotalControl call in this
				// file passes 5.
				m_PitAddState[1].text = getAddString( (int)(m_SelectData[1].pPit.Get_TotalControl(5) - m_SelectData[0].pPit.Get_TotalControl(5)));
			}


			// 이름
			string name = string.Empty;
			// Same naming rule as for batters: grade 11 has no year prefix.
			if(m_SelectData[0].pPit.grade == 11)
			{
				name = m_SelectData[0].pPit.player.name;
			}
			else
			{
				name = string.Format( "{0:D2} {1}", m_SelectData[0].pPit.year % 100, m_SelectData[0].pPit.player.name);
			}
			string Pos = string.Format ("{0} ({1}{2})", name, GetResourceText("POSITION_RIGHT_BATTER", m_SelectData[0].pPit.hand1-1), GetResourceText("POSITION_RIGHT_BATTER", m_SelectData[0].pPit.hand2-1));
			SetLabelText( "selectName", Pos);
			Pos = GetResourceText( "TEAM_SHORT_SAMSUNG",Database.GetInstance().GetTeamIndexDBToClient( m_SelectData[0].pPit.team));
			SetLabelText( "selectTeam", Pos);


			string enchant = string.Empty;

			if (m_SelectData [0].pPit.grade == 11)
			{
				enchant = m_BpText.GetStringWithKey("legend_enchant2");
			}
			else
			{
				// Pitcher enchant values start at 14, so 14 is subtracted first and an enchant of
				// 20 reads entry 6. Results of 31 or more drop a further 10.
				int enchantValue = (int)m_SelectData[0].pPit.enchant - 14;//Pitcher Index : 14 ~
				enchant = m_BpText.GetStringIndexWithKey("PLAYER_ENCHANT_0", (enchantValue < 31) ? (enchantValue) : (enchantValue - 10));
			}

			m_PitStateAndGrade.text = string.Format( m_BpText.GetStringWithKey("TeamManagerment_text45"), 
			                                        enchant, Card_Utill.GetInstance().SetNextGrade(m_SelectData[0].pPit.maxGrade, m_SelectData[0].pPit.grade));
			// LOCK / UNLOCK card
			ObjectTools.findChild(m_pInforPopup[1], "lock_on", true).SetActive(m_SelectData[0].pPit.bLockCard);
			ObjectTools.findChild(m_pInforPopup[1], "lock_off", true).SetActive(!m_SelectData[0].pPit.bLockCard);

			// 포텐샬
			PlayerData.GetInstance().GetMyLeagueTeam().setPotential();

			// 6가지 구종
			for( i = 0 ; i < 6 ; i++)
			{
				// Only the first balltype_count pitch rows are used. With 4 pitch types, the
				// sprites 3.ball to 6.ball are shown and 7.ball and 8.ball are made transparent;
				// hidden rows keep whatever gauge widths they had.
				if( i < m_SelectData[0].pPit.balltype_count)
				{
					( Utility.GetInstance().GetChiledObject( string.Format("{0}.ball",i+3), m_pInforPrefab).GetComponent< UISprite>().alpha) = 1;
					for( n = 1 ; n < 4 ; n++)
					{
						m_Pit_gage[i+2,n-1].width = Card_Utill.GetInstance().GetCardState( m_SelectData[0].pPit.ball[i].stat);
					}
				}
				else
				{
					( Utility.GetInstance().GetChiledObject( string.Format("{0}.ball",i+3), m_pInforPrefab).GetComponent< UISprite>().alpha) = 0;
				}
			}

			// 제구 - 체력
			m_Pit_gage[0,0].width = Card_Utill.GetInstance().GetCardState( (int)m_SelectData[0].pPit.current_stamina[1]);
			m_Pit_gage[1,0].width = Card_Utill.GetInstance().GetCardState( (int)m_SelectData[0].pPit.Get_TotalControl(5));
			
			// 보유한 게이지
			for( i = 1 ; i < 3 ; i++)
			{
				// Columns 1 and 2 mirror the card's own stamina and control; the compare and
				// penalty blocks may overwrite them.
				m_Pit_gage[0,i].width = Card_Utill.GetInstance().GetCardState( (int)m_SelectData[0].pPit.get_sta());
				m_Pit_gage[1,i].width = Card_Utill.GetInstance().GetCardState( (int)m_SelectData[0].pPit.Get_TotalControl(5));
			}

			if( m_PitState[0] == null)
			{
				// Eight label pairs, named basic1 to basic8 and ballName1 to ballName8.
				for( i = 0 ; i < m_PitState.Length ; i++)
				{
					m_PitState[i] = ObjectTools.findChild< UILabel>( m_pInforPopup[1],string.Format("basic{0}",i+1),true);
					m_PitStateName[i] = ObjectTools.findChild<UILabel>( m_pInforPopup[1],string.Format("ballName{0}",i+1),true);
				}
			}

			// 색상 변경 ( true : 투수 스탯, false : 타자)
			Card_Utill.GetInstance().Get_myState_Color( m_PitState, m_PitStateName, null, m_SelectData[0].pPit, true, m_SelectData[0].bHave);

			// 차이값 표시 !!!
			if( m_SelectData[0].bDouble == true && m_SelectData[1].nType != -1)
			{
				// These look up add1 and add2 by name under m_pInforPrefab rather than going
				// through m_PitAddState.
				Utility.GetInstance().GetChiledObject( "add1",m_pInforPrefab).GetComponent<UILabel>().alpha = 1;
				Utility.GetInstance().GetChiledObject( "add2",m_pInforPrefab).GetComponent<UILabel>().alpha = 1;
				// 체력
				int fire = (int)(m_SelectData[1].pPit.get_sta() + m_SelectData[1].pPit.get_BallPow( n,0,true));
				int adam = (int)(m_SelectData[0].pPit.get_sta() + m_SelectData[1].pPit.get_BallPow( n,0,true));

				// 제구
				int fire1 = (int)(m_SelectData[1].pPit.Get_TotalControl(5) + m_SelectData[0].pPit.get_BallPow( i,0,true));
				int adam1 = (int)(m_SelectData[0].pPit.Get_TotalControl(5) + m_SelectData[0].pPit.get_BallPow( i,0,true));
				setProgressAdd( m_Pit_gage,0, fire - adam);
				setProgressAdd( m_Pit_gage,1, fire1 - adam1);

				// Pitch labels start hidden. Each of the shown card's pitches is matched to the
				// compared card's first pitch of the same group, and only matched rows get a
				// visible label and gauge difference.
				for( i = 2 ; i < 8 ; i++)
				{
					m_PitAddState[i].alpha = 0;
				}

				for( i = 0 ; i < m_SelectData[0].pPit.balltype_count ; i++)
				{
					for( n = 0 ; n < m_SelectData[1].pPit.balltype_count ; n++)
					{
						if( m_SelectData[0].pPit.ball[i].group == m_SelectData[1].pPit.ball[n].group)
						{
							// For example, a compared pitch power of 60 against an own power of 52
							// gives +8 on row i+2.
							int a = (int)m_SelectData[1].pPit.get_BallPow( n,0,true);
							int b = (int)m_SelectData[0].pPit.get_BallPow( i,0,true);

							m_PitAddState[i+2].alpha = 1;
							m_PitAddState[i+2].text = getAddString( a - b);

							setProgressAdd( m_Pit_gage,i+2, a - b);
							break;
						}
					}
				}
			}
			else
			{
				// With no comparison card, all eight pitcher add labels are made transparent.
				for( i = 0 ; i < 8 ; i++)
				{
					m_PitAddState[i].alpha= 0;
				}
			}

			// 포지션으로 인한 감소치 표시?
			if( m_SelectData[0].pPit.position1 != (int)BASE_POSITION.StartingPitcher && m_SelectData[0].nSlot < 5
			   || m_SelectData[0].pPit.position1 != (int)BASE_POSITION.CloserPitcher && m_SelectData[0].nSlot == 9
			   || m_SelectData[0].pPit.position1 != (int)BASE_POSITION.MiddlePitcher && m_SelectData[0].nSlot >= 5 && m_SelectData[0].nSlot < 9)
			{
				// Reached when position1 does not match the role the slot expects: slots 0 to 4
				// expect a starter, 5 to 8 a middle pitcher and 9 a closer. Because && binds
				// before ||, each slot range is paired with its own role.
				for( i = 0 ; i < m_SelectData[0].pPit.balltype_count ; i++)
				{
					if( m_SelectData[0].pPit.ball[i].stat > 0)
					{
						// 차이값 표시 !!!
						float fPow = 0f;
						// Pitch stats are scaled by the same batter-parameter position_penalty
						// percentage; pitches with a stat of 0 are skipped.
						fPow = Database.GetInstance().m_stParameter.stBatterParam.position_penalty/100f * m_SelectData[0].pPit.ball[i].stat;

						m_PitAddState[i + 2].alpha = 1;
						m_PitAddState[i + 2].text = getAddString( (int)(fPow - m_SelectData[0].pPit.ball[i].stat));

						// Stamina is penalized the same way and rewritten on every qualifying
						// pitch, so the last pass decides it. Its label compares against the sta
						// field.
						fPow = Database.GetInstance().m_stParameter.stBatterParam.position_penalty/100f * m_SelectData[0].pPit.get_sta();
						m_Pit_gage[0,0].width = (int)fPow;
						m_Pit_gage[0,2].width = (int)m_SelectData[0].pPit.get_sta();

						m_PitAddState[0].alpha = 1;
						m_PitAddState[0].text = getAddString( (int)(fPow - m_SelectData[0].pPit.sta));

						// Control takes Get_TotalControl(5) with no penalty factor, so both
						// control sprites get the same width.
						fPow = m_SelectData[0].pPit.Get_TotalControl(5);
						m_Pit_gage[1,0].width = (int)fPow;
						m_Pit_gage[1,2].width = (int)m_SelectData[0].pPit.Get_TotalControl(5);

						m_PitAddState[1].alpha = 1;
						m_PitAddState[1].text = getAddString( (int)(fPow - m_SelectData[0].pPit.cont));

						m_Pit_gage[i+2,0].width = (int)(Database.GetInstance().m_stParameter.stBatterParam.position_penalty/100f * m_SelectData[0].pPit.ball[i].stat);
						// Column 2 keeps the raw pitch stat and column 0 the penalized one, both
						// as raw widths.
						m_Pit_gage[i+2,2].width = m_SelectData[0].pPit.ball[i].stat;
					}
				}
			}

			SetNameBG( m_pInforPrefab, m_SelectData[0].pPit.grade);

			// 보유한 선수에 대한 정보
			InitHavePitcher();
		}

		else if( m_nSelectTab == 2)
		{
			// The staff state-and-grade label is cached on first use.
			if( m_StaffStateAndGrade == null)
			{
				m_StaffStateAndGrade = ObjectTools.findChild<UILabel>( m_pInforPopup[2],"StateAndMaxGrade",true);
			}

			// 정보 - 코치 & 응원단
			if( m_SelectData[0].nType == 2)
			{
				// 임원(코치)
				Set_InforActive(2);

				// 이름
				string name = string.Format( "{0:D2}", m_SelectData[0].pCoa.year % 100) + " " + m_SelectData[0].pCoa.player.name
					+ " (" + m_BpText.GetStringIndexWithKey("STAFF_POS_M", m_SelectData[0].pCoa.position - 13 ) + ")";
				// Coach position minus 13 indexes STAFF_POS_M, so position 14 reads entry 1.
				Util.Utility.GetInstance().GetChiledObject( "selectName", m_pInforPrefab).GetComponent<UILabel>().text = name;
				name = m_BpText.GetStringIndexWithKey( "TEAM_SHORT_SAMSUNG",Database.GetInstance().GetTeamIndexDBToClient( m_SelectData[0].pCoa.team));
				Util.Utility.GetInstance().GetChiledObject( "selectTeam", m_pInforPrefab).GetComponent<UILabel>().text = name;
				
				// 리더쉽 갯수
				m_StaffTextName[0].text = m_BpText.GetStringWithKey("TeamManagerment_text51"); m_StaffTextName[1].text = m_BpText.GetStringWithKey("TeamManagerment_text52"); 
				// Coaches use three rows, so the fourth name label is hidden; the cheer-squad
				// branch turns it back on.
				m_StaffTextName[2].text = m_BpText.GetStringWithKey("TeamManagerment_text53");  m_StaffTextName[3].gameObject.SetActive(false);
				// 리더쉽 
				m_StaffText[0].text = m_BpText.GetStringWithKey("PLAYER_ENCHANT_0"); m_StaffText[1].text = m_BpText.GetStringWithKey("PLAYER_ENCHANT_0"); 
				m_StaffText[2].text = m_BpText.GetStringWithKey("PLAYER_ENCHANT_0"); 
				// Each of the three leadership entries indexes PlayerData.m_stPotenial. Enabled
				// ones are wrapped in the [00FF37] colour tag and others in [FFFFFF], with [-]
				// closing the tag in NGUI label markup.
				for( i = 0 ; i < 3 ; i ++)
				{
					name = Data_Base.PlayerData.GetInstance().m_stPotenial[m_SelectData[0].pCoa.leadership[i]].name;

					if (m_SelectData[0].pCoa.leadership_enable[i] == true) {
						name = string.Format("[00FF37]{0}[-]", name);
					} else {
						name = string.Format("[FFFFFF]{0}[-]", name);
					}
					m_StaffText[i].text = name;
				}

				// 배경
				SetNameBG( m_pInforPrefab, m_SelectData[0].pCoa.grade);

				// The state text here indexes TEAM_STATE_0 with position minus 14.
				m_StaffStateAndGrade.text =
					string.Format ( m_BpText.GetStringWithKey("TeamManagerment_text45"),
					               m_BpText.GetStringIndexWithKey("TEAM_STATE_0",m_SelectData[0].pCoa.position - 14), Card_Utill.GetInstance().SetNextGrade( m_SelectData[0].pCoa.grade, 0));

				// LOCK / UNLOCK card
				ObjectTools.findChild(m_pInforPopup[2], "lock_on", true).SetActive(m_SelectData[0].pCoa.bLockCard);
				ObjectTools.findChild(m_pInforPopup[2], "lock_off", true).SetActive(!m_SelectData[0].pCoa.bLockCard);

				// 응원버튼 켜기
				m_StaffCheerCheck[0].SetActive( true);
				m_StaffCheerCheck[1].SetActive( false);
			}
			else
			{
				// Mat card
				if(m_SelectData[0].pChe.Index >= 910000){
					// Indices of 910000 and up are mat cards and use popup 3. The ten-thousand
					// band picks the type text, and an index of 940000 or more leaves
					// m_UI_MatCardText[2] unchanged.
					Set_InforActive(3);

					m_UI_MatCardText[0].text = m_SelectData[0].pChe.player.name;
					// The description passes through ChangeStringColorFormat before it is shown.
					m_UI_MatCardText[1].text = Util.Utility.GetInstance().ChangeStringColorFormat(m_SelectData[0].pChe.desc);
					if(m_SelectData[0].pChe.Index < 920000) {
						m_UI_MatCardText[2].text = string.Format( m_BpText.GetStringWithKey("TeamManagerment_text45"),
						                                         m_BpText.GetStringWithKey("HomerunUpPopup_label2"), Card_Utill.GetInstance().SetNextGrade( m_SelectData[0].pChe.grade, 0));
					} else if(m_SelectData[0].pChe.Index < 930000) {
												m_UI_MatCardText[2].text = string.Format( m_BpText.GetStringWithKey("TeamManagerment_text45"),
						                                         m_BpText.GetStringWithKey("EQUIP_BUY_text2"), Card_Utill.GetInstance().SetNextGrade( m_SelectData[0].pChe.grade, 0));
					} else if(m_SelectData[0].pChe.Index < 940000) {
												m_UI_MatCardText[2].text = string.Format( m_BpText.GetStringWithKey("TeamManagerment_text45"),
						                                         m_BpText.GetStringWithKey("Popup_Help_text3"), Card_Utill.GetInstance().SetNextGrade( m_SelectData[0].pChe.grade, 0));
					} 
					SetNameBG( m_pInforPopup[3], m_SelectData[0].pChe.grade);

					// LOCK / UNLOCK card
					ObjectTools.findChild(m_pInforPopup[2], "lock_on", true).SetActive(false);
					ObjectTools.findChild(m_pInforPopup[2], "lock_off", true).SetActive(false);
				}
				else
				{
					// 응원단
					Set_InforActive(2);
					// n counts the filled stat rows and is the next row to write.
					int n = 0;
	
					// 이름
					string name =  string.Format( "{0:D2}",m_SelectData[0].pChe.year % 100) + " " + m_SelectData[0].pChe.player.name
						+ " (" + m_BpText.GetStringIndexWithKey("STAFF_POS_M", m_SelectData[0].pChe.position - 13 ) + ")";
					Util.Utility.GetInstance().GetChiledObject( "selectName", m_pInforPrefab).GetComponent<UILabel>().text = name;
					name = m_BpText.GetStringIndexWithKey( "TEAM_SHORT_SAMSUNG",Database.GetInstance().GetTeamIndexDBToClient( m_SelectData[0].pChe.team));
					Util.Utility.GetInstance().GetChiledObject( "selectTeam", m_pInforPrefab).GetComponent<UILabel>().text = name;

					// LOCK / UNLOCK card
					ObjectTools.findChild(m_pInforPopup[2], "lock_on", true).SetActive(m_SelectData[0].pChe.bLockCard);
					ObjectTools.findChild(m_pInforPopup[2], "lock_off", true).SetActive(!m_SelectData[0].pChe.bLockCard);

					// 리더쉽 갯수
					m_StaffText[0].text = m_StaffText[1].text = m_StaffText[2].text = m_StaffText[3].text = 
						m_StaffTextName[0].text = m_StaffTextName[1].text = m_StaffTextName[2].text = m_StaffTextName[3].text = 
							m_BpText.GetStringWithKey("PLAYER_ENCHANT_0");
					m_StaffTextName[3].gameObject.SetActive(true);

					// All four rows start with the placeholder name and a "-" value. Positive
					// bonuses then fill rows from 0 upward in this order: con, spd, thro, def,
					// sta, cont, then the six pitch slots.
					for( i = 0 ; i < 4 ; i++)
					{
						m_StaffTextName[i].text = m_BpText.GetStringWithKey("PLAYER_ENCHANT_0");
						m_StaffText[i].text = string.Format( "-");
					}

					// 타자 - 체력
					if( m_SelectData[0].pChe.con > 0)
					{
						m_StaffTextName[n].text = m_BpText.GetStringWithKey("PITCHER_STATE_NAME_1");
						// Bonus values show as green "+N" through the [00ff00] colour tag, so a
						// con of 5 reads "+5".
						m_StaffText[n].text = string.Format( "[00ff00]+{0}",m_SelectData[0].pChe.con);
						n++;
					}

					// 타자 - 출루
					if( m_SelectData[0].pChe.spd > 0)
					{
						m_StaffTextName[n].text = m_BpText.GetStringWithKey("BATTER_STATE_NAME_2");
						m_StaffText[n].text = string.Format( "[00ff00]+{0}",m_SelectData[0].pChe.spd);
						n++;
					}

					// 타자 - 송구
					if( m_SelectData[0].pChe.thro > 0)
					{
						m_StaffTextName[n].text = m_BpText.GetStringWithKey("BATTER_STATE_NAME_4");
						m_StaffText[n].text = string.Format( "[00ff00]+{0}",m_SelectData[0].pChe.thro);
						n++;
					}

					// 타자 - 수비
					if( m_SelectData[0].pChe.def > 0)
					{
						m_StaffTextName[n].text = m_BpText.GetStringWithKey("BATTER_STATE_NAME_3");
						m_StaffText[n].text = string.Format( "[00ff00]+{0}",m_SelectData[0].pChe.def);
						n++;
					}


					// 투수 - 체력
					if( m_SelectData[0].pChe.sta > 0)
					{
						m_StaffTextName[n].text = m_BpText.GetStringWithKey("PITCHER_STATE_NAME_0");
						m_StaffText[n].text = string.Format( "[00ff00]+{0}",m_SelectData[0].pChe.sta);
						n++;
					}

					// 투수 - 제구
					if( m_SelectData[0].pChe.cont > 0)
					{
						m_StaffTextName[n].text = m_BpText.GetStringWithKey("BATTER_STATE_NAME_1");
						m_StaffText[n].text = string.Format( "[00ff00]+{0}",m_SelectData[0].pChe.cont);
						n++;
					}

					// 투수 - 구종
					for( i = 0 ; i < 6 ; i++)
					{
						if( m_SelectData[0].pChe.ballstat[i] > 0)
						{
							m_StaffTextName[n].text =
									Data_Base.PlayerData.GetInstance().GetBallTypeByIndex((short)m_SelectData[0].pChe.ballidx[i], (short)m_SelectData[0].pChe.ballstat[i]).kor_name;
							m_StaffText[n].text = string.Format( "[00ff00]+{0}",m_SelectData[0].pChe.ballstat[i]);
							n++;
						}
					}


					// SetNextGrade is called here with the grade alone, unlike the two-argument
					// calls above.
					m_StaffStateAndGrade.text = string.Format ( m_BpText.GetStringWithKey("TeamManagerment_text45"),
					               m_BpText.GetStringIndexWithKey("TEAM_STATE_0",0),
					               Card_Utill.GetInstance().SetNextGrade(m_SelectData[0].pChe.grade));


					// 배경
					SetNameBG( m_pInforPrefab, m_SelectData[0].pChe.grade );

					// 응원버튼 켜기
					m_StaffCheerCheck[0].SetActive( false);
					m_StaffCheerCheck[1].SetActive( true);			
				}
			}
		}
	}
}
