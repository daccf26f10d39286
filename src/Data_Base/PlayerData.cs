/*
 * Parses binary data tables into the lists and arrays that this part of PlayerData keeps, and
 * answers lookups from them. Most buffers come from FileManager.File_Load; the challenge tables
 * come from an asset bundle text asset. Each parser reads a 2-byte record count, then walks the
 * records with a running byte cursor, reading single bytes, 2-byte shorts, 4-byte ints and UTF-8
 * strings whose length is stored in a 1- or 2-byte prefix. InitLoad runs most of the loaders in a
 * fixed order, and only once, guarded by m_bLoad. Getters such as GetMixScoreLevel,
 * GetMixBaseScore and GetLevelUpDataValue then search the filled lists linearly.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

using Util;
using File_Mgr;
using EnumList;

namespace Data_Base
{
	public partial class PlayerData
	{
		/// <summary>
		/// Parses the set-deck records already held in m_pSetDeckData and appends the ones whose
		/// save flag is 1 to m_SetDeckList, then sorts the list. It does not clear the list itself;
		/// InitLoad clears it before calling. Each record takes 365 bytes: 4 idx + 4 team + 2 year
		/// + 1 name length + 36 name slot + 2 desc length + 300 desc slot + 7 stats + 1 save flag +
		/// 4 uniform + 4 sort.
		/// </summary>
		public void SetSetDeckList()
		{
			int arrayIndex = 0;
			stSETDECKDATA stSetDeck = new stSETDECKDATA();
			
			// The count is read as a short, so a stored count above 32767 would come out negative
			// and the loop would not run.
			short totCount = Utility.GetInstance().ByteToShort(m_pSetDeckData, arrayIndex);		arrayIndex+= 2;
			short strCount = 0;
			for( int i=0; i<totCount; i++ )
			{
				// The same stSetDeck object is cleared and refilled for every record instead of
				// being created per record.
				stSetDeck.Clear();
				
				stSetDeck.idx = Utility.GetInstance().ByteToInt(m_pSetDeckData, arrayIndex);	arrayIndex+= 4;
				stSetDeck.team[0] = m_pSetDeckData[arrayIndex];									arrayIndex++;
				stSetDeck.team[1] = m_pSetDeckData[arrayIndex];									arrayIndex++;
				stSetDeck.team[2] = m_pSetDeckData[arrayIndex];									arrayIndex++;
				stSetDeck.team[3] = m_pSetDeckData[arrayIndex];									arrayIndex++;
				stSetDeck.year = Utility.GetInstance().ByteToShort(m_pSetDeckData, arrayIndex);	arrayIndex+= 2;

				strCount = m_pSetDeckData[arrayIndex];arrayIndex++;								
				byte[] nameByte =  new byte[strCount];
				// The name occupies a fixed 36-byte slot, so the cursor skips 36 bytes no matter
				// how long the name is; only the first strCount bytes are decoded.
				System.Buffer.BlockCopy(m_pSetDeckData, arrayIndex, nameByte, 0, strCount);		arrayIndex+= 36;
				stSetDeck.name = Encoding.UTF8.GetString(nameByte);
				
				// Unlike the name, the description length is a 2-byte value, and its text sits in
				// a fixed 300-byte slot that the cursor skips as a whole.
				strCount = Utility.GetInstance().ByteToShort(m_pSetDeckData, arrayIndex);		arrayIndex+= 2;
				byte[] descByte = new byte[strCount];
				System.Buffer.BlockCopy(m_pSetDeckData, arrayIndex, descByte, 0, strCount);		arrayIndex+= 300;
				stSetDeck.desc = Encoding.UTF8.GetString(descByte);

				
				// Seven one-byte ability values follow, each in the range 0 to 255.
				stSetDeck.pow = m_pSetDeckData[arrayIndex];	arrayIndex++;
				stSetDeck.con = m_pSetDeckData[arrayIndex];	arrayIndex++;
				stSetDeck.spd = m_pSetDeckData[arrayIndex];	arrayIndex++;
				stSetDeck.thro = m_pSetDeckData[arrayIndex];	arrayIndex++;
				stSetDeck.def = m_pSetDeckData[arrayIndex];	arrayIndex++;
				stSetDeck.cont = m_pSetDeckData[arrayIndex];	arrayIndex++;
				stSetDeck.fast = m_pSetDeckData[arrayIndex];	arrayIndex++;
				// total is the plain sum of the seven stats, so it lies between 0 and 1785. For
				// example, 60+55+70+40+65+50+45 gives 385.
				stSetDeck.total = stSetDeck.pow+stSetDeck.con+stSetDeck.spd+stSetDeck.thro+stSetDeck.def+stSetDeck.cont+stSetDeck.fast;
				
				// The save-flag byte is consumed even when it is not 1, so the cursor stays
				// aligned for the uniform and sort fields that follow.
				bool bSave = false;
				if (m_pSetDeckData[arrayIndex] == 1)
					bSave = true;
				arrayIndex++;


				stSetDeck.uniform = Utility.GetInstance().ByteToInt(m_pSetDeckData, arrayIndex);arrayIndex += 4;
				stSetDeck.sort = Utility.GetInstance().ByteToInt(m_pSetDeckData, arrayIndex);arrayIndex += 4;
				
				// Records whose flag is not 1 are still parsed in full but are not kept.
				if (bSave)
				{
					m_SetDeckList.Add(stSetDeck);;
				}
			}
			// Sort_SetDeck places decks with idx below 400 ahead of the rest, then orders each
			// group by sort.
			m_SetDeckList.Sort(Sort_SetDeck);
		}
		/// <summary>
		/// Comparison for List.Sort. It splits decks into two groups at idx 400, puts the lower
		/// group first and orders by ascending sort inside each group. For example, idx 120 with
		/// sort 5 against idx 450 with sort 1 returns -1, so idx 120 comes first even though its
		/// sort value is higher.
		/// </summary>
		public int Sort_SetDeck(stSETDECKDATA st1, stSETDECKDATA st2)
		{
			// Within the same group, equal sort values fall through to return 0, and List.Sort
			// does not guarantee any order between such ties.
			if (st1.idx < 400 && st2.idx < 400)
			{
				if (st1.sort < st2.sort)
				{
					return -1;
				}
				else if (st1.sort > st2.sort)
				{
					return 1;
				}
			}
			else if (st1.idx >= 400 && st2.idx >= 400)
			{
				if (st1.sort < st2.sort)
				{
					return -1;
				}
				else if (st1.sort > st2.sort)
				{
					return 1;
				}
			}
			else if (st1.idx < 400)
			{
				return -1;
			}
			else if (st2.idx < 400)
			{
				return 1;
			}

			return 0;
		}
		
		/// <summary>
		/// Reads the custom team year ranges from file number 46 into m_stCustomYear and stores
		/// their count in m_nCustomTeamCount. Each record is 5 bytes: a team index byte, a
		/// start-year short and an end-year short.
		/// </summary>
		public void LoadCustomCardYearData()
		{
			byte[]	readBuffer;						// File I/O를 할 때 사용
			int		arrayIndex = 0;
			int		i,nCount = 0;
			
			// If the load returns null, nothing is read and m_nCustomTeamCount keeps whatever
			// value it had. InitLoad sets it to 0 beforehand.
			readBuffer = FileManager.GetInstance().File_Load( 46 );
			if( readBuffer != null )
			{
				nCount = Utility.GetInstance().ByteToShort( readBuffer, arrayIndex );	arrayIndex += 2;
				m_nCustomTeamCount = nCount;
				for( i=0; i<nCount; i++ )
				{
					// Entries are written by position from 0 upward, so the array must have room
					// for nCount entries. InitLoad clears the first 50 before calling.
					m_stCustomYear[i]._nTeamIndex = readBuffer[arrayIndex];					arrayIndex++;
					m_stCustomYear[i]._nYearStart = Utility.GetInstance().ByteToShort( readBuffer, arrayIndex );	arrayIndex += 2;
					m_stCustomYear[i]._nYearEnd = Utility.GetInstance().ByteToShort( readBuffer, arrayIndex );		arrayIndex += 2;
				}
				
				// The buffer is zeroed before the reference is dropped.
				System.Array.Clear( readBuffer, 0, readBuffer.Length );	readBuffer = null;
			}
			
		}

		/// <summary>
		/// Builds the friend list from two files, "kakao_app" for app friends and "kakao_other" for
		/// the others. Both use the same record layout, and each file starts with its own 2-byte
		/// count at offset 0.
		/// </summary>
		public SeldeTraAccount.SeldeTraAccountFriendsInfoList SetKakaoFriendList()
		{
			byte[]	readBuffer_0 = FileManager.GetInstance().File_Load("kakao_app");
			byte[]	readBuffer_1 = FileManager.GetInstance().File_Load("kakao_other");
			
			int		arrayIndex = 0;
			short	nStringCount = 0;
			int		nAppFriendsCount;
			int		nOtherFriendsCount;
			int		i;

			// Both counts are read at offset 0 of their own buffers. Only then is the shared
			// cursor moved to 2, the first record of the first buffer.
			nAppFriendsCount = Utility.GetInstance().ByteToShort( readBuffer_0, arrayIndex );
			nOtherFriendsCount = Utility.GetInstance().ByteToShort( readBuffer_1, arrayIndex );	arrayIndex += 2;

			SeldeTraAccount.SeldeTraAccountFriendsInfoList kakaoList = new SeldeTraAccount.SeldeTraAccountFriendsInfoList(nAppFriendsCount, nOtherFriendsCount);

			string szId = string.Empty;
			string szNickName = string.Empty;
			string szOriginNickName = string.Empty;
			
			bool bShowLock = false;
			string szLastConnectTime = string.Empty;
			
			for( i=0; i<nAppFriendsCount; i++ )
			{
				// The first 4 bytes of every record are skipped without being read.
				arrayIndex += 4;

				nStringCount = readBuffer_0[arrayIndex++];
				byte[] szIdByte =  new byte[nStringCount];
				System.Buffer.BlockCopy(readBuffer_0, arrayIndex, szIdByte, 0, nStringCount);
				arrayIndex += nStringCount;
				szId = Encoding.UTF8.GetString(szIdByte);

				// The picture string is copied out but never decoded or stored; it is read only to
				// move the cursor past it.
				nStringCount = readBuffer_0[arrayIndex++];
				byte[] szPicByte =  new byte[nStringCount];
				System.Buffer.BlockCopy(readBuffer_0, arrayIndex, szPicByte, 0, nStringCount);
				arrayIndex += nStringCount;

				nStringCount = readBuffer_0[arrayIndex++];
				byte[] szNickNameByte =  new byte[nStringCount];
				System.Buffer.BlockCopy(readBuffer_0, arrayIndex, szNickNameByte, 0, nStringCount);
				arrayIndex += nStringCount;
				szNickName = Encoding.UTF8.GetString(szNickNameByte);

				nStringCount = readBuffer_0[arrayIndex++];
				byte[] szOriginNickNameByte =  new byte[nStringCount];
				System.Buffer.BlockCopy(readBuffer_0, arrayIndex, szOriginNickNameByte, 0, nStringCount);
				arrayIndex += nStringCount;
				szOriginNickName = Encoding.UTF8.GetString(szOriginNickNameByte);

				// A lock byte of 1 means true; any other value means false.
				bShowLock = readBuffer_0[arrayIndex++] == 1 ? true : false;
				
				nStringCount = readBuffer_0[arrayIndex++];
				byte[] szLastConnectTimeByte =  new byte[nStringCount];
				System.Buffer.BlockCopy(readBuffer_0, arrayIndex, szLastConnectTimeByte, 0, nStringCount);
				arrayIndex += nStringCount;
				szLastConnectTime = Encoding.UTF8.GetString(szLastConnectTimeByte);

				SeldeTraAccount.SeldeTraAccountFriendInfo member = new SeldeTraAccount.SeldeTraAccountFriendInfo(
				                                                                                    szId,
				                                                                                    szNickName,
				                                                                                    szOriginNickName,
				                                                                                    bShowLock,
				                                                                                    szLastConnectTime,
				                                                                                    true,
				                                                                                    string.Empty
				                                                                                    );
				kakaoList.AddAppFriend(member);
			}

			// The cursor is reset to 2 because the second loop reads a different buffer, whose
			// records also start right after its own count.
			arrayIndex = 2;
			for( i=0; i<nOtherFriendsCount; i++ )
			{
				arrayIndex += 4;

				nStringCount = readBuffer_1[arrayIndex++];
				byte[] szIdByte =  new byte[nStringCount];
				System.Buffer.BlockCopy(readBuffer_1, arrayIndex, szIdByte, 0, nStringCount);
				arrayIndex += nStringCount;
				szId = Encoding.UTF8.GetString(szIdByte);

				nStringCount = readBuffer_1[arrayIndex++];
				byte[] szPicByte =  new byte[nStringCount];
				System.Buffer.BlockCopy(readBuffer_1, arrayIndex, szPicByte, 0, nStringCount);
				arrayIndex += nStringCount;

				nStringCount = readBuffer_1[arrayIndex++];
				byte[] szNickNameByte =  new byte[nStringCount];
				System.Buffer.BlockCopy(readBuffer_1, arrayIndex, szNickNameByte, 0, nStringCount);
				arrayIndex += nStringCount;
				szNickName = Encoding.UTF8.GetString(szNickNameByte);

				nStringCount = readBuffer_1[arrayIndex++];
				byte[] szOriginNickNameByte =  new byte[nStringCount];
				System.Buffer.BlockCopy(readBuffer_1, arrayIndex, szOriginNickNameByte, 0, nStringCount);
				arrayIndex += nStringCount;
				szOriginNickName = Encoding.UTF8.GetString(szOriginNickNameByte);

				bShowLock = readBuffer_1[arrayIndex++] == 1 ? true : false;
				
				nStringCount = readBuffer_1[arrayIndex++];
				byte[] szLastConnectTimeByte =  new byte[nStringCount];
				System.Buffer.BlockCopy(readBuffer_1, arrayIndex, szLastConnectTimeByte, 0, nStringCount);
				arrayIndex += nStringCount;
				szLastConnectTime = Encoding.UTF8.GetString(szLastConnectTimeByte);
				
				SeldeTraAccount.SeldeTraAccountFriendInfo member = new SeldeTraAccount.SeldeTraAccountFriendInfo(
				                                                                                    szId,
				                                                                                    szNickName,
				                                                                                    szOriginNickName,
				                                                                                    bShowLock,
				                                                                                    szLastConnectTime,
				                                                                                    true,
				                                                                                    string.Empty
				                                                                                    );
				kakaoList.AddOtherFriend(member);
			}

			readBuffer_0 = null;
			readBuffer_1 = null;

			return kakaoList;
		}
		
		/// <summary>
		/// Loads all static game data once. m_bLoad is set only at the end, so later calls do
		/// nothing. This matters because loaders such as SetMixScore and SetSingleMission append to
		/// their lists without clearing them, and a second pass would duplicate entries.
		/// </summary>
		public void InitLoad()
		{
			if( !m_bLoad )
			{
				SingleTeamData.GetInstance().m_stTeamInfo.Init();
				SingleTeamData.GetInstance().LoadSingleScheduleTable();
				SpecialFormData.GetInstance().LoadData();

				// Database는 먼저 다 로드 하자.
				TableDataLoad( eDBINFO_TABLE_INDEX.eDBINFO_TABLE_NAME_LIST );		// name	
				TableDataLoad( eDBINFO_TABLE_INDEX.eDBINFO_TABLE_BALL_LIST );		// ball
				TableDataLoad( eDBINFO_TABLE_INDEX.eDBINFO_TABLE_BATTER_CARD );		// batter
				TableDataLoad( eDBINFO_TABLE_INDEX.eDBINFO_TABLE_PITCHER_CARD );	// pither
				TableDataLoad( eDBINFO_TABLE_INDEX.eDBINFO_TABLE_COACH_CARD );		// coach	
				TableDataLoad( eDBINFO_TABLE_INDEX.eDBINFO_TABLE_CHEER_CARD );		// cheer	
				TableDataLoad( eDBINFO_TABLE_INDEX.eDBINFO_TABLE_BASIC_TEAM );		// team
				TableDataLoad( eDBINFO_TABLE_INDEX.eDBINFO_TABLE_HITTING_BALL );
				TableDataLoad( eDBINFO_TABLE_INDEX.eDBINFO_TABLE_SINGLE_TEAM );	// single team
				TableDataLoad( eDBINFO_TABLE_INDEX.eDBINFO_TABLE_SETDECK );	// SetDeck
				TableDataLoad( eDBINFO_TABLE_INDEX.eDBINFO_TABLE_USE_ITEM );	// FreeUse

				// 잠재력 테이블 로드
				m_pPotenData = FileManager.GetInstance().File_Load( "potential" );
				// SetPotentialArray parses m_pPotenData while the buffer is still loaded; the
				// buffer is zeroed and released only afterwards.
				SetPotentialArray();

				if( m_pPotenData != null ) 
				{
					System.Array.Clear( m_pPotenData, 0, m_pPotenData.Length );	
					m_pPotenData = null;
				}

				Database.GetInstance().DB_Load_DBInfoMixItem();
				Database.GetInstance().DB_Load_DBInfoSocialItem();

				TableDataLoad( eDBINFO_TABLE_INDEX.eDBINFO_TABLE_EXPAIN );
				TableDataLoad( eDBINFO_TABLE_INDEX.eDBINFO_TABLE_LEAGUE_TEAM );	// League
				PennantData.GetInstance().m_stSchedule.LoadTable(-1);
				
				SetMixScore();
				SetSingleMission();
				SetLevelUpData();
				SetCardGradeBaseScore();
				SetCardGrade_Info();
				SetLeagueSort();
				SetSocial_VisitTime();
				SetGoldeGlove();
				SetStadiumLevelUpList();
				SetKakao_Invite_List();

				SetMiddlePurpose();
				SetMiddlePurposeData();
				SetMiddlePurposeRewardData();
				SetMiddlePurposeRewardData2();

				SetEquip();

				// These two lists are cleared here because SetPromoCardInfo and SetSetDeckList
				// append to them.
				m_PromoCard.Clear();
				SetPromoCardInfo();
				SetCustom();
				SetCustomEquip();
				SetAttendData();
				m_SetDeckList.Clear();
				SetSetDeckList();												// SetDeck

				SetTutorialTeamArray();
				SetBookYear();

				setVolatilityUseItem();

				// SetUiConcept must run before the new_equip checks below, because they read
				// m_stUiConcept, which is presumably filled here.
				SetUiConcept();
				Set_SingleSkip();

				// The three equipment tables are loaded only when new_equip is 1, and the
				// evolution table only when new_equip2 is 1. Otherwise those tables stay unloaded.
				if (UserInfo.GetInstance ().m_stUiConcept.new_equip == 1) {
					Set_EquipData ();
					Set_EquipPriceData ();
					Set_EquipSetData ();
				}
				if (UserInfo.GetInstance ().m_stUiConcept.new_equip2 == 1) {	
					Set_EquipEvolutionData ();
				}

				// The count and the first 50 year entries are reset so that entries from a failed
				// or shorter file load cannot remain.
				m_nCustomTeamCount = 0;

				int i = 0;
				for( i=0; i<50; i++ ) m_stCustomYear[i].Clear();
				LoadCustomCardYearData();

				// Resets the 1500-entry check and level-max arrays to the character '0', and
				// resets the first 1000 book reward slots to -1.
				for( i=0; i<1500; i++ )
				{
					m_nCheckBat[i] = '0';
					m_nCheckPit[i] = '0';

					batLevelMax[i] = '0';
					pitLevelMax[i] = '0';

					if( i < 1000 )
						m_nBookRewardList[i] = -1;
				}
				m_bLoad = true;
			}
		}
		
		/// <summary>
		/// Reads the mix score thresholds. Each record is 14 bytes: 4 skipped bytes, the int total,
		/// and 6 flag bytes where any non-zero value means visible. Entries are appended in file
		/// order, and GetMixScoreLevel relies on that order.
		/// </summary>
		public void SetMixScore()
		{
			byte[]	readBuffer;						// File I/O를 할 때 사용
			int		arrayIndex = 0;
			
			readBuffer = FileManager.GetInstance().File_Load( "cardMix_scoreProb_C" );
			
			int				readCnt = 0;
			
			short			totCount = 0;
			
			// A null buffer is not checked for here; the count read assumes the file exists.
			totCount = Utility.GetInstance().ByteToShort( readBuffer, arrayIndex );	arrayIndex += 2;
			
			for( readCnt=0; readCnt<totCount; readCnt++ )
			{
				stMIX_SCORE stScore = new stMIX_SCORE();
				stScore.Clear();
				
				arrayIndex += 4;
				stScore.nTotal = Utility.GetInstance().ByteToInt( readBuffer, arrayIndex );	arrayIndex += 4;
				
				stScore.nVisible[0] 	= readBuffer[arrayIndex++] == 0 ? false : true;
				stScore.nVisible[1] 	= readBuffer[arrayIndex++] == 0 ? false : true;
				stScore.nVisible[2] 	= readBuffer[arrayIndex++] == 0 ? false : true;
				stScore.nVisible[3] 	= readBuffer[arrayIndex++] == 0 ? false : true;
				stScore.nVisible[4] 	= readBuffer[arrayIndex++] == 0 ? false : true;
				stScore.nVisible[5]	= readBuffer[arrayIndex++] == 0 ? false : true;
				
				m_MixScore.Add( stScore );
			}

			readBuffer = null;
		}

		/// <summary>
		/// Looks only in the first group of m_CardGradeBaseScore and returns the price of the first
		/// entry whose grade matches. The long price is cast to int, and 0 is returned when no
		/// grade matches.
		/// </summary>
		public int GetMixBaseScore(int _Grade)
		{
			for (int i = 0; i < m_CardGradeBaseScore[0].stCardScore.Count; ++i)
			{
				if (m_CardGradeBaseScore[0].stCardScore[i].nGrade == _Grade)
				{
					return (int)m_CardGradeBaseScore[0].stCardScore[i].nPrice;
				}
			}
			return 0;
		}

		/// <summary>
		/// Returns the visibility flags of the first entry whose nTotal reaches _Total. For
		/// example, with totals 100, 200 and 300: an input of 150 returns the 200 entry, and an
		/// input of 350 finds nothing in the loop and falls back to the 300 entry.
		/// </summary>
		public bool[] GetMixScoreLevel( int _Total )
		{
			// This is a first-match search, so it gives the lowest threshold at or above _Total
			// only if the file lists totals in ascending order.
			for( int i=0; i<m_MixScore.Count; i++ )
			{
				if( m_MixScore[i].nTotal >= _Total )
					return m_MixScore[i].nVisible;
			}
			// If the loop matched nothing, every nTotal is below _Total, so this branch returns
			// the last entry's flags. The stored array itself is returned, so changes by a caller
			// would change the table.
			if( _Total >= m_MixScore[m_MixScore.Count -1].nTotal )
				return m_MixScore[m_MixScore.Count -1].nVisible;

			return new bool[6];
		}

		/// <summary>
		/// Reads the single-mode missions into m_SingleMi. Each record holds an int index, a name
		/// and a description with 1-byte length prefixes, four one-byte fields, an int target, a
		/// one-byte reward type, then an int value and an int count.
		/// </summary>
		public void SetSingleMission()
		{
			byte[]		readBuffer;						// File I/O를 할 때 사용
			int			arrayIndex = 0;
			
			readBuffer = FileManager.GetInstance().File_Load( "single_mission" );
			
			int			i;
			
			short		totCount = 0, strCount = 0;
			
			totCount = Utility.GetInstance().ByteToShort( readBuffer, arrayIndex );	arrayIndex += 2;
			
			for( i=0; i<totCount; i++ )
			{
				stSINGLE_MISSION stSM = new stSINGLE_MISSION();
				stSM.Clear();
				stSM.nIdx = Utility.GetInstance().ByteToInt( readBuffer, arrayIndex );	arrayIndex += 4;

				strCount = readBuffer[arrayIndex++];
				byte[] nameByte =  new byte[strCount];
				System.Buffer.BlockCopy( readBuffer, arrayIndex, nameByte, 0, strCount);
				arrayIndex += strCount;
				stSM.name = Encoding.UTF8.GetString(nameByte);
				
				strCount = readBuffer[arrayIndex++];
				byte[] descByte =  new byte[strCount];
				System.Buffer.BlockCopy( readBuffer, arrayIndex, descByte, 0, strCount);
				arrayIndex += strCount;
				stSM.desc = Encoding.UTF8.GetString(descByte);
				
				stSM.nMissionIdx 	= readBuffer[arrayIndex++];				// 미션 종류
				stSM.nLevel 		= readBuffer[arrayIndex++];				// 레벨(난이도)
				stSM.nInning 		= readBuffer[arrayIndex++];				// 이닝
				// Any non-zero byte counts as a full-count mission.
				stSM.bFullCount = readBuffer[arrayIndex++] == 0 ? false : true;	// 풀카운트 유무
				
				stSM.nTarget = Utility.GetInstance().ByteToInt( readBuffer, arrayIndex );	arrayIndex += 4;

				stSM.nReward = readBuffer[arrayIndex++];
				stSM.nValue = Utility.GetInstance().ByteToInt( readBuffer, arrayIndex ); arrayIndex += 4;
				stSM.nCount = Utility.GetInstance().ByteToInt( readBuffer, arrayIndex );	arrayIndex += 4;

				m_SingleMi.Add( stSM );
			}

			readBuffer = null;
		}

		/// <summary>
		/// Reads 8-byte records, an int index and an int value, into m_stSingleRewardData. It
		/// appends without clearing, so calling it twice duplicates the entries.
		/// </summary>
		public void SetSingleRewardData()
		{
			byte[]		readBuffer;						// File I/O를 할 때 사용
			int			arrayIndex = 0;
			
			readBuffer = FileManager.GetInstance().File_Load( "singleBaseGoldReward" );
			
			int			i;
			
			short		totCount = 0;
			
			totCount = Utility.GetInstance().ByteToShort( readBuffer, arrayIndex );	arrayIndex += 2;
			
			for( i=0; i<totCount; i++ )
			{
				stSINGLE_REWARD_DATA stSRD = new stSINGLE_REWARD_DATA();
				stSRD.Clear();

				stSRD.index = Utility.GetInstance().ByteToInt( readBuffer, arrayIndex );	arrayIndex += 4;
				stSRD.value = Utility.GetInstance().ByteToInt( readBuffer, arrayIndex );	arrayIndex += 4;

				m_stSingleRewardData.Add( stSRD );
			}
			
			readBuffer = null;
		}

		/// <summary>
		/// Same 8-byte index/value layout as the single reward table, appended to
		/// m_stSeasonRewardData without clearing.
		/// </summary>
		public void SetSeasonRewardData()
		{
			byte[]		readBuffer;						// File I/O를 할 때 사용
			int			arrayIndex = 0;
			
			readBuffer = FileManager.GetInstance().File_Load( "leagueBaseGoldReward" );
			
			int			i;
			
			short		totCount = 0;
			
			totCount = Utility.GetInstance().ByteToShort( readBuffer, arrayIndex );	arrayIndex += 2;
			
			for( i=0; i<totCount; i++ )
			{
				stSEASON_REWARD_DATA stSRD = new stSEASON_REWARD_DATA();
				stSRD.Clear();
				
				stSRD.index = Utility.GetInstance().ByteToInt( readBuffer, arrayIndex );	arrayIndex += 4;
				stSRD.value = Utility.GetInstance().ByteToInt( readBuffer, arrayIndex );	arrayIndex += 4;
				
				m_stSeasonRewardData.Add( stSRD );
			}
			
			readBuffer = null;
		}
		// 챌린지 세팅
		public void Set_ChallengeModeWorldData( int _worldindex )
		{
			// Loads one challenge world from the text asset "c_dbfile/challenge_NN", where the
			// world number is padded to two digits, so world 3 reads "challenge_03". It replaces
			// the stage list and builds the per-stage record counts and first-record indexes.
			int arrayIndex = 0;
			int strCount = 0;
			stCHALLENGE stChallenge;
			stChallenge = new stCHALLENGE();
			TextAsset ta = AssetBundleManager.GetInstance().LoadAsset_TextAsset(string.Format("c_dbfile/challenge_{0:00}", _worldindex));
			byte[] readBuffer = ta.bytes;

			
			short totCount = Utility.GetInstance().ByteToShort(readBuffer, arrayIndex); arrayIndex += 2;
			// All three lists are cleared first, so each call replaces the previous world's data
			// instead of adding to it.
			m_ChallengeStageList.Clear();
			m_ChallengePageCount.Clear();
			m_ChallengePageIndex.Clear();

			string posList = "";
			int nTempPage = 0;
			int nStageCount = 0;
			for (int i = 0; i < totCount; i++)
			{
				stChallenge.Clear();
				
				stChallenge.nIdx = Utility.GetInstance().ByteToInt(readBuffer, arrayIndex);
				arrayIndex += 4;
				
				strCount = Utility.GetInstance().ByteToShort(readBuffer, arrayIndex);
				arrayIndex += 2;
				
				// In this table strings use 2-byte length prefixes and are decoded straight from
				// the buffer without a temporary copy.
				stChallenge.name = Encoding.UTF8.GetString(readBuffer, arrayIndex, strCount);
				arrayIndex += strCount;
				
				strCount = Utility.GetInstance().ByteToShort(readBuffer, arrayIndex);
				arrayIndex += 2;
				
				stChallenge.sub = Encoding.UTF8.GetString(readBuffer, arrayIndex, strCount);
				arrayIndex += strCount;

				// The literal two-character sequence backslash-n in the data becomes a real line
				// break.
				stChallenge.sub = stChallenge.sub.Replace("\\n", "\n");
				
				// The record layout depends on the world. World 1 records have no talk order, show
				// order or talk text; the code below must match each world's file.
				if( _worldindex != 1 )
				{
					stChallenge.talk_order = readBuffer[arrayIndex++];
					stChallenge.show_order = readBuffer[arrayIndex++];

					strCount = Utility.GetInstance().ByteToShort(readBuffer, arrayIndex);
					arrayIndex += 2;
					
					stChallenge.talk1 = Encoding.UTF8.GetString(readBuffer, arrayIndex, strCount);
					arrayIndex += strCount;
					stChallenge.talk1 = stChallenge.talk1.Replace("\\n", "\n");
					
					strCount = Utility.GetInstance().ByteToShort(readBuffer, arrayIndex);
					arrayIndex += 2;
					
					stChallenge.talk2 = Encoding.UTF8.GetString(readBuffer, arrayIndex, strCount);
					arrayIndex += strCount;
					stChallenge.talk2 = stChallenge.talk2.Replace("\\n", "\n");
				}
				
				stChallenge.cardindex = Utility.GetInstance().ByteToInt(readBuffer, arrayIndex);
				arrayIndex += 4;
				
				stChallenge.world_idx = readBuffer[arrayIndex++];
				stChallenge.stage = Utility.GetInstance().ByteToShort(readBuffer, arrayIndex);
				arrayIndex += 2;
				
				stChallenge.nType = readBuffer[arrayIndex++];//PVE, PVP, EVENT
				
				stChallenge.time = readBuffer[arrayIndex++];
				
				stChallenge.myScore = readBuffer[arrayIndex++];
				stChallenge.aiScore = readBuffer[arrayIndex++];
				
				stChallenge.runnerIdx = readBuffer[arrayIndex++];
				stChallenge.runner = readBuffer[arrayIndex++];
				
				stChallenge.strikeCount = readBuffer[arrayIndex++];
				stChallenge.ballCount = readBuffer[arrayIndex++];
				stChallenge.outCount = readBuffer[arrayIndex++];
				
				stChallenge.lineup = Utility.GetInstance().ByteToInt(readBuffer, arrayIndex);
				arrayIndex += 4;
				
				stChallenge.homeaway = readBuffer[arrayIndex++];
				
				stChallenge.battle_idx = Utility.GetInstance().ByteToShort(readBuffer, arrayIndex);
				arrayIndex += 2;
				
				// Three mission slots of 5 bytes each (a target byte and an int value), followed
				// by three reward slots of 7 bytes each (a type byte, an int value and a short
				// count).
				for (int j = 0; j < 3; j++)
				{
					stChallenge.mission_target[j] = readBuffer[arrayIndex++];
					
					stChallenge.mission_value[j] =	Utility.GetInstance().ByteToInt(readBuffer, arrayIndex);
					arrayIndex += 4;
				}
				
				for (int j = 0; j < 3; j++)
				{
					stChallenge.reward_type[j] = readBuffer[arrayIndex++];
					stChallenge.reward_value[j] = Utility.GetInstance().ByteToInt(readBuffer, arrayIndex);
					arrayIndex += 4;
					
					stChallenge.reward_count[j] = Utility.GetInstance().ByteToShort(readBuffer, arrayIndex);
					arrayIndex += 2;
				}

				stChallenge.boss_type = readBuffer[arrayIndex++];
				stChallenge.bat_count = readBuffer[arrayIndex++];
				
				strCount = Utility.GetInstance().ByteToShort(readBuffer, arrayIndex);
				arrayIndex += 2;
				
				posList = Encoding.UTF8.GetString(readBuffer, arrayIndex, strCount);
				arrayIndex += strCount;
				
				// The position is stored as the text "x,y,z", read with the invariant culture.
				string[] pos = posList.Split(',');
				System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.InvariantCulture;
				stChallenge.pos = new Vector3(float.Parse(pos[0], ci), float.Parse(pos[1], ci), float.Parse(pos[2], ci));

				// World 5 records carry one extra difficulty byte after get_cash; for other worlds
				// the record ends here.
				stChallenge.get_cash = Utility.GetInstance().ByteToShort( readBuffer, arrayIndex );	arrayIndex += 2;

				if( _worldindex == 5 )
				{
					stChallenge.difficulty = readBuffer[arrayIndex++];
				}
				
				// Record order in the file matters. Stage grouping below assumes records of the
				// same stage are next to each other.
				m_ChallengeStageList.Add(stChallenge);
				
				//Stage Count, Summary Ui List
				if (nTempPage == stChallenge.stage)
				{
					// Same stage as the previous record, so the running count grows. The count for
					// the last stage is flushed only when the final record is reached.
					++nStageCount;
					
					if (i == totCount - 1)
					{
						m_ChallengePageCount.Add(nStageCount);
					}
				}
				else
				{
					// A new stage closes the previous stage's count, except at the start, where
					// nTempPage is still 0. Trace for stages 1, 1, 2: the counts become [2, 1] and
					// the page indexes become [0, 2].
					if (nTempPage > 0)
					{
						m_ChallengePageCount.Add(nStageCount);
					}

					nStageCount = 1;
					nTempPage = stChallenge.stage;
					m_ChallengePageIndex.Add(i);

					if (i == totCount - 1)
					{
						m_ChallengePageCount.Add(nStageCount);
					}
				}
			}

			readBuffer = null;
		}
		// 챌린지 스테이지의 index를 참조하여 stChallenge 배열의 몇번쨰 항목인지 알려준다
		public int Get_PlayerDataArrayIndex( int _stageindex )
		{
			// 챌린지 월드 스테이지가 일치하는 스테이지를 찾아 서버에 보낼 데이터 배열에 번호를 설정한다.
			int Return = 0;
			
			// Searches the singleton's stage list rather than this instance's list. It returns 0
			// when no nIdx matches, which looks the same as a match on the first stage.
			for (int i = 0; i < GetInstance().m_ChallengeStageList.Count; ++i)
			{
				if (_stageindex == GetInstance().m_ChallengeStageList[i].nIdx)
				{
					Return = i;
					
					break;
				}
			}
			
			return Return;
		}
		
		/// <summary>
		/// Reads the level-up table. Each row has an int index, reward, grade and level bytes, and
		/// a value stored as decimal text. The reward byte decides which list the row goes to.
		/// </summary>
		public void SetLevelUpData()
		{
			byte[]		readBuffer;						// File I/O를 할 때 사용
			int			arrayIndex = 0;
			
			readBuffer = FileManager.GetInstance().File_Load( "levelUp_scoreProb" );
			
			int			i;
			
			int index = 0;
			int reward = 0;
			int grade = 0;
			int level = 0;
			short strCount = 0;
			long value = 0;
			
			short totCount = 0;
			
			totCount = Utility.GetInstance().ByteToShort( readBuffer, arrayIndex );	arrayIndex += 2;
			
			for( i=0; i<totCount; i++ )
			{
				index = Utility.GetInstance().ByteToInt( readBuffer, arrayIndex );arrayIndex += 4;
				reward = readBuffer[arrayIndex++];
				grade = readBuffer[arrayIndex++];
				level = readBuffer[arrayIndex++];
				
				// The experience value is stored as a length-prefixed UTF-8 number string and
				// parsed with long.Parse, so non-numeric text throws.
				strCount = readBuffer[arrayIndex++];
				byte[] valueByte =  new byte[strCount];
				System.Buffer.BlockCopy( readBuffer, arrayIndex, valueByte, 0, strCount);
				arrayIndex += strCount;
				value = long.Parse(Encoding.UTF8.GetString(valueByte));

				// Rows with reward 0 go to m_LevelDataList and keep their index. All other rows go
				// to m_LevelDataList2 without the index, and only that list is searched by
				// GetLevelUpDataValue.
				if (reward == 0)
				{
					stLevelUpData stLevel = new stLevelUpData();
					stLevel.Clear();
					stLevel.idx = index;
					stLevel.grade = grade;
					stLevel.level = level;
					stLevel.exp = value;
					
					m_LevelDataList.Add( stLevel );
				}
				else
				{
					stLevelUpData2 stLevel = new stLevelUpData2();
					stLevel.Clear();

					stLevel.grade = grade;
					stLevel.level = level;
					stLevel.exp = value;
					
					m_LevelDataList2.Add( stLevel );
				}
			}

			readBuffer = null;
		}


		/// <summary>
		/// Returns the exp of the first m_LevelDataList2 row that matches both grade and level, or
		/// 0 when there is none. Rows with reward 0 are never considered.
		/// </summary>
		public long GetLevelUpDataValue( eCARD_GRADE _grade, int _level )
		{
			long res = 0;
			for( int i=0; i<m_LevelDataList2.Count; i++ )
			{
				if( m_LevelDataList2[i].grade == (int)_grade )
				{
					if( m_LevelDataList2[i].level == _level )
					{
						res = m_LevelDataList2[i].exp;
						break;
					}
				}
			}
			
			return res;
		}

		/// <summary>
		/// Groups the base-score records by their type byte. Each change of type starts a new group
		/// in m_CardGradeBaseScore.
		/// </summary>
		public void SetCardGradeBaseScore()
		{
			byte[] readBuffer;				
			int arrayIndex = 0;
			
			readBuffer = FileManager.GetInstance().File_Load( "cardGrade_baseScore" );
			
			int i;
			short totCount = 0, strCount = 0;
			
			totCount = Utility.GetInstance().ByteToShort( readBuffer, arrayIndex );	arrayIndex += 2;
			
			// Cleared first, so reloading does not leave old groups in front of the new ones.
			m_CardGradeBaseScore.Clear();
			int nTypePre = -1;
			int nTypeCur = 0;
			
			for( i=0; i<totCount; i++ )
			{
				// Each record starts with 4 skipped bytes and then the type byte.
				arrayIndex += 4;	
				nTypeCur = readBuffer[arrayIndex++];
				
				// The new group is appended and then addressed as m_CardGradeBaseScore[nTypePre],
				// so type values must run 0, 1, 2 and so on in file order. For example, types 0,
				// 0, 1 fill groups 0 and 1.
				if( nTypePre != nTypeCur )
				{
					nTypePre = nTypeCur;
					
					stCardGradebaseScore stCardGrade = new stCardGradebaseScore();
					stCardGrade.Clear();
				
					m_CardGradeBaseScore.Add( stCardGrade );
					
					stCardGradebaseScore.stCardBaseScore stCardScore = new stCardGradebaseScore.stCardBaseScore();
					stCardScore.Clear();
					
					stCardScore.nGrade = readBuffer[arrayIndex++];

					strCount = readBuffer[arrayIndex++];
					byte[] nameByte =  new byte[strCount];
					System.Buffer.BlockCopy( readBuffer, arrayIndex, nameByte, 0, strCount);
					arrayIndex += strCount;
					stCardScore.nPrice = long.Parse(Encoding.UTF8.GetString(nameByte));
					
					stCardScore.nAddPur = Utility.GetInstance().ByteToInt( readBuffer, arrayIndex );	arrayIndex += 4;
					
					// Both branches parse the same fields: a grade byte, a price stored as decimal
					// text parsed to long, and an int nAddPur. They differ only in whether a new
					// group was created first.
					m_CardGradeBaseScore[nTypePre].stCardScore.Add( stCardScore );
				}
				else
				{
					stCardGradebaseScore.stCardBaseScore stCardScore = new stCardGradebaseScore.stCardBaseScore();
					stCardScore.Clear();
					
					stCardScore.nGrade = readBuffer[arrayIndex++];

					strCount = readBuffer[arrayIndex++];
					byte[] nameByte =  new byte[strCount];
					System.Buffer.BlockCopy( readBuffer, arrayIndex, nameByte, 0, strCount);
					arrayIndex += strCount;
					stCardScore.nPrice = long.Parse(Encoding.UTF8.GetString(nameByte));
					
					stCardScore.nAddPur = Utility.GetInstance().ByteToInt( readBuffer, arrayIndex );	arrayIndex += 4;
					
					m_CardGradeBaseScore[nTypePre].stCardScore.Add( stCardScore );
				}
			}

			readBuffer = null;
		}

		/// <summary>
		/// Reads the card grade info into m_CardGrade_info, which is cleared first. Only grade and
		/// matCnt are kept from each record.
		/// </summary>
		public void SetCardGrade_Info()
		{
			byte[] readBuffer;				
			int arrayIndex = 0;
			
			readBuffer = FileManager.GetInstance().File_Load( "cardGrade_info" );
			
			int i;
			short totCount = 0, strCount = 0;
			
			totCount = Utility.GetInstance().ByteToShort( readBuffer, arrayIndex );	arrayIndex += 2;
			
			m_CardGrade_info.Clear();

			for( i=0; i<totCount; i++ )
			{
				stCardGrade_Info stCardGrade = new stCardGrade_Info();
				// Each record starts with 4 skipped bytes; then come two length-prefixed strings
				// that are copied but never decoded or stored.
				arrayIndex += 4;
				
				strCount = readBuffer[arrayIndex++];
				byte[] nameByte =  new byte[strCount];
				System.Buffer.BlockCopy( readBuffer, arrayIndex, nameByte, 0, strCount);
				arrayIndex += strCount;
				
				strCount = readBuffer[arrayIndex++];
				byte[] showByte =  new byte[strCount];
				System.Buffer.BlockCopy( readBuffer, arrayIndex, showByte, 0, strCount);
				arrayIndex += strCount;

				// Two bytes are skipped before grade, and one more byte after matCnt, to reach the
				// next record.
				arrayIndex += 2;
				
				
				stCardGrade.grade = readBuffer[arrayIndex++];
				stCardGrade.matCnt = readBuffer[arrayIndex++];
				arrayIndex++;
				
				m_CardGrade_info.Add( stCardGrade );
			}
			
			readBuffer = null;
		}
		
		// 시상식 유리한 거 찾는 리스트
		public void SetLeagueSort()
		{
			// Reads 10-byte records into m_LeagueSortList: an int index, then three shorts for
			// degrade, keep and grade-up. It appends without clearing.
			byte[]		readBuffer;						// File I/O를 할 때 사용
			int			arrayIndex = 0;

			readBuffer = FileManager.GetInstance().File_Load( "league sort" );
			
			int			i;
			short		totCount = 0;

			totCount = Utility.GetInstance().ByteToShort( readBuffer, arrayIndex );	arrayIndex += 2;
			
			for( i=0; i<totCount; i++ )
			{
				stLEAGUE_SORT stSort = new stLEAGUE_SORT();
				stSort.Clear();
				
				stSort.nIdx = Utility.GetInstance().ByteToInt( readBuffer, arrayIndex ); arrayIndex += 4;
				stSort.nDegrade = Utility.GetInstance().ByteToShort( readBuffer, arrayIndex ); arrayIndex += 2;
				stSort.nKeep = Utility.GetInstance().ByteToShort( readBuffer, arrayIndex ); arrayIndex += 2;
				stSort.nGradeUp = Utility.GetInstance().ByteToShort( readBuffer, arrayIndex ); arrayIndex += 2;
				
				m_LeagueSortList.Add( stSort );
			}
			
			readBuffer = null;
		}
		
		// 사회적 방문시간 리스트
		public void SetSocial_VisitTime()
		{
			// Reads 7-byte records into m_stSocial_VisitTimeList: an int index, a level byte and a
			// short time. The time is stored as a whole number even though the field is named
			// fTime.
			byte[]		readBuffer;						// File I/O를 할 때 사용
			int			arrayIndex = 0;
			
			readBuffer = FileManager.GetInstance().File_Load( "Social_VisitTime" );
			
			int			i;
			
			short		totCount = 0;
			
			totCount = Utility.GetInstance().ByteToShort( readBuffer, arrayIndex );	arrayIndex += 2;
			
			for( i=0; i<totCount; i++ )
			{
				stSocial_VisitTime stSVT = new stSocial_VisitTime();
				stSVT.Clear();
				
				stSVT.nIdx = Utility.GetInstance().ByteToInt( readBuffer, arrayIndex ); arrayIndex += 4;
				stSVT.nLevel = readBuffer[arrayIndex++];
				stSVT.fTime = Utility.GetInstance().ByteToShort( readBuffer, arrayIndex ); arrayIndex += 2;
				
				m_stSocial_VisitTimeList.Add( stSVT );
			}

			readBuffer = null;
		}
		
		// 골든글러브 리스트
		public void SetGoldeGlove()
		{
			// Fills a single reward-list object and adds it once to m_GoldenGloveList, so each
			// call adds exactly one entry however many records the file holds.
			byte[]		readBuffer;						// File I/O를 할 때 사용
			int			arrayIndex = 0;
			
			readBuffer = FileManager.GetInstance().File_Load( "golden_glove" );
			
			int			i;
			
			short		totCount = 0;
			
			totCount = Utility.GetInstance().ByteToShort( readBuffer, arrayIndex );	

			arrayIndex += 2;

			// Records are written by position into stGoldenGloveReward, which must have room for
			// totCount entries after Clear.
			ST_GOLDENGLOVE_REWARD_LIST stGoldenGlove = new ST_GOLDENGLOVE_REWARD_LIST();
			stGoldenGlove.Clear();
			
			for( i=0; i<totCount; i++ )
			{
				// Each record is 13 bytes: an int index, difficulty, needed-inning and type bytes,
				// an int value and a short count.
				stGoldenGlove.stGoldenGloveReward[i].nIndex = Utility.GetInstance().ByteToInt( readBuffer, arrayIndex ); 
				arrayIndex += 4;
				stGoldenGlove.stGoldenGloveReward[i].ndifficulty = readBuffer[arrayIndex++];
				stGoldenGlove.stGoldenGloveReward[i].nNeedInning = readBuffer[arrayIndex++];
				stGoldenGlove.stGoldenGloveReward[i].nType = readBuffer[arrayIndex++];//nReward
				stGoldenGlove.stGoldenGloveReward[i].nValue = Utility.GetInstance().ByteToInt( readBuffer, arrayIndex ); 
				arrayIndex += 4;
				stGoldenGlove.stGoldenGloveReward[i].nCount = Utility.GetInstance().ByteToShort( readBuffer, arrayIndex ); 
				arrayIndex += 2;
			}
			
			m_GoldenGloveList.Add( stGoldenGlove );
			readBuffer = null;
		}


		/// <summary>
		/// Reads the equipment item table and appends each item to m_stAllEquipList without
		/// clearing it first.
		/// </summary>
		public void SetEquip()
		{
			//장비 아이템
			byte[]		readBuffer;		// File I/O를 할 때 사용
			int			arrayIndex = 0;
			
			readBuffer = FileManager.GetInstance().File_Load( "equipItem" );
			
			int			i;
			short		totCount = 0;
			short		strCount = 0;

			totCount = Utility.GetInstance().ByteToShort( readBuffer, arrayIndex ); arrayIndex += 2;
			
			for( i=0; i<totCount; i++ )
			{
				ST_EQUIP_LIST stList = new ST_EQUIP_LIST();
				stList.Clear();

				stList.nIndex = Utility.GetInstance().ByteToInt( readBuffer, arrayIndex ); arrayIndex += 4;
				stList.nResource = Utility.GetInstance().ByteToInt( readBuffer, arrayIndex ); arrayIndex += 4;
				stList.nParts = readBuffer[arrayIndex++];
				stList.nGrade = readBuffer[arrayIndex++];

				// Name and description use 1-byte length prefixes, so each can be at most 255
				// bytes.
				strCount = readBuffer[arrayIndex++];
				byte[] nameByte =  new byte[strCount];
				System.Buffer.BlockCopy( readBuffer, arrayIndex, nameByte, 0, strCount);
				arrayIndex += strCount;
				stList.strName = Encoding.UTF8.GetString(nameByte);

				strCount = readBuffer[arrayIndex++];
				byte[] descByte =  new byte[strCount];
				System.Buffer.BlockCopy( readBuffer, arrayIndex, descByte, 0, strCount);
				arrayIndex += strCount;
				stList.strDesc = Encoding.UTF8.GetString(descByte);

				//ability
				stList.nAbilityType[0] = readBuffer[arrayIndex++];
				// Three ability pairs follow, each a type byte and a value byte, so ability values
				// range from 0 to 255.
				stList.nAbilityValue[0] = readBuffer[arrayIndex++];
				stList.nAbilityType[1] = readBuffer[arrayIndex++];
				stList.nAbilityValue[1] = readBuffer[arrayIndex++];
				stList.nAbilityType[2] = readBuffer[arrayIndex++];
				stList.nAbilityValue[2] = readBuffer[arrayIndex++];
				
				stList.nAddGrade = readBuffer[arrayIndex++];
				stList.nAddAbilityType = readBuffer[arrayIndex++];
				stList.nAddAbility = readBuffer[arrayIndex++];

				// Two bytes between the add-ability fields and the price type are skipped without
				// being read.
				arrayIndex ++;
				arrayIndex ++;

				// The price type is a byte, the price a 4-byte int, and the enchant value the last
				// byte of the record.
				stList.nPriceType = readBuffer[arrayIndex++];
				stList.nPrice = Utility.GetInstance().ByteToInt( readBuffer, arrayIndex ); arrayIndex += 4;
				stList.nEnchant = readBuffer[arrayIndex++];

				m_stAllEquipList.Add( stList );
			}
			
			readBuffer = null;
		}		
	}
}
