/*
 * Holds the data of one batter card and derives from it the stat values used in play and shown in
 * menus. The raw card fields are combined with several kinds of bonus: team-wide bonuses read
 * through a TeamInfo set by setTeamInfo, equipment, enchant level, and tuning values from the
 * Database singleton. Each stat takes a two-stage path. The _add getter sums every bonus except
 * the base. The get_Total getter then scales that bonus by the base's headroom under
 * ability_new_max and applies weather and position; for power and contact in a match scene it also
 * applies pitcher handedness. A 64-slot record array keeps four 16-counter blocks of batting
 * results, from which AVG, OBP, SA and OPS are computed. A 16-entry window of recent at-bat
 * results feeds the cycling-hit check. PlayerInfo is a value struct of identity and appearance
 * fields embedded in this and the other card classes.
 */
using UnityEngine;
using System;
using Util;

namespace Data_Base
{
    /// <summary>
    /// Value type embedded in every card class, so assigning a PlayerInfo copies it. Clear writes
    /// fixed nonzero defaults for sidx, pose, skin and eye shape, and an empty name.
    /// </summary>
    public struct PlayerInfo
    {
        public int sidx; //인게임 선수 인덱스
        public string name; //선수이름
        public short pose;
        public short skin;
        public short eye_shape;
        public short mus_shape;
        public short glass;
        public short hair;
		public short cap;
		public short body;

        /// <summary>
        /// 전체 초기화
        /// </summary>
        public void Clear()
        {
            sidx = 1237;
            name = string.Empty;
            pose = 1;
            eye_shape = 1;
            skin = 1;
            mus_shape = 0;
            glass = 0;
            hair = 0;
            cap = 0;
        }
    }



	public class BatterInfo : System.ICloneable
    {
        /// <summary>
        /// Attached through setTeamInfo and null until then. The base and _add getters skip the
        /// deck, skill and collection terms while it is null. get_TotalRating, getTeamLogoIndex and
        /// getCheckWeather read it without a check, so for them setTeamInfo has to come first.
        /// </summary>
        private TeamInfo teamInfo = null;

        //Card
        public long serial_idx;     //!< 고유 시리얼 넘버
        public int Index; //!< 선수 인덱스 값
        public int sidx; //!< 인게임 선수 serial index

        public PlayerInfo player; //!< PlayerInfo

		//Character
		public int position1; //!< 주포지션
		public int position2; //!< 부포지션
		public int grade; //!< 등급 (1~7 순차적으로 높아짐)
		/// <summary>
		/// Card-side weather key. DB_Get_Weather combines it with the match weather into the
		/// multiplier that scales every get_Total stat.
		/// </summary>
		public int weather; //!< 날씨 (-2~1)
		/// <summary>
		/// get_HandProperty treats 1 and anything above 6 as right-handed batting and every other
		/// value as left. The string getters shift it down by one before GetHandString.
		/// </summary>
		public int hand1; //!< 공타 속성 [배팅밸런스]
		public int hand2; //!< 수비 속성 [작전반영]
		public int team; //!< 소속팀
		public int year; //!< 생산연도
		/// <summary>
		/// Picks which stats gain the level bonus. A P or C first letter sends the main level value
		/// to power or contact. The T, S or F second letter sends the sub level value to throwing,
		/// speed or fielding. Codes 11 to 16 instead add level - 1 to all five stats.
		/// </summary>
		public EnumList.CARD_ENCHANT enchant;
		/// <summary>
		/// Three slots, each an index into the m_stPotenial table of PlayerData; potential_select
		/// chooses which of them get_Poten adds.
		/// </summary>
		public int[] potential = new int[3]; //!< 잠재력 (3칸까지)
		public int allstar;
		public int recruit; //!< 신인여부 (1:신인)

		//Property (능력치는 tee_card에 해당 정보가 들어있으므로, 추후 이벤트 카드화 될지 모르니 이벤트카드는 tee_event_card에 정보를 넣기로)
		public int pow; //!< POWER
		public int con; //!< CONTACT
		public int spd; //!< SPEED
		public int thro; //!< THROWING
		public int def; //!< DEFENSE
        //원하는 능력치가 100%위인 경우 예) 400%:4
		public float addPersent; //!< 소속팀에 따른 추가 수치 %

		public float avg; //!< AVG
		public int hr; //!< HR
		public int stl; //!< STL

        //Other
		public int form; //!< 폼 (-3~3)
		public int uniform; //!< 유니폼(default : 0)
		public int rating; //!< 희귀도(1~5)
		public int collectionIdx; //!< 사운드 idx (포스카드에서 사용하기 위함)

        public int maxLevel; //!< 레벨 최대치 카드별 - 보통5레벨이며, 3레벨,4레벨 등 특수카드들이있음
		public int nextPotential; //!< 다음번 획득할 수 있는 잠재력 카운트 (5레벨마다 잠재력 1개씩 추가)
        public int nextGrade;   //등급이 올라갈 수 있는 카드
        public int maxGrade;    //이 선수의 최대 등급 현재는 10.

		public int[] potential_type = new int[40]; //type 0:없음, 1:Power, 2:Contact, 3:Speed, 4:Thorowing, 5:Defense
		/// <summary>
		/// Values are stored as bytes: getPotential reads 200 or more as value - 256, so 254 means
		/// -2. getPotential sums only the first 20 of the 40 slots.
		/// </summary>
		public int[] potential_value = new int[40]; //value -3 ~ 3
        public long exp;  //추가된 능력치
        public int gradeUpIdx;  //강화될 선수 ID
        //Gameplay
        public int state; //1: 상대선수

        //장비
        public EquipmenetData m_equipData_new = new EquipmenetData();    //장비

        public string playerDesc;      //플레이어 설명
        public int currentPosition; //현재 포지션
        /// <summary>
        /// Bit mask over the three potential slots: bit 0 is slot 0, bit 1 slot 1, bit 2 slot 2, so
        /// 6 selects slots 1 and 2 and 0 selects none.
        /// </summary>
        public int potential_select;    //사용할 잠재력

        //잠재력
        public stDATAINT g_level = new stDATAINT();  //강화된 레벨

        //야구결과 저장용
        public int[] m_Record = new int[64];
        /// <summary>
        /// Window of the latest 16 at-bat results written by Set_ABResult; once it is full, the
        /// oldest entry is shifted out.
        /// </summary>
        public int[] AB_RESULT = new int[16];
        public int scout; //관찰력
        public int position2_enable;    //보조포지션사용여부
        /// <summary>
        /// When false, get_ComparePosition skips the off-position penalty for the batting calls,
        /// which all pass bDefense false.
        /// </summary>
        public bool bStartPosition;        //선발포지션 .어느포지션에 널 것이냐.
        public int nEvent;              //이벤트 카드    
        public bool bLockCard;          //잠금카드

        public bool bCycling;   //사이클링 히트
        public double makingTime;   //카드 생성 시간
        /// <summary>
        /// Multiplier applied to the summed stat in every base and _add getter; Clear sets it to 1,
        /// and 1.1 raises each sum by ten percent.
        /// </summary>
        public float m_addBuffPer;




        //데이터 복제
        public object Clone()
        {
            // MemberwiseClone copies each field by value, so the other arrays (potential,
            // potential_type, potential_value, AB_RESULT) stay shared between this card and the
            // clone. Only the record counters get a fresh 64-slot copy.
            BatterInfo tchar = (BatterInfo)base.MemberwiseClone();
            tchar.m_Record = new int[64];
            Array.Copy(m_Record, 0, tchar.m_Record, 0, 64);

            return tchar;
        }

        public void setTeamInfo(TeamInfo _teamInfo)
        {
            teamInfo = _teamInfo;
        }

        public void Clear()
        {
            // Clear writes fixed nonzero sample values rather than zeros, so a cleared card still
            // carries an index, position, stats and rating and is not blank.
            serial_idx = 100;
            Index = 207363;
            sidx = 1237;

            // player is a struct field, so Clear and the name write below change this card's own
            // copy in place.
            player.Clear();
            player.name = "허경민";

            position1 = 4;
            position2 = 0;
            grade = 1;
            weather = 2;
            hand1 = 1;
            hand2 = 4;
            team = 3;
            year = 2013;
			enchant = EnumList.CARD_ENCHANT.CS;
			
			potential[0] = 0;
			potential[1] = 0;
			potential[2] = 0;
			allstar = 0;
            recruit = 0;
			pow = 62;
			con = 70;
			spd = 64;
			thro = 65;
			def = 67;

			addPersent = 0;

			avg = 298;
			hr = 1;
			stl = 14;

            form = 0;
            uniform = 3;
            rating = 2;
            collectionIdx = 873;

            maxLevel = 5;
            nextPotential = 1;

            state = 0;
            currentPosition = 0;

            potential_select = 0;

            // Level 0 here; with the CS enchant set above, the _add getters look up level 0 in the
            // database main and sub level tables for contact and speed.
            Utility.G_SetInt(g_level, 0);


            scout = 0;
            position2_enable = 0;
            bStartPosition = false;
            nEvent = 0;

            m_addBuffPer = 1;

            bLockCard = false;
            int i, j;
            // m_Record holds four blocks of 16 counters indexed as block * 16 + BAT_RECORD value;
            // this loop clears all four blocks.
            for (i = 0; i < 4; i++)
            {
                for(j=0;j<16;j++)
                {
                    m_Record[j + 16*i] = 0;
                }
            }

            for (i = 0; i < 16; i++)
                AB_RESULT[i] = 0;

            this.bCycling = false;
            this.makingTime = 0;

            for (i = 0; i < 40; i++)
            {
                potential_type[i] = 0;
                potential_value[i] = 0;
            }

            //장비 없앰.
            m_equipData_new.Clear();

        }

        public bool isEquip()
        {
            int i;
            i = 0;

            // True as soon as any of the first six equipment slots holds an index above 0.
            for (i = 0; i < 6; i++)
            {
                if (m_equipData_new.nIndex[i] > 0)
                {
                    return true;
                }
            }
            return false;
        }
        public int getTeamLogoIndex()
        {
            return teamInfo.teamLogo;
        }

        public int getLevel()
        {
            return Util.Utility.G_GetInt(g_level);
        }

        public string getPlayerName()
        {
            string s_name;

            // A zero year gives the bare name; otherwise the last two digits are zero-padded, so
            // 2013 prefixes "13 " and 2005 prefixes "05 ".
            if (year == 0)
            {
                s_name = player.name;
            }
            else
            {
                s_name = string.Format("{0:D2} {1}", year % 100, player.name);
            }

            return s_name;
        }

        public string getPositionS()
        {
            return Utility.GetInstance().GetPositionString(position1);
        }

        public string getPositionSS()
        {
            // Position and hand names are joined with two spaces; hand1 is shifted down by one to
            // index the hand names.
            return Utility.GetInstance().GetPositionString(position1) + "  " + Utility.GetInstance().GetHandString(hand1 - 1);
        }

        public string getCurrentPositionS()
        {
            // Uses the slot the card is playing now, which may differ from position1.
            return Utility.GetInstance().GetPositionString(currentPosition);
        }

        public string getCurrentPositionSS()
        {
            return Utility.GetInstance().GetPositionString(currentPosition) + "  " + Utility.GetInstance().GetHandString(hand1 - 1);
        }

        //날씨 체크
        public float getCheckWeather()
        {
            // Needs teamInfo and its matchInfo set; unlike the get_Total getters it has no cloudy
            // fallback.
            return Database.GetInstance().DB_Get_Weather(teamInfo.matchInfo.m_Weather, weather);
        }

        //잠재력
        public int getPotential(int type)
        {
            // Adds each matching entry among the first 20, reading values above 199 as negatives.
            // For example, types {1,1,3} with values {2,255,1} give 2 + (255 - 256) = 1 for type
            // 1.
            int value = 0;

            for (int i = 0; i < 20; i++)
            {
                if (potential_type[i] == type)
                {
                    if (potential_value[i] < 200)
                    {
                        value += potential_value[i];
                    }
                    else
                    {
                        value += potential_value[i] - 256;
                    }
                }
            }
            return value;
        }

        //포지션 고려.
        public float get_ComparePosition(bool bDefense)
        {
            // A catcher never takes a penalty. Next, with bDefense false, a batter outside a
            // starting position takes none. Otherwise only playing away from position1 costs
            // position_penalty percent, so a penalty of 90 gives 0.9.
            if (this.currentPosition == (int)EnumList.BASIC_POSITION.CATCHER)
            {
                return 1;
            }
            else
            {
                if (this.bStartPosition == false && bDefense == false)
                {
                    return 1;
                }

                if (this.currentPosition == this.position1)
                {
                    return 1;
                }
                else
                {
                    return Database.GetInstance().m_stParameter.stBatterParam.position_penalty / 100f;
                }
            }
        }

        public float get_HandProperty(PitcherInfo pPit)
        {
            // The ratio is a fraction of the base stat that get_TotalPower and get_TotalContact
            // add. A pitcher hand1 outside 4 to 9 leaves it at 0 before the stamina step.
            float ratio = 0f;
            bool bRight = false;
            // hand1 1 and anything above 6 count as right-handed batting; 2 and every other value
            // up to 6, including 0 or negatives, count as left.
            if (this.hand1 == 1)     //우투 우타
            {
                bRight = true;
            }
            else if (this.hand1 == 2)
            {
                bRight = false;
            }
            else if (this.hand1 <= 6)
            {
                bRight = false;
            }
            else        //양타는 우투
            {
                bRight = true;
            }

            // The two sides mirror each other. A right batter gets +0.04 against pitcher hand1 8
            // or 9 and -0.02 against 5 or 6; a left batter gets the reverse.
            if (bRight == true)
            {
                if (pPit.hand1 == 4)
                {
                    ratio = 0;
                }
                else if (pPit.hand1 == 5 || pPit.hand1 == 6)
                {
                    ratio = -0.02f;
                }
                else if (pPit.hand1 == 7)
                {
                    ratio = 0.02f;
                }
                else if (pPit.hand1 == 8 || pPit.hand1 == 9)
                {
                    ratio = 0.04f;
                }
            }
            else     //왼손 타자
            {
                if (pPit.hand1 == 4)
                {
                    ratio = 0.02f;
                }
                else if (pPit.hand1 == 5 || pPit.hand1 == 6)
                {
                    ratio = 0.04f;
                }
                else if (pPit.hand1 == 7)
                {
                    ratio = 0;
                }
                else if (pPit.hand1 == 8 || pPit.hand1 == 9)
                {
                    ratio = -0.02f;
                }

            }

            // A pitcher at or below 60 percent of total stamina adds 0.02 for either batter. A
            // left batter against hand1 5 at 50 percent stamina gets 0.04 + 0.02 = 0.06, which
            // adds 62 * 0.06 = 3.72 to a power of 62.
            if ((pPit.Get_CurrentStamina(-1) * 100f) / pPit.Get_TotalStamina(-1) <= 60f)
            {
                ratio += 0.02f;
            }

            return ratio;
        }

        //ONE 잠재력 값
        private int get_OnePotenValue(int _idx, int _type)
        {
            // Each potential table entry carries two type/value pairs, read with the same byte
            // rule as getPotential. An entry with types {1,2} and values {3,254} yields 3 for type
            // 1 and -2 for type 2.
            int total = 0;
            for (int i = 0; i < 2; i++)
            {
                if (PlayerData.GetInstance().m_stPotenial[potential[_idx]].type[i] == _type)
                {
                    if (PlayerData.GetInstance().m_stPotenial[potential[_idx]].value[i] < 200)
                    {
                        total += PlayerData.GetInstance().m_stPotenial[potential[_idx]].value[i];
                    }
                    else
                    {
                        total += PlayerData.GetInstance().m_stPotenial[potential[_idx]].value[i] - 256;
                    }
                }
            }

            return total;
        }

        //레벨에 따른 잠재력
        public float get_LevelAndPoten(EnumList.POTENTIAL_TYPE _type)
        {
            // Uses the truncated total with _bTrue set, so there is no headroom scaling or
            // handedness, but weather and position still apply. A type outside the five stats
            // gives 0.
            float s_state = 0;

            switch (_type)
            {
                case EnumList.POTENTIAL_TYPE.POWER:
                    s_state = get_TotalPower(null, -1, false, true);
                    break;
                case EnumList.POTENTIAL_TYPE.CONTACT:
                    s_state = get_TotalContact(null, -1, false, true);
                    break;
                case EnumList.POTENTIAL_TYPE.SPEED:
                    s_state = get_TotalSpeed(-1, true);
                    break;
                case EnumList.POTENTIAL_TYPE.THROWING:
                    s_state = get_TotalThrowing(-1, true);
                    break;
                case EnumList.POTENTIAL_TYPE.FIELDING:
                    s_state = get_TotalFielding(-1, true);
                    break;
                default:
                    return s_state;
            }

            return s_state;
        }

        //잠재력 값
        public float get_Poten(EnumList.POTENTIAL_TYPE _type)
        {
            float total = 0;

            // A potential_select of 5 (binary 101) adds slots 0 and 2. Zero, negatives and values
            // above 7 add nothing.
            if (potential_select > 0)
            {
                switch (potential_select)
                {
                    case 1:
                        total += get_OnePotenValue(0, (int)_type);
                        break;
                    case 2:
                        total += get_OnePotenValue(1, (int)_type);
                        break;
                    case 3:
                        total += get_OnePotenValue(0, (int)_type);
                        total += get_OnePotenValue(1, (int)_type);
                        break;
                    case 4:
                        total += get_OnePotenValue(2, (int)_type);
                        break;
                    case 5:
                        total += get_OnePotenValue(0, (int)_type);
                        total += get_OnePotenValue(2, (int)_type);
                        break;
                    case 6:
                        total += get_OnePotenValue(1, (int)_type);
                        total += get_OnePotenValue(2, (int)_type);
                        break;
                    case 7:
                        total += get_OnePotenValue(0, (int)_type);
                        total += get_OnePotenValue(1, (int)_type);
                        total += get_OnePotenValue(2, (int)_type);
                        break;
                }
            }


            return total;
        }

        //홈런여부 연산 잠재력 값
        public float get_HomerunValue(EnumList.POTENTIAL_TYPE _type)
        {

            // Gives the same value as get_LevelAndPoten for the same type.
            float s_state = 0;

            switch (_type)
            {
                case EnumList.POTENTIAL_TYPE.POWER:
                    s_state = get_TotalPower(null, -1, false, true);
                    break;
                case EnumList.POTENTIAL_TYPE.CONTACT:
                    s_state = get_TotalContact(null, -1, false, true);
                    break;
                case EnumList.POTENTIAL_TYPE.SPEED:
                    s_state = get_TotalSpeed(-1, true);
                    break;
                case EnumList.POTENTIAL_TYPE.THROWING:
                    s_state = get_TotalThrowing(-1, true);
                    break;
                case EnumList.POTENTIAL_TYPE.FIELDING:
                    s_state = get_TotalFielding(-1, true);
                    break;
                default:
                    return s_state;
            }

            return s_state;

        }

        private float Get_addPersent(float state)
        {
            // A positive addPersent raises state by that fraction, so 0.5 turns 60 into 90 and 4
            // turns it into 300. Zero or negative leaves it unchanged.
            if (addPersent > 0)
            {
                return state + (state * addPersent);
            }
            else
            {
                return state;
            }
        }

        //1단계 상태창
        public float get_pow()
        {
            float state = 0;

            int potential = getPotential((int)EnumList.POTENTIAL_TYPE.POWER);
            // The team percentage touches only the base stat here. Signed potential, both deck
            // slots, team skill and collection bonus are added on top, and the buff scales the
            // whole sum.
            state = Get_addPersent(pow) + potential;

            // Without a team, only the card's base and potential count.
            if (teamInfo != null)
            {
                state += teamInfo.m_setDeck[0].pow + teamInfo.m_setDeck[1].pow;
                state += teamInfo.m_skillAbility.pow;

                // The collection entry counts only when its Index is positive.
                if (teamInfo.m_tblCI[0].Index > 0)
                    state += teamInfo.m_tblCI[0].pow;
            }
            state *= m_addBuffPer;

            return state;
        }

        //2단계 상태창
        public float get_pow_add()
        {
            float state = 0;

            int potential = getPotential((int)EnumList.POTENTIAL_TYPE.POWER);
            // The base stat is left out: this is the bonus that get_TotalPower stacks on pow, with
            // equipment and level added here.
            state = potential;

            if (teamInfo != null)
            {
                state += teamInfo.m_setDeck[0].pow + teamInfo.m_setDeck[1].pow;
                state += teamInfo.m_skillAbility.pow;

                if (teamInfo.m_tblCI[0].Index > 0)
                {
                    state += teamInfo.m_tblCI[0].pow;
                }
            }

            // The equipment bonus for this wear type depends on the card grade.
            state += m_equipData_new.GetAbility(EnumList.eEQUIP_WEAR.POW, this.grade);

            int t_level = Utility.G_GetInt(g_level);

            //reengineering : 레벨에 따른 일반 능력치를 강화카드의 매칭표를 통해 가져오도록 변경
            if (enchant == EnumList.CARD_ENCHANT.PT || //!< 잠재력이 같은 경우
                enchant == EnumList.CARD_ENCHANT.PS || //!< 잠재력이 같은 경우
                enchant == EnumList.CARD_ENCHANT.PF) //!< 잠재력이 같은 경우
            {
                // PT, PS and PF cards gain the main level value on power.
                state += Database.GetInstance().DB_Get_Main_Level_Value(t_level);
            }
            else if ((int)enchant >= 11 && (int)enchant <= 16)
            {
                // One point per level above 1, so level 5 adds 4.
                state += t_level - 1;
            }


            // Buff first, then team percentage on the whole bonus: bonus 10, buff 1.2 and
            // addPersent 0.5 give 10 * 1.2 = 12, then 18.
            state *= m_addBuffPer;

            state = Get_addPersent(state);


            return state;
        }


        public float get_con()
        {
            float state = 0;

            int potential = getPotential((int)EnumList.POTENTIAL_TYPE.CONTACT);
            // Same assembly as get_pow, with contact values.
            state = Get_addPersent(con) + potential;

            if (teamInfo != null)
            {
                state += teamInfo.m_setDeck[0].con + teamInfo.m_setDeck[1].con;
                state += teamInfo.m_skillAbility.con;


                if (teamInfo.m_tblCI[0].Index > 0)
                    state += teamInfo.m_tblCI[0].con;
            }

            state *= m_addBuffPer;

            return state;
        }

        //reengineering : 레벨에 따른 별도의 능력치 계산을 위해 구성
        public float get_con_add()
        {
            float state = 0;

            //잠재력 합산
            int potential = getPotential((int)EnumList.POTENTIAL_TYPE.CONTACT);
            state = potential;

            if (teamInfo != null)
            {
                state += teamInfo.m_setDeck[0].con + teamInfo.m_setDeck[1].con;
                state += teamInfo.m_skillAbility.con;


                if (teamInfo.m_tblCI[0].Index > 0)
                {
                    state += teamInfo.m_tblCI[0].con;
                }
            }

            state += m_equipData_new.GetAbility(EnumList.eEQUIP_WEAR.CON, this.grade);

            int t_level = Utility.G_GetInt(g_level);

            if ((int)enchant >= 11 && (int)enchant <= 16)
            {
                state += t_level - 1;
            }
            else if (enchant == EnumList.CARD_ENCHANT.CT ||
                enchant == EnumList.CARD_ENCHANT.CS ||
                enchant == EnumList.CARD_ENCHANT.CF)
            {
                // CT, CS and CF cards gain the main level value on contact.
                state += Database.GetInstance().DB_Get_Main_Level_Value(t_level);   //!< 능력치가 변함
            }

            state *= m_addBuffPer;

            state = Get_addPersent(state);

            return state;
        }

        public float get_spd()
        {
            float state = 0;

            int potential = getPotential((int)EnumList.POTENTIAL_TYPE.SPEED);
            // Same assembly as get_pow, with speed values.
            state = Get_addPersent(spd) + potential;

            if (teamInfo != null)
            {
                state += teamInfo.m_setDeck[0].spd + teamInfo.m_setDeck[1].spd;
                state += teamInfo.m_skillAbility.spd;

                if (teamInfo.m_tblCI[0].Index > 0)
                    state += teamInfo.m_tblCI[0].spd;
            }

            state *= m_addBuffPer;

            return state;
        }

        public float get_spd_add()
        {
            float state = 0;

            //잠재력 합산
            int potential = getPotential((int)EnumList.POTENTIAL_TYPE.SPEED);
            state = potential;

            if (teamInfo != null)
            {
                state += teamInfo.m_setDeck[0].spd + teamInfo.m_setDeck[1].spd;
                state += teamInfo.m_skillAbility.spd;

                if (teamInfo.m_tblCI[0].Index > 0)
                    state += teamInfo.m_tblCI[0].spd;
            }

            state += m_equipData_new.GetAbility(EnumList.eEQUIP_WEAR.SPD, this.grade);

            int t_level = Utility.G_GetInt(g_level);

            if (enchant == EnumList.CARD_ENCHANT.PS || enchant == EnumList.CARD_ENCHANT.CS)
            {
                // PS and CS cards gain the sub level value, not the main one, on speed.
                state += Database.GetInstance().DB_Get_Sub_Level_Value(t_level);
            }
            else if ((int)enchant >= 11 && (int)enchant <= 16)
            {
                state += t_level - 1;
            }

            state *= m_addBuffPer;

            state = Get_addPersent(state);

            return state;
        }

        public float get_thro()
        {
            float state = 0;

            int potential = getPotential((int)EnumList.POTENTIAL_TYPE.THROWING);
            state = Get_addPersent(thro) + potential;

            if (teamInfo != null)
            {
                state += teamInfo.m_setDeck[0].thro + teamInfo.m_setDeck[1].thro;
                state += teamInfo.m_skillAbility.thro;

                if (teamInfo.m_tblCI[0].Index > 0)
                    state += teamInfo.m_tblCI[0].thro;
            }

            state *= m_addBuffPer;

            return state;
        }

        public float get_thro_add()
        {
            float state = 0;

            int potential = getPotential((int)EnumList.POTENTIAL_TYPE.THROWING);
            state = potential;

            if (teamInfo != null)
            {
                state += teamInfo.m_setDeck[0].thro + teamInfo.m_setDeck[1].thro;
                state += teamInfo.m_skillAbility.thro;


                if (teamInfo.m_tblCI[0].Index > 0)
                    state += teamInfo.m_tblCI[0].thro;
            }

            state += m_equipData_new.GetAbility(EnumList.eEQUIP_WEAR.THRO, this.grade);

            int t_level = Utility.G_GetInt(g_level);

            if (enchant == EnumList.CARD_ENCHANT.PT || enchant == EnumList.CARD_ENCHANT.CT)
            {
                // PT and CT cards gain the sub level value on throwing.
                state += Database.GetInstance().DB_Get_Sub_Level_Value(t_level);
            }
            else if ((int)enchant >= 11 && (int)enchant <= 16)
            {
                state += t_level - 1;
            }

            state *= m_addBuffPer;

            state = Get_addPersent(state);


            return state;
        }

        public float get_def()
        {
            float state = 0;

            int potential = getPotential((int)EnumList.POTENTIAL_TYPE.FIELDING);
            state = Get_addPersent(def) + potential;

            if (teamInfo != null)
            {
                state += teamInfo.m_setDeck[0].def + teamInfo.m_setDeck[1].def;
                state += teamInfo.m_skillAbility.def;

                if (teamInfo.m_tblCI[0].Index > 0)
                    state += teamInfo.m_tblCI[0].def;
            }

            state *= m_addBuffPer;

            return state;
        }

        public float get_def_add()
        {
            float state = 0;

            int potential = getPotential((int)EnumList.POTENTIAL_TYPE.FIELDING);
            state = potential;

            if (teamInfo != null)
            {
                state += teamInfo.m_setDeck[0].def + teamInfo.m_setDeck[1].def;
                state += teamInfo.m_skillAbility.def;

                if (teamInfo.m_tblCI[0].Index > 0)
                    state += teamInfo.m_tblCI[0].def;
            }

            state += m_equipData_new.GetAbility(EnumList.eEQUIP_WEAR.DEF, this.grade);

            int t_level = Utility.G_GetInt(g_level);

            if (enchant == EnumList.CARD_ENCHANT.PF || enchant == EnumList.CARD_ENCHANT.CF)
            {
                // PF and CF cards gain the sub level value on fielding.
                state += Database.GetInstance().DB_Get_Sub_Level_Value(t_level);
            }
            else if ((int)enchant >= 11 && (int)enchant <= 16)
            {
                state += t_level - 1;
            }

            state *= m_addBuffPer;

            state = Get_addPersent(state);

            return state;
        }

        public float get_TotalPower(PitcherInfo pPit = null, int _Weather = -1, bool _bPower = false, bool _bTrue = false)
        {
            float state = 0;

            int _weather = -1;

            // An explicit weather of 0 or more wins. Otherwise cloudy is used, unless a team with
            // match info is set and the scene is not Menu_Main, in which case the match weather is
            // used.
            if (_Weather > -1)
            {
                _weather = _Weather;
            }
            else
            {
                if (this.teamInfo != null)
                {
                    if (this.teamInfo.matchInfo != null)
                    {
                        if (Application.loadedLevelName == "Menu_Main")
                        {
                            _weather = (int)EnumList.WEATHER_TYPE.CLOUDY;
                        }
                        else
                        {                          
                            _weather = this.teamInfo.matchInfo.m_Weather;
                        }
                    }
                    else
                    {
                        _weather = (int) EnumList.WEATHER_TYPE.CLOUDY;
                    }
                }
                else
                {
                    _weather = (int)EnumList.WEATHER_TYPE.CLOUDY;
                }               
            }

            state = pow;
            // _bTrue adds the bonus as it is; otherwise the bonus is scaled by headroom. With
            // ability_new_max 120, ability_new_cons 0.02 and pow 62, a bonus of 10 becomes 10 * 58
            // * 0.02 = 11.6. A pow equal to the max gets no bonus.
            if (_bTrue)
            {
                state += get_pow_add();
            }
            else
            {
                state += get_pow_add() * ((Database.GetInstance().m_stParameter.stBatterParam.ability_new_max - pow) * Database.GetInstance().m_stParameter.stBatterParam.ability_new_cons);
            }
            // Weather and position scale base and bonus together.
            state = state * Database.GetInstance().DB_Get_Weather(_weather, weather) * get_ComparePosition(false);
            // Only in a match scene and without _bTrue, pow times the hand ratio is added, plus
            // power_plus when _bPower is set. pPit is read here, so these callers pass a pitcher.
            if (Application.loadedLevelName != "Menu_Main" && _bTrue == false)
            {
                state += pow * get_HandProperty(pPit) + (_bPower == true ? Database.GetInstance().m_stParameter.stBatterParam.power_plus : 0);
            }

            // The cast truncates, so 73.9 returns 73 even though the return type is float.
            return (int)state;
        }

        public float get_TotalContact(PitcherInfo pPit = null, int _Weather = -1, bool _bPower = false, bool _bTrue = false)
        {
            float state = 0;

            int _weather = -1;

            if (_Weather > -1)
            {
                _weather = _Weather;
            }
            else
            {
                if (this.teamInfo != null)
                {
                    if (this.teamInfo.matchInfo != null)
                    {
                        if (Application.loadedLevelName == "Menu_Main")
                        {
                            _weather = (int)EnumList.WEATHER_TYPE.CLOUDY;
                        }
                        else
                        {
                            _weather = this.teamInfo.matchInfo.m_Weather;
                        }
                    }
                    else
                    {
                        _weather = (int)EnumList.WEATHER_TYPE.CLOUDY;
                    }
                }
                else
                {
                    _weather = (int)EnumList.WEATHER_TYPE.CLOUDY;
                }
            }

            state = con;
            if(_bTrue)
            {
                state += get_con_add();
            }
            else
            {
                state += get_con_add() * ((Database.GetInstance().m_stParameter.stBatterParam.ability_new_max - con) * Database.GetInstance().m_stParameter.stBatterParam.ability_new_cons);
            }

            //날씨, 포지션 연산
            state = state * Database.GetInstance().DB_Get_Weather(_weather, weather) * get_ComparePosition(false);

            if (Application.loadedLevelName != "Menu_Main" && _bTrue == false)
            {
                // Mirrors the power step, but _bPower subtracts contac_minus, so a power swing
                // trades contact for power.
                state += con * get_HandProperty(pPit) - (_bPower == true ? Database.GetInstance().m_stParameter.stBatterParam.contac_minus : 0);
            }

            return (int)state;
        }

        public float get_TotalSpeed(int _Weather = -1, bool _bTrue = false)
        {
            float state = 0;

            int _weather = -1;

            if (_Weather > -1)
            {
                _weather = _Weather;
            }
            else
            {
                if (this.teamInfo != null)
                {
                    if (this.teamInfo.matchInfo != null)
                    {
                        if (Application.loadedLevelName == "Menu_Main")
                        {
                            _weather = (int)EnumList.WEATHER_TYPE.CLOUDY;
                        }
                        else
                        {
                            _weather = this.teamInfo.matchInfo.m_Weather;
                        }
                    }
                    else
                    {
                        _weather = (int)EnumList.WEATHER_TYPE.CLOUDY;
                    }
                }
                else
                {
                    _weather = (int)EnumList.WEATHER_TYPE.CLOUDY;
                }
            }

            // Same weather, headroom and position steps as get_TotalPower, but there is no
            // handedness or swing term.
            state = spd;

            if(_bTrue)
            {
                state += get_spd_add();
            }
            else
            {
                state += get_spd_add() * ((Database.GetInstance().m_stParameter.stBatterParam.ability_new_max - spd) * Database.GetInstance().m_stParameter.stBatterParam.ability_new_cons);
            }

            //날씨, 포지션 연산
            state = state * Database.GetInstance().DB_Get_Weather(_weather, weather) * get_ComparePosition(false);

            return (int)state;
        }

        public float get_TotalThrowing(int _Weather = -1, bool _bTrue = false)
        {
            float state = 0;

            int _weather = -1;

            if (_Weather > -1)
            {
                _weather = _Weather;
            }
            else
            {
                if (this.teamInfo != null)
                {
                    if (this.teamInfo.matchInfo != null)
                    {
                        if (Application.loadedLevelName == "Menu_Main")
                        {
                            _weather = (int)EnumList.WEATHER_TYPE.CLOUDY;
                        }
                        else
                        {
                            _weather = this.teamInfo.matchInfo.m_Weather;
                        }
                    }
                    else
                    {
                        _weather = (int)EnumList.WEATHER_TYPE.CLOUDY;
                    }
                }
                else
                {
                    _weather = (int)EnumList.WEATHER_TYPE.CLOUDY;
                }
            }

            // Same steps as get_TotalSpeed, with throwing values.
            state = thro;

            if(_bTrue)
            {
                state += get_thro_add();
            }
            else
            {
                state += get_thro_add() * ((Database.GetInstance().m_stParameter.stBatterParam.ability_new_max - thro) * Database.GetInstance().m_stParameter.stBatterParam.ability_new_cons);
            }

            //날씨, 포지션 연산
            state = state * Database.GetInstance().DB_Get_Weather(_weather, weather) * get_ComparePosition(false);

            return (int)state;
        }

        public float get_TotalFielding(int _Weather = -1, bool _bTrue = false)
        {
            float state = 0;

            int _weather = -1;

            if (_Weather > -1)
            {
                _weather = _Weather;
            }
            else
            {
                if (this.teamInfo != null)
                {
                    if (this.teamInfo.matchInfo != null)
                    {
                        if (Application.loadedLevelName == "Menu_Main")
                        {
                            _weather = (int)EnumList.WEATHER_TYPE.CLOUDY;
                        }
                        else
                        {
                            _weather = this.teamInfo.matchInfo.m_Weather;
                        }
                    }
                    else
                    {
                        _weather = (int)EnumList.WEATHER_TYPE.CLOUDY;
                    }
                }
                else
                {
                    _weather = (int)EnumList.WEATHER_TYPE.CLOUDY;
                }
            }

            // Same steps as get_TotalSpeed, with fielding values.
            state = def;

            if(_bTrue)
            {
                state += get_def_add();
            }
            else
            {
                state += get_def_add() * ((Database.GetInstance().m_stParameter.stBatterParam.ability_new_max - def) * Database.GetInstance().m_stParameter.stBatterParam.ability_new_cons);
            }

            //날씨, 포지션 연산
            state = state * Database.GetInstance().DB_Get_Weather(_weather, weather) * get_ComparePosition(false);

            return (int)state;
        }

        public float[] get_TotalRating()
        {
            // Splits the raw bonuses into six buckets with no headroom, weather or buff: base sum,
            // potentials plus collection, level, deck slot 0, deck slot 1 and equipment. teamInfo
            // is read without a null check.
            int t_level = Utility.G_GetInt(g_level);

            float[] rating = new float[6] { 0, 0, 0, 0, 0, 0 };
            rating[0] = pow + con + spd + thro + def;
            for (int i = 0; i < 5; i++)
            {
                // Types 1 to 5 are the five stats, numbered as in potential_type.
                rating[1] += getPotential(1 + i);
            }

            if (teamInfo.m_tblCI[0].Index > 0)
            {
                rating[1] += teamInfo.m_tblCI[0].pow + teamInfo.m_tblCI[0].con + teamInfo.m_tblCI[0].spd + teamInfo.m_tblCI[0].thro + teamInfo.m_tblCI[0].def;
            }

            if (enchant == EnumList.CARD_ENCHANT.PT || //!< 잠재력이 같은 경우
                enchant == EnumList.CARD_ENCHANT.PS || //!< 잠재력이 같은 경우
                enchant == EnumList.CARD_ENCHANT.PF) //!< 잠재력이 같은 경우
            {
                rating[2] += Database.GetInstance().DB_Get_Main_Level_Value(t_level);
            }

            // Contact-main enchants add the main level value here; 11 to 16 take only the flat
            // level term below.
            if (enchant == EnumList.CARD_ENCHANT.CT ||
                enchant == EnumList.CARD_ENCHANT.CS ||
                enchant == EnumList.CARD_ENCHANT.CF)
            {
                rating[2] += Database.GetInstance().DB_Get_Main_Level_Value(t_level);   //!< 능력치가 변함
            }

            //Sub
            if (enchant == EnumList.CARD_ENCHANT.PS || enchant == EnumList.CARD_ENCHANT.CS)
            {
                // Each P or C enchant lands in one main block above and one sub block here, so a
                // PS card totals the main plus the sub level value, as get_pow_add and get_spd_add
                // add them.
                rating[2] += Database.GetInstance().DB_Get_Sub_Level_Value(t_level);
            }

            if (enchant == EnumList.CARD_ENCHANT.PT || enchant == EnumList.CARD_ENCHANT.CT)
            {
                rating[2] += Database.GetInstance().DB_Get_Sub_Level_Value(t_level);
            }

            if (enchant == EnumList.CARD_ENCHANT.PF || enchant == EnumList.CARD_ENCHANT.CF)
            {
                rating[2] += Database.GetInstance().DB_Get_Sub_Level_Value(t_level);
            }

            if ((int)enchant >= 11 && (int)enchant <= 16)
            {
                rating[2] += t_level - 1;   //!< 능력치가 변함
            }

            rating[3] = teamInfo.m_setDeck[0].pow + teamInfo.m_setDeck[0].con + teamInfo.m_setDeck[0].spd + teamInfo.m_setDeck[0].thro + teamInfo.m_setDeck[0].def;
            rating[4] = teamInfo.m_setDeck[1].pow + teamInfo.m_setDeck[1].con + teamInfo.m_setDeck[1].spd + teamInfo.m_setDeck[1].thro + teamInfo.m_setDeck[1].def;
            //장비
            if (UserInfo.GetInstance().m_stUiConcept.new_equip == 1)
            {
                // Wear codes 50 to 103 are each read at this grade and truncated to int before
                // summing. new_equip 1 reads the card's own equipment; any other value reads the
                // team's.
                for (int i = 0; i < 54; ++i)
                    rating[5] += (int)m_equipData_new.GetAbility((EnumList.eEQUIP_WEAR)(50 + i), this.grade);
            }
            else
            {                
                for (int i = 0; i < 54; ++i)
                    rating[5] += (int)teamInfo.Get_Equip().GetAbility((EnumList.eEQUIP_WEAR)(50 + i), this.grade);                   
            }

            return rating;
        }

        public float get_runner_speed()
        {
            // Uses headroom-scaled total speed: runner_speed_base 5, total speed 70 and
            // runner_speed_cons 10 give 5 + 70 * 10 * 0.01 = 12.
            float speed = Database.GetInstance().m_stParameter.stBatterParam.runner_speed_base + get_TotalSpeed(-1) * Database.GetInstance().m_stParameter.stBatterParam.runner_speed_cons * 0.01f;
            return speed;
        }

        public float get_infielder_speed()
        {
            // A percent of the runner speed: infielder_speed_per 80 turns 12 into 9.6. The
            // outfielder speed uses its own percent the same way.
            return get_runner_speed() * Database.GetInstance().m_stParameter.stBatterParam.infielder_speed_per * 0.01f;
        }

        public float get_outfielder_speed()
        {
            return get_runner_speed() * Database.GetInstance().m_stParameter.stBatterParam.outfielder_speed_per * 0.01f;
        }

        //초기화
        public void InitializeRecord(int _RecordIndex)
        {
            int i = 0;

            // Zeros one 16-counter block; _RecordIndex must be 0 to 3 to stay inside m_Record. The
            // cycling flag and the result window are cleared whichever block is chosen.
            for (i = 0; i < 16; i++)
            {
                m_Record[i + 16 * _RecordIndex] = 0;
            }

            this.bCycling = false;

            Array.Clear(AB_RESULT, 0, AB_RESULT.Length);
        }

        //타자 레코드 추가
        public void Add_record(EnumList.BAT_RECORD type, int index)
        {
            //OPS OBP 등의 계산을 위해 
            m_Record[(int)type + 16]++;
            // Block 1 is counted above for every match type. Block 2 counts only in TEAMLEAGUE
            // matches and block 3 only in CARDBATTLE, and nothing here counts block 0.
            if (GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.TEAMLEAGUE)
            {
                m_Record[(int)type + 32]++;     //경기 중일 시
            }
            else if (GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.CARDBATTLE)
            {
                m_Record[(int)type + 48]++;     //카드배틀 중일 시 
            }
        }

        //리턴용
        public int Get_Record(EnumList.BAT_RECORD type, int index)
        {
            // index picks the block (0 to 3) and type is the offset inside it, so a BAT_RECORD
            // value must be below 16.
            return m_Record[(int)type + 16 * index];
        }
        //타석
        public int Get_RecordHAB(int index)
        {
            // At-bats without HBP, BB, SHB and SHF: 10 AB with 2 BB, 1 HBP and 1 SHF give 6.
            return Get_Record(EnumList.BAT_RECORD.AB, index) - (Get_Record(EnumList.BAT_RECORD.HBP, index) + Get_Record(EnumList.BAT_RECORD.BB, index) + Get_Record(EnumList.BAT_RECORD.SHB, index) + Get_Record(EnumList.BAT_RECORD.SHF, index));
        }

        //안타
        public int Get_RecordHIT(int index)
        {
            return Get_Record(EnumList.BAT_RECORD.H1B, index) + Get_Record(EnumList.BAT_RECORD.H2B, index) + Get_Record(EnumList.BAT_RECORD.H3B, index) + Get_Record(EnumList.BAT_RECORD.HR, index);
        }

        public float Get_RecordAVG(int _RecordIndex)
        {
            float AVG = 0;
            float _RecordHAB = Get_RecordHAB(_RecordIndex);

            // Zero or fewer at-bats return 0 instead of dividing; 3 hits over 6 give 0.5.
            if (_RecordHAB <= 0)
                return 0;

            AVG = Get_RecordHIT(_RecordIndex) / _RecordHAB;
            return AVG;
        }

        public float Get_RecordOBP(int _RecordIndex)
        {
            float OBP = 0;
            float _RecordHIT = 0;
            float _resultHIT = 0;
            float _resultHAB = 0;
            _RecordHIT = Get_RecordHIT(_RecordIndex);
            // The numerator is hits plus HBP and BB, and the denominator AB minus SHB only. So 3
            // hits, 1 HBP and 2 BB over 10 AB give 0.6.
            _resultHIT = _RecordHIT + Get_Record(EnumList.BAT_RECORD.HBP, _RecordIndex) + Get_Record(EnumList.BAT_RECORD.BB, _RecordIndex);
            _resultHAB = Get_Record(EnumList.BAT_RECORD.AB, _RecordIndex) - Get_Record(EnumList.BAT_RECORD.SHB, _RecordIndex);

            if (_resultHIT <= 0 || _resultHAB <= 0)
                return 0;

            OBP = _resultHIT / _resultHAB;
            return OBP;
        }

        public float Get_RecordSA(int _RecordIndex)
        {
            float SA = 0;
            // Total bases: 2 singles, 1 double and 1 homer give 2 + 2 + 4 = 8, over AB minus SHB.
            float _RecordSAN = Get_Record(EnumList.BAT_RECORD.H1B, _RecordIndex) + (float)Get_Record(EnumList.BAT_RECORD.H2B, _RecordIndex) * 2 + (float)Get_Record(EnumList.BAT_RECORD.H3B, _RecordIndex) * 3 + (float)Get_Record(EnumList.BAT_RECORD.HR, _RecordIndex) * 4;
            float _RecordSAD = Get_Record(EnumList.BAT_RECORD.AB, _RecordIndex) - Get_Record(EnumList.BAT_RECORD.SHB, _RecordIndex);

            if (_RecordSAN <= 0 || _RecordSAD <= 0)
                return 0;

            SA = _RecordSAN / _RecordSAD;
            return SA;
        }
        public float Get_RecordOPS(int _RecordIndex)
        {
            float _resultSA = Get_RecordSA(_RecordIndex);
            float _resultOBP = Get_RecordOBP(_RecordIndex);

            // Either part at 0 makes OPS 0, so a batter who only walked has an OBP above 0 but an
            // OPS of 0.
            if (_resultSA <= 0 || _resultOBP <= 0)
                return 0;

            return (_resultSA + _resultOBP);
        }
      
        public void Set_ABResult(int _result)
        {
        
            // The slot is the current block-1 AB count. From 16 onward the window shifts left by
            // one and writes to slot 15, keeping the latest 16 results in order.
            int AB_INDEX = Get_Record(EnumList.BAT_RECORD.AB, 1);

            if (AB_INDEX >= 16)
            {
                AB_INDEX = 15;
                for (int i = 0; i < 15; i++)
                    AB_RESULT[i] = AB_RESULT[i + 1];
            }
            AB_RESULT[AB_INDEX] = _result;
        }

        public bool Check_CyclingHit()
        {
            int i;

            //4가지 타입이 등장했는지... 4가지 안타이벤트가 등장했는지
            bool[] chk = new bool[4] { false, false, false, false };
            // Scans one entry past the count of at-bats in record slot 1, so a result already
            // stored at the next index is included; the scan stops at the end of the 16-entry
            // AB_RESULT array.
            for (i = 0; i < Math.Min(Get_Record(EnumList.BAT_RECORD.AB, 1) + 1, AB_RESULT.Length); i++)
            {
                // The fourth flag also accepts an infield hit or a good slug besides a homer. Each
                // kind counts once, in any order.
                if (AB_RESULT[i] == (int)EnumList.PLEVENTS.H1B_LEFT || AB_RESULT[i] == (int)EnumList.PLEVENTS.H1B_RIGHT)
                {
                    chk[0] = true;
                }
                else if (AB_RESULT[i] == (int)EnumList.PLEVENTS.H2B_LEFT || AB_RESULT[i] == (int)EnumList.PLEVENTS.H2B_RIGHT)
                {
                    chk[1] = true;
                }
                else if (AB_RESULT[i] == (int)EnumList.PLEVENTS.H3B_LEFT || AB_RESULT[i] == (int)EnumList.PLEVENTS.H3B_RIGHT)
                {
                    chk[2] = true;
                }

                else if (AB_RESULT[i] == (int)EnumList.PLEVENTS.HR_LEFT 
                    || AB_RESULT[i] == (int)EnumList.PLEVENTS.HR_RIGHT
                    || AB_RESULT[i] == (int)EnumList.PLEVENTS.INFIELDHILT
                    || AB_RESULT[i] == (int)EnumList.PLEVENTS.GOODSLUG)
                {
                    chk[3] = true;
                }
            }

            if (chk[0] == true && chk[1] == true && chk[2] == true && chk[3] == true)
            {
                return true;
            }

            return false;
        }
    }
}
