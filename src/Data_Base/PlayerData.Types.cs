/*
 * Extends PlayerData with nested table and record structs, each with a Clear that resets fields to
 * sentinel values and allocates fixed-size arrays. It also adds methods over the owned-card array
 * m_stHavePlayer, the lineup tables of GetMyLeagueTeam, equipment lists, an event text asset and
 * upgrade-failure counters. The owned-card lookups scan up to the user's slot count and return -1
 * or a cleared copy on a miss, and deletion compacts the array so used entries stay contiguous
 * from index 0. CopyBufferList takes a snapshot that CopyBatterList later writes back, so the two
 * must be called in that order. initUpgradeFailValue has to run before the indexed failure getters
 * and setters that use the arrays it allocates, and the club manager is created on first request.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

namespace Data_Base
{
    public partial class PlayerData
    {
        // 페이스북 업적 달성 데이터
        public struct stFacebookUserData
        {
            public int nHasPoint;					// 수령한 포인트
            public int nMaxPoint;					// 수령할 수 있는 포인트

            public int nInvitedCount;				// 초대한 친구 카운트

            public string[] strGoal;                // 설정된 목표
            public int[] nGoalRewardPoint;          // 설정된 목표 보상

            /// <summary>
            /// Arrays that already exist are kept and overwritten in place, so any struct copy
            /// sharing them also sees the reset. Only the first three entries are written, whatever
            /// the array length.
            /// </summary>
            public void Clear()
            {
                nHasPoint = nMaxPoint = 0;

                nInvitedCount = 0;                
                
                if (strGoal == null) strGoal = new string[3];
                strGoal[0] = strGoal[1] = strGoal[2] = "Goal";

                if (nGoalRewardPoint == null) nGoalRewardPoint = new int[3];
                nGoalRewardPoint[0] = nGoalRewardPoint[1] = nGoalRewardPoint[2] = 10;
            }
        }

        // 이벤트 카드
        public struct stEVENT_CARD_DATA
        {
            public int eventType;					// 1 : 포인트카드 지급 , 2 : 포인트 얻는 찬스 UP , 3 : 특정 포인트 얻는 찬스UP , 4 : 강화재료 지급 , 5 : 특정 강화재료 필요 점수 감소
            public int eventGroup;					// 이벤트 현재 선택
            public int sort;                        // 이벤트 정렬
            public float eventPersent;              // 주어진 확률 , 지급되는 양 , 여기선 찬스가 추가된만큼 더 추가
            public string eventDesc;				// 설명
            public int tableIndex;                  // 테이블 인덱스
            public int group;                       // 테이블 그룹
            public int targetIndex;                 // 타겟 인덱스 , SeeResult때 설정됨
            public int time;                        // 남은 시간 , SeeResult때 설정됨

            /// <summary>
            /// sort becomes -1, while every other numeric field becomes 0.
            /// </summary>
            public void Clear()
            {
                eventType = 0;
                eventGroup = 0;
                eventPersent = 0.0f;
                eventDesc = string.Empty;

                tableIndex = 0;
                group = 0;
                targetIndex = 0;
                time = 0;
                sort = -1;
            }
        }

        // 구장 업그레이드 테이블 - 테이블
        public struct stSTADIUM_LEVELUP
        {
            public int level;
            public int price;			// 가격

            public void Clear()
            {
                level = -1;
                price = 0;
            }
        }

        // 카카오 초대 체크 데이터
        public struct stKAKAO_INVITE_DATA
        {
            public int tableNumber;
            public int count;
            public int type;
            public int index;
            public string title;
            public string desc;

            public void Clear()
            {
                tableNumber = -1;
                count = -1;
                type = -1;
                index = -1;
                title = string.Empty;
                desc = string.Empty;
            }
        }

        // 리그 보상 - 테이블
        public struct stTABLE_LEAGUE_REWARD
        {
            /// <summary>
            /// The six arrays are parallel: row i of the table is type[i], index[i], count[i],
            /// rankType[i], min[i] and max[i].
            /// </summary>
            public int[] type;
            public int[] index;
            public int[] count;
            public int[] rankType;
            public int[] min;
            public int[] max;

            /// <summary>
            /// Number of rows in use out of the 25 that Clear allocates; Clear sets it to 0 and
            /// marks every row with -1.
            /// </summary>
            public int length;

            public void Clear()
            {
                type = new int[25];
                index = new int[25];
                count = new int[25];
                rankType = new int[25];
                min = new int[25];
                max = new int[25];

                for (int i = 0; i < type.Length; ++i)
                {
                    type[i] = -1;
                    index[i] = -1;
                    count[i] = -1;
                    rankType[i] = -1;
                    min[i] = -1;
                    max[i] = -1;
                }

                length = 0;
            }
        }

        // 싱글 보상
        public struct stSINGLE_REWARD_DATA
        {
            public int index;
            public int type;
            public int value;

            public void Clear()
            {
                index = -1;
                type = -1;
                value = -1;
            }
        }

        // 시즌 보상
        public struct stSEASON_REWARD_DATA
        {
            public int index;
            public int type;
            public int value;

            public void Clear()
            {
                index = -1;
                type = -1;
                value = -1;
            }
        }

        public struct stCustomData
        {
            public int m_nTeamIdx;
            public int m_nSort;

            public void Clear()
            {
                m_nTeamIdx = -1;
                m_nSort = -1;
            }
        }

        public struct stAttendData
        {
            public string[] strRetryName;
            public int[] nRetry_idx;
            public int[] nRetry_type;
            public int nAtdIdx;

            /// <summary>
            /// Allocates three parallel seven-entry arrays and gives each row an empty name and -1
            /// for its index and type.
            /// </summary>
            public void Clear()
            {
                strRetryName = new string[7];
                nRetry_idx = new int[7];
                nRetry_type = new int[7];

                for (int i = 0; i < nRetry_idx.Length; ++i)
                {
                    strRetryName[i] = string.Empty;
                    nRetry_idx[i] = -1;
                    nRetry_type[i] = -1;
                }

                nAtdIdx = -1;
            }
        }

        // 유니폼 정보
        public struct stSetDeckUniform
        {
            public bool bExists;
            public Network_Web.Net_Data.ST_EQUIP_HAVE_LIST info;

            public void Clear()
            {
                bExists = false;
                info = new Network_Web.Net_Data.ST_EQUIP_HAVE_LIST();
            }
        }


        /// <summary>
        /// Removes one owned card and keeps the used entries packed: every entry after the found
        /// slot moves down one place, the last used slot is cleared and count drops by one. Example
        /// with count 5 and the card at index 1: entries 2, 3 and 4 move to 1, 2 and 3, slot 4 is
        /// cleared and count becomes 4. If no slot matches both serial and type, nothing changes
        /// and no log is sent.
        /// </summary>
        public void DB_Delete_HavePlayer(long nSerialIdx, int nType)
        {
            int index = DB_Get_HavePlayerSlotIndex_FindToSerialIndex(nSerialIdx, nType);
            int size = m_stHavePlayer.count - 1;
            if (index >= 0)
            {
                // Sends the card's idx before the entry is cleared; moving this call below the
                // Clear would send -1.
                Network_Web.FenreToLogo.GetInstance().SendLogData_0108_0100(m_stHavePlayer.m_HPInfo[index].idx, false);

                m_stHavePlayer.m_HPInfo[index].Clear();
                for (int i = index; i < size; i++)
                {
                    m_stHavePlayer.m_HPInfo[i].Clear();
                    // The assignment copies the struct together with references to its arrays, so
                    // for a moment two slots share arrays; the Clear of slot size below gives the
                    // vacated slot new arrays.
                    m_stHavePlayer.m_HPInfo[i] = m_stHavePlayer.m_HPInfo[i + 1];
                }
                // size is count - 1, the last used slot, which after the shift holds a duplicate
                // of the entry before it.
                m_stHavePlayer.m_HPInfo[size].Clear();
                m_stHavePlayer.count--;    
            }
        }
        /// <summary>
        /// Linear scan of the first nSlot entries from the user info, not of count, matching both
        /// type and serial. Returns the first matching index or -1, and the array must hold at
        /// least nSlot entries.
        /// </summary>
        public int DB_Get_HavePlayerSlotIndex_FindToSerialIndex(long nSerialIdx, int nType)
        {
            for (int i = 0; i < UserInfo.GetInstance().m_stUserInfo.nSlot; i++)
            {
                if (m_stHavePlayer.m_HPInfo[i].type == nType
                    && m_stHavePlayer.m_HPInfo[i].serial_idx == nSerialIdx)
                    return i;
            }
            return -1;
        }
        /// <summary>
        /// Same scan as DB_Get_HavePlayerSlotIndex_FindToSerialIndex, but it returns a copy of the
        /// entry, so edits to the result do not reach m_stHavePlayer. On a miss it returns a
        /// freshly cleared struct whose type and idx are -1.
        /// </summary>
        public HavePlayerInfo DB_Get_HavePlayerData_FindToSerialIndex(long nSerialIdx, int nType)
        {
            for (int i = 0; i < UserInfo.GetInstance().m_stUserInfo.nSlot; i++)
            {
                if (m_stHavePlayer.m_HPInfo[i].type == nType
                    && m_stHavePlayer.m_HPInfo[i].serial_idx == nSerialIdx)
                    return m_stHavePlayer.m_HPInfo[i];
            }
            HavePlayerInfo stHP = new HavePlayerInfo();
            stHP.Clear();
            return stHP;
        }

        /// <summary>
        /// Sets the button label from GetSetDeckName, then picks a background sprite from the index
        /// range and the team and year arguments, starting from the null background.
        /// </summary>
        public void CreateSetDeckBox(UISprite _btn, int _index, int _team, int _year, int type = 0)
        {
            string name = "common_SD_null_bg";
            UILabel _label = ObjectTools.findChild<UILabel>(_btn.gameObject, "Label");
            _label.text = GetSetDeckName(_index, type);
                
            // Ranges are tested from the top down. Indexes from 400 to 599 get the staff
            // background. Other positive indexes, except 325 and 1000 to 1699, go on to the team
            // and year checks. Zero, negatives, 325 and 1000 to 1699 keep the null background.
            if (_index >= 500 && _index < 600)
                name = "common_SD_staff_bg";
            else if (_index >= 400 && _index < 500)
                name = "common_SD_staff_bg";
            else if (_index > 0
                && !(_index == 325 || (_index >= 1000 && _index < 1500) || (_index >= 1500 && _index <= 1599) || (_index >= 1600 && _index <= 1699)))
            {
                // Example: _index 120 with _team 1 gives common_SD_team_bg when _year is 1 and
                // common_SD_allstar_bg when _year is 0. With _team 0, only a _year of at least 1
                // changes the sprite.
                if (_team >= 1)
                {
                    if (_year >= 1)
                        name = "common_SD_team_bg";
                    else
                        name = "common_SD_allstar_bg";
                }
                else
                {
                    if (_year >= 1)
                        name = "common_SD_kbo_bg";
                }
            }

            if (name.Equals(string.Empty))
            {
                _btn.alpha = 0.0f;
            }
            else
            {
                _btn.alpha = 1.0f;
                _btn.spriteName = name;
            }
        }   

        /// <summary>
        /// For card battle, home run battle and team league matches, the rival team is used when
        /// both its batter and pitcher counts are nonzero. Every other match type, and a rival team
        /// with either count at zero, falls back to m_SingleTeam at the menu director's m_cpuTeam
        /// index.
        /// </summary>
        public TeamInfo GetAITeam()
        {
            EnumList.MATCH_TYPE t = 
                GameManager.MatchManager.GetInstance().matchInfo.type;

            switch( t )
            {
                case EnumList.MATCH_TYPE.CARDBATTLE:
                case EnumList.MATCH_TYPE.HOMERUN_BATTLE:
                case EnumList.MATCH_TYPE.PVPTEAMLEAGUE:
                    if( m_RivalTeam.BatterCount != 0 && m_RivalTeam.PitcherCount != 0 )
                        return m_RivalTeam;
                    break;

            }
            return m_SingleTeam[ Director.MenuDirector.GetInstance().m_cpuTeam ];
             
        }

        public TeamInfo GetOtherTeam( bool _other )
        {
            if( _other )
                return m_OtherTeam;
            else
                return m_RivalTeam;
        }
        
        /// <summary>
        /// Snapshots the first 15 batters of the league team and all HAVEPLAYER_MAX owned-card
        /// entries for CopyBatterList to restore. BatterInfo is a reference type, so the batter
        /// snapshot holds the same objects and restores which object sits in which slot, not their
        /// field values. HavePlayerInfo is a struct, so its scalar fields are copied while its
        /// arrays stay shared.
        /// </summary>
        public void CopyBufferList()
        {
            // Clearing the old snapshot before dropping it also empties it for anything else still
            // holding that array.
            if (m_tblBI_copy != null)
            {
                System.Array.Clear(m_tblBI_copy, 0, 15);
                m_tblBI_copy = null;
            }

            if (m_haveBI_copy != null)
            {
                System.Array.Clear(m_haveBI_copy, 0, Data_Base.Database.HAVEPLAYER_MAX);
                m_haveBI_copy = null;
            }

            // Fresh arrays are made on each call, so the snapshot never aliases the live table
            // arrays themselves.
            m_tblBI_copy = new BatterInfo[15];
            System.Array.Copy(GetMyLeagueTeam().m_tblBI, 0, m_tblBI_copy, 0, 15);

            m_haveBI_copy = new HavePlayerInfo[Data_Base.Database.HAVEPLAYER_MAX];
            System.Array.Copy(m_stHavePlayer.m_HPInfo, 0, m_haveBI_copy, 0, Data_Base.Database.HAVEPLAYER_MAX);
        }
        
        /// <summary>
        /// Writes the snapshot from CopyBufferList back into the league team and the owned-card
        /// array. Without an earlier CopyBufferList the copies are null and Array.Copy throws
        /// ArgumentNullException.
        /// </summary>
        public void CopyBatterList()
        {
            System.Array.Copy(m_tblBI_copy, 0, GetMyLeagueTeam().m_tblBI, 0, 15);
            System.Array.Copy(m_haveBI_copy, 0, m_stHavePlayer.m_HPInfo, 0, Data_Base.Database.HAVEPLAYER_MAX);
            // Links each restored batter to the league team again.
            for (int i = 0; i < 15; ++i)
                GetMyLeagueTeam().m_tblBI[i].setTeamInfo(GetMyLeagueTeam());
        }
        
        /// <summary>
        /// Counts cards of one grade across the league team's fixed tables (15 batters, 10
        /// pitchers, 6 staff, 1 cheer) and the first count owned cards. An owned card's grade comes
        /// from looking up its idx in the matching table. Example: two lineup batters and one owned
        /// pitcher of grade 3 give 3 for _grade 3.
        /// </summary>
        public int GetGradeCount(int _grade)
        {
            int _count = 0;
            int loop = 0;

            TeamInfo DBH = GetMyLeagueTeam();

            for (loop = 0; loop < 15; loop++)
            {
                if (DBH.m_tblBI[loop].grade == _grade)
                    _count++;
            }

            for (loop = 0; loop < 10; loop++)
            {
                if (DBH.m_tblPI[loop].grade == _grade)
                    _count++;
            }

            for (loop = 0; loop < 6; loop++)
            {
                if (DBH.m_tblSI[loop].grade == _grade)
                    _count++;
            }

            for (loop = 0; loop < 1; loop++)
            {
                if (DBH.m_tblCI[loop].grade == _grade)
                    _count++;
            }

            // Stops at count, whereas the serial-index searches above scan up to the user's nSlot.
            for (loop = 0; loop < m_stHavePlayer.count; loop++)
            {
                if (m_stHavePlayer.m_HPInfo[loop].type == (int)EnumList.SELECT_TYPE.BATTER)
                {
                    if (GetBatterByIndex(m_stHavePlayer.m_HPInfo[loop].idx).grade == _grade)
                        _count++;
                }
                else if (m_stHavePlayer.m_HPInfo[loop].type == (int)EnumList.SELECT_TYPE.PITCHER)
                {
                    if (GetPitcherByIndex(m_stHavePlayer.m_HPInfo[loop].idx).grade == _grade)
                        _count++;
                }
                else if (m_stHavePlayer.m_HPInfo[loop].type == (int)EnumList.BASE_TYPE.STAFF)
                {
                    if (GetStaffByIndex(m_stHavePlayer.m_HPInfo[loop].idx).grade == _grade)
                        _count++;
                }
                else
                {
                    // Any type other than the three tested above, including the -1 of a cleared
                    // entry, is looked up as a cheer card.
                    if (GetCheerByIndex(m_stHavePlayer.m_HPInfo[loop].idx).grade == _grade)
                        _count++;
                }
            }

            return _count;
        }

        /// <summary>
        /// 보유 장비 개수를 체크합니다.
        /// </summary>
        public int GetGradeEquipCount(int _grade)
        {
            // Each entry whose nGrade equals _grade adds one; an empty equipment list gives 0.
            int nCount = 0;

            for (int i = 0; i < Network_Web.Net_Data.GetInstance().m_stEquipHaveList.Count; ++i)
            {
                if (Network_Web.Net_Data.GetInstance().m_stEquipHaveList[i].nGrade == _grade)
                    ++nCount;
            }

            return nCount;
        }

        /// <summary>
        /// 인덱스에 맞춰 선수의 이름을 리턴한다.
        /// </summary>
        public string GetPlayerCardName(int index)
        {
            string strName = string.Empty;

            // Thresholds are tested from the highest down with strict comparisons. 910001 and
            // above gives the cheer name alone, 800001 to 910000 a cheer name prefixed with its
            // year, and 700001 to 800000 a staff name with its year. 200001 to 700000 gives a
            // batter name, and anything up to 200000, zero and negatives included, a pitcher name.
            // Example: 750000 gives the staff year directly followed by the name, with no
            // separator.
            if (index > 910000)     // 치어
            {
                Data_Base.CheerInfo cheer = PlayerData.GetInstance().GetCheerByIndex(index);
                strName = string.Format("{0}", cheer.player.name);
            }
            else if (index > 800000)
            {
                Data_Base.CheerInfo cheerYear = PlayerData.GetInstance().GetCheerByIndex(index);
                strName = string.Format("{0}{1}", (cheerYear.year), (cheerYear.player.name));
            }
            else if (index > 700000)      // 감독 or 코치
            {
                Data_Base.StaffInfo staff = PlayerData.GetInstance().GetStaffByIndex(index);
                strName = string.Format("{0}{1}", (staff.year), (staff.player.name));
            }
            else if (index > 200000) // 타자
            {
                Data_Base.BatterInfo batter = PlayerData.GetInstance().GetBatterByIndex(index);
                strName = batter.getPlayerName();
            }
            else                 // 투수
            {
                Data_Base.PitcherInfo pitcher = PlayerData.GetInstance().GetPitcherByIndex(index);
                strName = pitcher.getPlayerName();
            }

            return strName;
        }

        public string GetEquipCardName(int index)
        {
            // Makes two linear passes. The first looks for an exact nIndex match. If there is
            // none, it returns the name of the entry whose nIndex is 4000001, and if neither
            // exists it returns an empty string.
            for (int i = 0; i < PlayerData.GetInstance().m_stAllEquipList.Count; ++i)
            {
                if (index == PlayerData.GetInstance().m_stAllEquipList[i].nIndex)
                    return PlayerData.GetInstance().m_stAllEquipList[i].strName;
            }

            for (int i = 0; i < PlayerData.GetInstance().m_stAllEquipList.Count; ++i)
            {
                if (PlayerData.GetInstance().m_stAllEquipList[i].nIndex == 4000001)
                    return PlayerData.GetInstance().m_stAllEquipList[i].strName;
            }

            return string.Empty;
        }

        /// <summary>
        /// 이벤트 이펙트 텍스트 테이블 읽기
        /// </summary>
        public void SetEventBuffTextData()
        {
            // Reads a binary table: a 2-byte record count, then for each record a 4-byte index and
            // three strings (name, description, icon name), each a 2-byte length followed by that
            // many UTF-8 bytes. Example: with one record, the index is read at offset 2, the name
            // length at 6 and the name bytes from 8. Records are appended to the shared list
            // without clearing it, so a second call adds duplicates.
            TextAsset txtAsset = AssetBundleManager.GetInstance().LoadAsset_TextAsset("c_dbfile/event_table");
            byte[] cByteBuffer = txtAsset.bytes;

            int nOffset = 0;
            int nStrLen = 0;

            // 레코드 수
            short nRecordNum = Util.Utility.GetInstance().ByteToShort(cByteBuffer, nOffset);
            // Reading continues right after the 2-byte record count.
            nOffset += sizeof(short);

            for (int i = 0; i < nRecordNum; ++i)
            {
                Network_Web.Net_Data.ST_EVENT_BUFF_TEXTDATA stEvnetBuffTextData = new Network_Web.Net_Data.ST_EVENT_BUFF_TEXTDATA();
                stEvnetBuffTextData.Clear();

                // index
                stEvnetBuffTextData.nIndex = Util.Utility.GetInstance().ByteToInt(cByteBuffer, nOffset);
                nOffset += sizeof(int);

                // name
                nStrLen = Util.Utility.GetInstance().ByteToShort(cByteBuffer, nOffset);
                // The length is read as a signed short, and the offset advances past the same two
                // bytes.
                nOffset += sizeof(ushort);
                stEvnetBuffTextData.strName = Encoding.UTF8.GetString(cByteBuffer, nOffset, nStrLen);
                nOffset += nStrLen;

                // description
                nStrLen = Util.Utility.GetInstance().ByteToShort(cByteBuffer, nOffset);
                nOffset += sizeof(ushort);
                stEvnetBuffTextData.strDesc = Encoding.UTF8.GetString(cByteBuffer, nOffset, nStrLen);
                nOffset += nStrLen;

                // IconName
                nStrLen = Util.Utility.GetInstance().ByteToShort(cByteBuffer, nOffset);
                nOffset += sizeof(ushort);
                stEvnetBuffTextData.strIconName = Encoding.UTF8.GetString(cByteBuffer, nOffset, nStrLen);
                nOffset += nStrLen;

                // 리스트에 추가
                Network_Web.Net_Data.GetInstance().m_stEventBuffTextDataList.Add(stEvnetBuffTextData);
            }

        }

        #region 업그레이드 실패

        /// <summary>
        /// Must run before the battle and home run fail getters and setters, which index the arrays
        /// allocated here. The new arrays start at 0, while the stadium and team-change values
        /// start at -1.
        /// </summary>
        public void initUpgradeFailValue()
        {
            stadiumLevelFailValue = -1;
            changeTeamFailValue = -1;
            homerunmodeFailValue = new int[4];
            battleModeSkillFailValue = new int[(int)EnumList.BUFF_INDEX.MAX];

            recvBattleUpgradeFail = false;
            recvHomerunUpgradeFail = false;
        }

        /// <summary>
        /// No bounds check: number must be from 0 to BUFF_INDEX.MAX - 1, or the access throws
        /// IndexOutOfRangeException.
        /// </summary>
        public int getBattleModeFail(int number)
        {
            return battleModeSkillFailValue[number];
        }
        public void setBattleModeFail(int number, int value)
        {
            battleModeSkillFailValue[number] = value;
        }

        public int StadiumUpgradeFail
        {
            get
            {
                return stadiumLevelFailValue;
            }
            set
            {
                stadiumLevelFailValue = value;
            }
        }

        public int ChangeTeamFail
        {
            get
            {
                return changeTeamFailValue;
            }
            set
            {
                changeTeamFailValue = value;
            }
        }

        /// <summary>
        /// number must be from 0 to 3 for the four-entry array; nothing checks it.
        /// </summary>
        public int getHomerunModeFail(int number)
        {
            return homerunmodeFailValue[number];
        }
        public void setHomerunModeFail(int number, int value)
        {
            homerunmodeFailValue[number] = value;
        }

        #endregion

        /// <summary>
        /// Creates the manager on the first call and returns the same instance afterwards, until
        /// ResetClubManager replaces it.
        /// </summary>
        public ClubManager getClubManager()
        {
            if(clubMgr == null )
                clubMgr = new ClubManager();

            return clubMgr;
        }

        /// <summary>
        /// Replaces the manager outright, so later getClubManager calls return the new instance,
        /// not any reference held to the old one.
        /// </summary>
        public void ResetClubManager()
        {
            clubMgr = new ClubManager();
        }

        public struct stCardGradebaseScore
        {
            public int nType;
            public List<stCardBaseScore> stCardScore;
            public struct stCardBaseScore
            {
                public long nPrice;
                public int nGrade;
                public int nAddPur;

                public void Clear()
                {
                    nPrice = -1;
                    nGrade = -1;
                    nAddPur = -1;
                }

            }

            /// <summary>
            /// Allocates a new list, so a copy of this struct made before Clear keeps its entries
            /// in the old list.
            /// </summary>
            public void Clear()
            {
                nType = -1;
                stCardScore = new List<stCardBaseScore>();
            }
        }

        public struct stCardGrade_Info
        {
            public int grade;       // 데이터 채인지 내가몇등급인지.
            public int matCnt;     //필요한 재료카드 개수

            public void Clear()
            {
                grade = -1;
                matCnt = -1;
            }
        }

        // 장비 테이블
        public struct stEquip_table
        {
            public int index;              // 장착장비 인덱스
            public string image_2d;        // 2D 이미지 이름
            public string image_3d;        // 3D 이미지 이름
            public string name;            // 장비 이름
            public string name2;            // 장비 서브 이름
            public string desc;            // 장비 설명
            public int type;               // 장착장비 타입
            public int parts;              // 장착장비 파츠
            public int grade;              // 장착장비 등급
            public int[] team;             // 장착 가능한 팀 인덱스
            public int[] ability_type;     // 장착장비 능력치 타입
            public int[] ability_value;    // 장착장비 능력치 값
            public int debuf;              // 장착장비 Debuff
            public int sell_type;          // 장착장비 판매 타입
            public int sell_value;         // 장착장비 판매 가격
            public int image_3d_type;      // 3d 이미지 타입

            public void Clear()
            {
                index = 0;
                image_2d = string.Empty;
                image_3d = string.Empty;
                name = string.Empty;
                name2 = string.Empty;
                desc = string.Empty;
                type = 0;
                // Parts start at EQUIP_PARTS.NONE rather than 0. team holds 4 entries, and
                // ability_type and ability_value are parallel 3-entry arrays.
                parts = (int)EnumList.EQUIP_PARTS.NONE;
                grade = 0;
                team = new int[4];
                ability_type = new int[3];
                ability_value = new int[3];
                debuf = 0;
                sell_type = 0;
                sell_value = 0;
                image_3d_type = 0;
            }
        }

        // 장비 강화 레벨, _PRICE 테이블
        public struct stEquip_Price
        {
            public int unequip_type;       // 장착해제 가격 타입
            public int unequip_value;      // 장착해제 가격 값
            public int gradeup_type;       // 등급상승 가격 타입
            public int gradeup_value;      // 등급상승 가격 값
            public int evolution_type;     // 진화 가격 타입
            public int evolution_value;    // 진화 가격 값
            public int trade_type;         // 옵션거래 가격 타입
            public int trade_value;        // 옵션거래 가격 값
            public int option_type;        // 옵션변경 가격 타입
            public int option_value;       // 옵션변경 가격 값
            public int part_type;          // 파츠변경 가격 타입
            public int part_value;         // 파츠변경 가격 값

            public void Clear()
            {
                unequip_type = 0;
                unequip_value = 0;
                gradeup_type = 0;
                gradeup_value = 0;
                evolution_type = 0;
                evolution_value = 0;
                trade_type = 0;
                trade_value = 0;
                option_type = 0;
                option_value = 0;
                part_type = 0;
                part_value = 0;
            }
        }

        // 장비 진화 연결 _EVOLUTION 테이블
        public struct stEquip_Evolution
        {
            public int index;
            public int next;

            public void Clear()
            {
                index = 0;
                next = 0;
            }
        }

        // 장비셋 _EQUIPSET 테이블
        public struct stEquip_Set
        {
            public int index;              // 장착장비셋 인덱스
            public string name;            // 장비셋 이름
            public int type;               // 장착장비셋 타입
            public int grade;              // 장착장비셋 등급
            public int[] team;             // 장착장비셋 팀 정보
            public int[] ab_type;          // 장착장비셋 능력치 타입
            public int[] ab_value;         // 장착장비셋 능력치 값

            public void Clear()
            {
                index = 0;
                name = string.Empty;
                type = 0;
                grade = 0;
                // team has 4 entries, and ab_type and ab_value are parallel 2-entry arrays.
                team = new int[4];
                ab_type = new int[2];
                ab_value = new int[2];
            }
        }

        public struct stMiddlePurpose
        {
            public List<stMiddleData> stMiddle;
            public stMiddleData[,] middleData;
            public int middleDataMax;

            public void Clear()
            {
                stMiddle = new List<stMiddleData>();
                // The 10 by 10 grid is filled with default structs whose fields are all 0, not the
                // -1 values that stMiddleData.Clear writes.
                middleData = new stMiddleData[10,10];
                middleDataMax = -1;
            }

            /// <summary>
            /// A different type from stMiddlePurposeData.stMiddleData despite the same name, so
            /// outside its parent each must be qualified.
            /// </summary>
            public struct stMiddleData
            {
                public int index;
                public int year;
                public int type;
                public int rewardType;
                public int rewardIdex;
                public int rewardCount;
                public int ratio;
                public int active;

                public void Clear()
                {
                    index = -1;
                    year = -1;
                    type = -1;
                    rewardType = -1;
                    rewardIdex = -1;
                    rewardCount = -1;
                    ratio = -1;
                    active = -1;
                }
            }
        }

        public struct stMiddlePurposeData
        {
            public List<stMiddleData> stMiddle;

            public void Clear()
            {
                stMiddle = new List<stMiddleData>();
            }

            public struct stMiddleData
            {
                public string strName;
                public int min;
                public int max;

                public void Clear()
                {
                    strName = string.Empty;
                    min = -1;
                    max = -1;
                }
            }
        }

        /// <summary>
        /// 레벨업 프리젠트 받는 테이블 데이터
        /// </summary>
        public struct stLEVEL_UP_PRESENT
        {
            public int _type;
            public int _index;
            public int _count;

            public void Clear()
            {
                _type = -1;
                _index = -1;
                _count = -1;
            }
        }

        /// <summary>
        /// 채널전 미션 보상
        /// </summary>
        public struct stCHALLENGE_STAR_REWARD
        {
            public int _indexDB;
            public int _missionCount;
            public int _rewardType;
            public int _rewardValue;
            public int _rewardCount;

            public void Clear()
            {
                _indexDB = -1;
                _missionCount = -1;
                _rewardType = -1;
                _rewardValue = -1;
                _rewardCount = -1;
            }
        }

    }

    /// <summary>
    /// Has the same fields as stTEAM_ABILITY but is a separate type, so values pass between the two
    /// only field by field.
    /// </summary>
    public struct btTEAM_ABILITY
    {
        public float pow;
        public float con;
        public float spd;
        public float thro;
        public float def;
        public float cont;
        public float sta;

        public void Clear()
        {
            pow = 0;
            con = 0;
            spd = 0;
            thro = 0;
            def = 0;
            cont = 0;
            sta = 0;
        }
    }

    public struct stTEAM_ABILITY
    {
        public float pow;
        public float con;
        public float spd;
        public float thro;
        public float def;
        public float cont;
        public float sta;

        public void Clear()
        {
            pow = 0;
            con = 0;
            spd = 0;
            thro = 0;
            def = 0;
            cont = 0;
            sta = 0;
        }
    }

    public struct stCUSTOM_YEAR
    {
        public int _nTeamIndex;
        public int _nYearStart;
        public int _nYearEnd;

        public void Clear()
        {
            _nTeamIndex = -1;
            _nYearStart = -1;
            _nYearEnd = -1;
        }
    }

    public struct ST_EQUIP_LIST
    {
        public int nResource;
        public int nIndex;
        public int nParts;
        public int nGrade;
        public int nLevel;
        public string strName;
        public string strDesc;
        public int[] nAbilityType;
        public int[] nAbilityValue;
        public int nPriceType;
        public int nPrice;
        public int nCashType;
        public int nCash;
        public int nEnchant;
        public int nSale;
        public int nSell;
        public int nPublic;
        public int nAddGrade;
        public int nAddAbility;
        public int nAddAbilityType;

        public void Clear()
        {
            nResource = -1;
            nIndex = -1;
            nParts = -1;
            nGrade = -1;
            nLevel = -1;
            strName = string.Empty;
            strDesc = string.Empty;
            nAbilityType = new int[3];
            nAbilityValue = new int[3];
            nPriceType = -1;
            nPrice = -1;
            nEnchant = -1;
            nCashType = -1;
            nCash = -1;
            nSale = -1;
        }
    }

}
