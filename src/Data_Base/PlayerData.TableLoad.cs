using UnityEngine;
using System.Collections.Generic;

using Util;
using File_Mgr;
using EnumList;

namespace Data_Base
{
	/// <summary>
	/// PlayerData 의 시작 테이블 읽기. 카드와 팀 표는 Database.LoadTextTable 의 텍스트 표
	/// ("c_dbfile/이름", 탭으로 나눈 줄)이고, 세트덱과 잠재력은 FileManager 의 이진 파일이다.
	/// </summary>
	public partial class PlayerData
	{
		public int[] m_nTutorialTeam = new int[0];
		private List<int> m_listVolatilityUseItem = new List<int>();

		#region 카드 / 팀 표
		/// <summary>
		/// InitLoad 가 부르는 표 하나를 읽는다.
		/// </summary>
		public void TableDataLoad(eDBINFO_TABLE_INDEX _table)
		{
			switch (_table)
			{
			case eDBINFO_TABLE_INDEX.eDBINFO_TABLE_NAME_LIST: LoadNameList(); break;
			case eDBINFO_TABLE_INDEX.eDBINFO_TABLE_BALL_LIST: LoadBallList(); break;
			case eDBINFO_TABLE_INDEX.eDBINFO_TABLE_BATTER_CARD: LoadBatterCard(); break;
			case eDBINFO_TABLE_INDEX.eDBINFO_TABLE_PITCHER_CARD: LoadPitcherCard(); break;
			case eDBINFO_TABLE_INDEX.eDBINFO_TABLE_COACH_CARD: LoadCoachCard(); break;
			case eDBINFO_TABLE_INDEX.eDBINFO_TABLE_CHEER_CARD: LoadCheerCard(); break;
			case eDBINFO_TABLE_INDEX.eDBINFO_TABLE_BASIC_TEAM:
				m_BasicTeam = LoadTeams("basic_team");
				m_TeamAbility = new stTEAM_ABILITY[m_BasicTeam.Length];
				for (int i = 0; i < m_BasicTeam.Length; i++)
					m_TeamAbility[i] = m_BasicTeam[i].Get_Ability();
				break;
			case eDBINFO_TABLE_INDEX.eDBINFO_TABLE_SINGLE_TEAM: m_SingleTeam = LoadTeams("single_team"); break;
			case eDBINFO_TABLE_INDEX.eDBINFO_TABLE_LEAGUE_TEAM: m_LeagueTeam = LoadTeams("league_team"); break;
			case eDBINFO_TABLE_INDEX.eDBINFO_TABLE_HITTING_BALL: LoadHittingBall(); break;
			case eDBINFO_TABLE_INDEX.eDBINFO_TABLE_SETDECK:
				m_pSetDeckData = FileManager.GetInstance().File_Load((int)eDBINFO_FILE_NAME.FILE_NAME_TABLE_SETDECK);
				break;
			case eDBINFO_TABLE_INDEX.eDBINFO_TABLE_USE_ITEM: Database.GetInstance().DB_Load_UseItem(); break;
			case eDBINFO_TABLE_INDEX.eDBINFO_TABLE_EXPAIN: LoadExpain(); break;
			}
		}

		private static int I(string[] r, int c) { return Database.ToInt(r, c); }
		private static float F(string[] r, int c) { return Database.ToFloat(r, c); }
		private static string S(string[] r, int c) { return Database.ToStr(r, c); }

		// 표 "name_list": sidx, 이름, 포즈, 피부, 눈, 수염, 안경, 머리, 모자, 체형
		private void LoadNameList()
		{
			m_dicNameTable.Clear();
			foreach (string[] r in Database.LoadTextTable("name_list"))
			{
				PlayerInfo p = new PlayerInfo();
				p.Clear();
				p.sidx = I(r, 0);
				p.name = S(r, 1);
				p.pose = (short)I(r, 2);
				p.skin = (short)I(r, 3);
				p.eye_shape = (short)I(r, 4);
				p.mus_shape = (short)I(r, 5);
				p.glass = (short)I(r, 6);
				p.hair = (short)I(r, 7);
				p.cap = (short)I(r, 8);
				p.body = (short)I(r, 9);
				m_dicNameTable[p.sidx] = p;
			}
		}

		private PlayerInfo GetPlayerInfo(int _sidx)
		{
			PlayerInfo p;
			if (m_dicNameTable.TryGetValue(_sidx, out p))
				return p;
			p = new PlayerInfo();
			p.Clear();
			p.sidx = _sidx;
			return p;
		}

		// 표 "ball_list": 구종 번호, 스탯, DB 번호, 한글명, 영문명, 구종군, 종류, 최저 구속, 최고 구속
		private void LoadBallList()
		{
			m_listBallType.Clear();
			foreach (string[] r in Database.LoadTextTable("ball_list"))
			{
				pitchingBalltype b = new pitchingBalltype();
				b.Clear();
				b.idx = (short)I(r, 0);
				b.stat = (short)I(r, 1);
				b.sidx = (short)I(r, 2);
				b.kor_name = S(r, 3);
				b.eng_name = S(r, 4);
				b.group = (short)I(r, 5);
				b.type = (short)I(r, 6);
				b.min_spd = (short)I(r, 7);
				b.max_spd = (short)I(r, 8);
				m_listBallType.Add(b);
			}
		}

		/// <summary>
		/// 표 "batter_card": 번호, sidx, 등급, 주포지션, 부포지션, 타격손, 수비속성, 팀, 연도, 날씨, 파워, 컨택,
		/// 스피드, 송구, 수비, 타율, 홈런, 도루, 유니폼, 희귀도, 최대레벨, 최대등급, 다음등급, 잠재력 3칸, 강화, 설명
		/// </summary>
		private void LoadBatterCard()
		{
			m_dicBatterTable.Clear();
			foreach (string[] r in Database.LoadTextTable("batter_card"))
			{
				BatterInfo b = new BatterInfo();
				b.Clear();
				b.serial_idx = 0;
				b.Index = I(r, 0);
				b.sidx = I(r, 1);
				b.player = GetPlayerInfo(b.sidx);
				b.grade = I(r, 2);
				b.position1 = I(r, 3);
				b.position2 = I(r, 4);
				b.hand1 = I(r, 5);
				b.hand2 = I(r, 6);
				b.team = I(r, 7);
				b.year = I(r, 8);
				b.weather = I(r, 9);
				b.pow = I(r, 10);
				b.con = I(r, 11);
				b.spd = I(r, 12);
				b.thro = I(r, 13);
				b.def = I(r, 14);
				b.avg = F(r, 15);
				b.hr = I(r, 16);
				b.stl = I(r, 17);
				b.uniform = I(r, 18);
				b.rating = I(r, 19);
				b.maxLevel = I(r, 20);
				b.maxGrade = I(r, 21);
				b.nextGrade = I(r, 22);
				b.gradeUpIdx = b.Index;	// 등급업이 되는 카드: 같은 카드의 다음 등급
				for (int i = 0; i < 3; i++)
					b.potential[i] = I(r, 23 + i);
				b.enchant = (CARD_ENCHANT)I(r, 26);
				b.playerDesc = S(r, 27);
				m_dicBatterTable[b.Index] = b;
			}
		}

		/// <summary>
		/// 표 "pitcher_card": 번호, sidx, 등급, 포지션, 투구손, 속성, 팀, 연도, 날씨, 제구, 체력, 평균자책, 승, 패,
		/// 세이브, 유니폼, 희귀도, 최대레벨, 최대등급, 다음등급, 잠재력 3칸, 강화, 구종 수, (구종 번호, 스탯) 5쌍, 설명
		/// </summary>
		private void LoadPitcherCard()
		{
			m_dicPitcherTable.Clear();
			foreach (string[] r in Database.LoadTextTable("pitcher_card"))
			{
				PitcherInfo p = new PitcherInfo();
				p.Index = I(r, 0);
				p.sidx = I(r, 1);
				p.player = GetPlayerInfo(p.sidx);
				p.grade = I(r, 2);
				p.position1 = I(r, 3);
				p.hand1 = I(r, 4);
				p.hand2 = I(r, 5);
				p.team = I(r, 6);
				p.year = I(r, 7);
				p.weather = I(r, 8);
				p.cont = I(r, 9);
				p.sta = I(r, 10);
				p.era = F(r, 11);
				p.win = I(r, 12);
				p.lose = I(r, 13);
				p.save = I(r, 14);
				p.uniform = I(r, 15);
				p.rating = I(r, 16);
				p.maxLevel = I(r, 17);
				p.maxGrade = I(r, 18);
				p.nextGrade = I(r, 19);
				p.gradeUpIdx = p.Index;
				for (int i = 0; i < 3; i++)
					p.potential[i] = I(r, 20 + i);
				p.enchant = (CARD_ENCHANT)I(r, 23);
				p.balltype_count = Mathf.Min(I(r, 24), PitcherInfo.BALL_MAX);
				for (int i = 0; i < p.balltype_count; i++)
					p.ball[i] = GetBallTypeByIndex((short)I(r, 25 + i * 2), (short)I(r, 26 + i * 2));
				p.playerDesc = S(r, 35);
				Utility.G_SetInt(p.g_level, 0);
				p.current_stamina[1] = p.sta;
				m_dicPitcherTable[p.Index] = p;
			}
		}

		// 표 "coach_card": 번호, sidx, 등급, 종류, 팀, 연도, 리더십 3칸, 승, 패, 무, 유니폼, 설명
		private void LoadCoachCard()
		{
			m_dicStaffTable.Clear();
			foreach (string[] r in Database.LoadTextTable("coach_card"))
			{
				StaffInfo s = new StaffInfo();
				s.Clear();
				s.Index = I(r, 0);
				s.sidx = I(r, 1);
				s.player = GetPlayerInfo(s.sidx);
				s.grade = I(r, 2);
				s.position = I(r, 3);
				s.team = I(r, 4);
				s.year = I(r, 5);
				for (int i = 0; i < 3; i++)
					s.leadership[i] = I(r, 6 + i);
				s.win = I(r, 9);
				s.lose = I(r, 10);
				s.draw = I(r, 11);
				s.uniform = I(r, 12);
				s.desc = S(r, 13);
				m_dicStaffTable[s.Index] = s;
			}
		}

		// 표 "cheer_card": 번호, sidx, 등급, 종류, 팀, 연도, 파워, 컨택, 스피드, 송구, 수비, 체력, 제구, (구종 번호, 스탯) 6쌍, 유니폼, 설명
		private void LoadCheerCard()
		{
			m_dicCheerTable.Clear();
			foreach (string[] r in Database.LoadTextTable("cheer_card"))
			{
				CheerInfo c = new CheerInfo();
				c.Clear();
				c.Index = I(r, 0);
				c.sidx = I(r, 1);
				c.player = GetPlayerInfo(c.sidx);
				c.grade = I(r, 2);
				c.position = I(r, 3);
				c.team = I(r, 4);
				c.year = I(r, 5);
				c.pow = I(r, 6);
				c.con = I(r, 7);
				c.spd = I(r, 8);
				c.thro = I(r, 9);
				c.def = I(r, 10);
				c.sta = I(r, 11);
				c.cont = I(r, 12);
				for (int i = 0; i < 6; i++)
				{
					c.ballidx[i] = I(r, 13 + i * 2);
					c.ballstat[i] = I(r, 14 + i * 2);
				}
				c.uniform = I(r, 25);
				c.desc = S(r, 26);
				m_dicCheerTable[c.Index] = c;
			}
		}

		/// <summary>
		/// 팀 표: 클라이언트 번호, DB 번호, 로고, 이름, 타자 카드 번호들, 투수 카드 번호들, 코치 카드 번호들,
		/// 응원단 카드 번호들, 선발 타자들의 수비 위치 (1 지명타자, 2 포수 … 9 우익수; 없으면 카드의 주 포지션) (번호들은 쉼표로 나눈다). 표 줄 순서가 배열 순서.
		/// </summary>
		private TeamInfo[] LoadTeams(string _table)
		{
			List<string[]> rows = Database.LoadTextTable(_table);
			TeamInfo[] teams = new TeamInfo[rows.Count];
			for (int t = 0; t < rows.Count; t++)
				teams[t] = MakeTeam(rows[t]);
			return teams;
		}

		private static int[] IdList(string[] r, int c)
		{
			List<int> list = new List<int>();
			foreach (string s in S(r, c).Split(','))
			{
				int v;
				if (int.TryParse(s.Trim(), out v))
					list.Add(v);
			}
			return list.ToArray();
		}

		private TeamInfo MakeTeam(string[] r)
		{
			TeamInfo team = new TeamInfo();
			team.client_idx = I(r, 0);
			team.db_idx = I(r, 1);
			team.teamLogo = I(r, 2);
			team.teamName = S(r, 3);
			int[] bats = IdList(r, 4);
			int[] positions = IdList(r, 8);
			for (int i = 0; i < bats.Length && i < team.m_tblBI.Length; i++)
			{
				BatterInfo b = GetBatterByIndex(bats[i]);
				if (b != null) b.currentPosition = i < positions.Length ? positions[i] : b.position1;
				team.SetBatter(i, b);
			}
			int[] pits = IdList(r, 5);
			for (int i = 0; i < pits.Length && i < team.m_tblPI.Length; i++)
				team.SetPitcher(i, GetPitcherByIndex(pits[i]));
			int[] staffs = IdList(r, 6);
			for (int i = 0; i < staffs.Length && i < team.m_tblSI.Length; i++)
			{
				StaffInfo s = GetStaffByIndex(staffs[i]);
				if (s != null)
				{
					s.setTeamInfo(team);
					team.m_tblSI[i] = s;
				}
			}
			int[] cheers = IdList(r, 7);
			for (int i = 0; i < cheers.Length && i < team.m_tblCI.Length; i++)
			{
				CheerInfo c = GetCheerByIndex(cheers[i]);
				if (c != null)
				{
					c.setTeamInfo(team);
					team.m_tblCI[i] = c;
				}
			}
			team.setPotential();
			return team;
		}

		// 표 "hitting_ball": 번호, 파워 최소/최대, 폭 최소/최대, 높이 최소/최대, 카메라 6개, 카메라 줌 6개
		private void LoadHittingBall()
		{
			List<string[]> rows = Database.LoadTextTable("hitting_ball");
			m_Hitting_ball_type = new stHITTING[rows.Count];
			for (int i = 0; i < rows.Count; i++)
			{
				string[] r = rows[i];
				stHITTING h = new stHITTING();
				h.idx = I(r, 0);
				h.p_min = F(r, 1); h.p_max = F(r, 2);
				h.w_min = F(r, 3); h.w_max = F(r, 4);
				h.h_min = F(r, 5); h.h_max = F(r, 6);
				h.camera1 = I(r, 7); h.camera2 = I(r, 8); h.camera3 = I(r, 9);
				h.camera4 = I(r, 10); h.camera5 = I(r, 11); h.camera6 = I(r, 12);
				h.camera1_zoom = I(r, 13); h.camera2_zoom = I(r, 14); h.camera3_zoom = I(r, 15);
				h.camera4_zoom = I(r, 16); h.camera5_zoom = I(r, 17); h.camera6_zoom = I(r, 18);
				m_Hitting_ball_type[i] = h;
			}
		}

		// 표 "expain": 번호, 값 개수, 값…
		private void LoadExpain()
		{
			m_tblEX.Clear();
			foreach (string[] r in Database.LoadTextTable("expain"))
			{
				ExpainInfo e = new ExpainInfo();
				e.Clear();
				e.Index = I(r, 0);
				e.count = I(r, 1);
				e.init();
				for (int i = 0; i < e.count; i++)
					e.value[i] = I(r, 2 + i);
				m_tblEX.Push(e);
			}
		}

		/// <summary>
		/// 도전 모드 스테이지의 상대 팀: 표 "challenge_lineup" 의 _lineup 번째 줄 (팀 표와 같은 칸).
		/// </summary>
		public void SetChallengeTeam(int _lineup)
		{
			List<string[]> rows = Database.LoadTextTable("challenge_lineup");
			if (_lineup < 0 || _lineup >= rows.Count)
			{
				m_RivalTeam.Clear();
				return;
			}
			m_RivalTeam = MakeTeam(rows[_lineup]);
		}
		#endregion

		#region 잠재력 (이진)
		/// <summary>
		/// m_pPotenData: short 개수, 줄마다 short 번호, (short 길이 + UTF-8) 이름, 설명, byte 종류 2개, byte 값 2개,
		/// short 아이콘. m_stPotenial 은 번호로 찾는다.
		/// </summary>
		public void SetPotentialArray()
		{
			if (m_pPotenData == null)
				return;
			byte[] buf = m_pPotenData;
			int at = 0;
			int count = Utility.GetInstance().ByteToShort(buf, at); at += 2;
			List<stPOTENIALTYPE> list = new List<stPOTENIALTYPE>();
			int maxIdx = 0;
			for (int i = 0; i < count; i++)
			{
				stPOTENIALTYPE st = new stPOTENIALTYPE();
				st.Clear();
				st.idx = Utility.GetInstance().ByteToShort(buf, at); at += 2;
				int len = Utility.GetInstance().ByteToShort(buf, at); at += 2;
				st.name = System.Text.Encoding.UTF8.GetString(buf, at, len); at += len;
				len = Utility.GetInstance().ByteToShort(buf, at); at += 2;
				st.desc = System.Text.Encoding.UTF8.GetString(buf, at, len); at += len;
				st.type = new byte[2] { buf[at], buf[at + 1] }; at += 2;
				st.value = new byte[2] { buf[at], buf[at + 1] }; at += 2;
				st.icon = Utility.GetInstance().ByteToShort(buf, at); at += 2;
				list.Add(st);
				if (st.idx > maxIdx) maxIdx = st.idx;
			}
			m_stPotenial = new stPOTENIALTYPE[maxIdx + 1];
			for (int i = 0; i < m_stPotenial.Length; i++)
			{
				m_stPotenial[i].Clear();
				m_stPotenial[i].type = new byte[2];
				m_stPotenial[i].value = new byte[2];
			}
			foreach (stPOTENIALTYPE st in list)
				m_stPotenial[st.idx] = st;
		}
		#endregion

		#region 작은 표들
		// 표 "stadium_levelup": 레벨, 가격
		public void SetStadiumLevelUpList()
		{
			m_stStadiumLevelUpList.Clear();
			foreach (string[] r in Database.LoadTextTable("stadium_levelup"))
			{
				stSTADIUM_LEVELUP st = new stSTADIUM_LEVELUP();
				st.level = I(r, 0);
				st.price = I(r, 1);
				m_stStadiumLevelUpList.Add(st);
			}
		}

		// 표 "kakao_invite": 표 번호, 초대 수, 보상 종류, 보상 번호, 제목, 설명
		public void SetKakao_Invite_List()
		{
			m_stKakao_Invite_data.Clear();
			foreach (string[] r in Database.LoadTextTable("kakao_invite"))
			{
				stKAKAO_INVITE_DATA st = new stKAKAO_INVITE_DATA();
				st.tableNumber = I(r, 0);
				st.count = I(r, 1);
				st.type = I(r, 2);
				st.index = I(r, 3);
				st.title = S(r, 4);
				st.desc = S(r, 5);
				m_stKakao_Invite_data.Add(st);
			}
		}

		private static List<stMiddlePurpose> LoadMiddlePurpose(string _table)
		{
			List<stMiddlePurpose> years = new List<stMiddlePurpose>();
			foreach (string[] r in Database.LoadTextTable(_table))
			{
				stMiddlePurpose.stMiddleData d = new stMiddlePurpose.stMiddleData();
				d.index = I(r, 0);
				d.year = I(r, 1);
				d.type = I(r, 2);
				d.rewardType = I(r, 3);
				d.rewardIdex = I(r, 4);
				d.rewardCount = I(r, 5);
				d.ratio = I(r, 6);
				d.active = I(r, 7);
				while (years.Count <= d.year)
				{
					stMiddlePurpose y = new stMiddlePurpose();
					y.Clear();
					years.Add(y);
				}
				years[d.year].stMiddle.Add(d);
			}
			return years;
		}

		// 표 "middle_purpose": 번호, 시즌(0 부터), 목표 종류, 보상 종류, 보상 번호, 보상 수, 확률, 사용 — 시즌별로 묶는다
		public void SetMiddlePurpose()
		{
			m_stMiddlePurpose = LoadMiddlePurpose("middle_purpose");
		}

		// 표 "middle_purpose_data": 시즌, 목표 이름, 최소, 최대
		public void SetMiddlePurposeData()
		{
			m_stMiddlePurposeData.Clear();
			foreach (string[] r in Database.LoadTextTable("middle_purpose_data"))
			{
				int year = I(r, 0);
				while (m_stMiddlePurposeData.Count <= year)
				{
					stMiddlePurposeData y = new stMiddlePurposeData();
					y.Clear();
					m_stMiddlePurposeData.Add(y);
				}
				stMiddlePurposeData.stMiddleData d = new stMiddlePurposeData.stMiddleData();
				d.strName = S(r, 1);
				d.min = I(r, 2);
				d.max = I(r, 3);
				m_stMiddlePurposeData[year].stMiddle.Add(d);
			}
		}

		// 표 "middle_purpose_reward": middle_purpose 와 같은 칸
		public void SetMiddlePurposeRewardData()
		{
			m_stMiddlePurposeReward = LoadMiddlePurpose("middle_purpose_reward");
		}

		/// <summary>
		/// 표 "middle_purpose_reward2": middle_purpose 칸에 격자 행, 열을 더한 것. 시즌의 middleData[행, 열] 에 넣고
		/// middleDataMax 에 가장 큰 행을 둔다.
		/// </summary>
		public void SetMiddlePurposeRewardData2()
		{
			foreach (string[] r in Database.LoadTextTable("middle_purpose_reward2"))
			{
				stMiddlePurpose.stMiddleData d = new stMiddlePurpose.stMiddleData();
				d.index = I(r, 0);
				d.year = I(r, 1);
				d.type = I(r, 2);
				d.rewardType = I(r, 3);
				d.rewardIdex = I(r, 4);
				d.rewardCount = I(r, 5);
				d.ratio = I(r, 6);
				d.active = I(r, 7);
				int row = I(r, 8), col = I(r, 9);
				while (m_stMiddlePurposeReward.Count <= d.year)
				{
					stMiddlePurpose y = new stMiddlePurpose();
					y.Clear();
					m_stMiddlePurposeReward.Add(y);
				}
				stMiddlePurpose st = m_stMiddlePurposeReward[d.year];
				if (row < 0 || row >= st.middleData.GetLength(0) || col < 0 || col >= st.middleData.GetLength(1))
					continue;
				st.middleData[row, col] = d;
				if (row > st.middleDataMax) st.middleDataMax = row;
				m_stMiddlePurposeReward[d.year] = st;
			}
		}

		private static List<stCustomData> LoadCustom(string _table)
		{
			List<stCustomData> list = new List<stCustomData>();
			foreach (string[] r in Database.LoadTextTable(_table))
			{
				stCustomData st = new stCustomData();
				st.m_nTeamIdx = I(r, 0);
				st.m_nSort = I(r, 1);
				list.Add(st);
			}
			list.Sort((a, b) => a.m_nSort.CompareTo(b.m_nSort));
			return list;
		}

		// 표 "custom" / "custom_equip": 팀 DB 번호, 정렬 순서
		public void SetCustom() { m_CustomData = LoadCustom("custom"); }
		public void SetCustomEquip() { m_CustomEquipData = LoadCustom("custom_equip"); }

		// 표 "attend": 출석 번호, (다시 뽑기 이름, 번호, 종류) 최대 7쌍
		public void SetAttendData()
		{
			m_AttendData.Clear();
			foreach (string[] r in Database.LoadTextTable("attend"))
			{
				stAttendData st = new stAttendData();
				st.Clear();
				st.nAtdIdx = I(r, 0);
				for (int i = 0; i < st.strRetryName.Length && 1 + i * 3 < r.Length; i++)
				{
					st.strRetryName[i] = S(r, 1 + i * 3);
					st.nRetry_idx[i] = I(r, 2 + i * 3);
					st.nRetry_type[i] = I(r, 3 + i * 3);
				}
				m_AttendData.Add(st);
			}
		}

		// 표 "promo_card": 승급 카드 번호
		public void SetPromoCardInfo()
		{
			foreach (string[] r in Database.LoadTextTable("promo_card"))
				m_PromoCard.Add(I(r, 0));
		}

		// 표 "tutorial_team": 튜토리얼에서 주는 카드 번호들 (줄 순서)
		public void SetTutorialTeamArray()
		{
			List<string[]> rows = Database.LoadTextTable("tutorial_team");
			m_nTutorialTeam = new int[rows.Count];
			for (int i = 0; i < rows.Count; i++)
				m_nTutorialTeam[i] = I(rows[i], 0);
		}

		// 표 "volatility_use_item": 한 번 쓰면 없어지는 사용 아이템 번호
		public void setVolatilityUseItem()
		{
			m_listVolatilityUseItem.Clear();
			foreach (string[] r in Database.LoadTextTable("volatility_use_item"))
				m_listVolatilityUseItem.Add(I(r, 0));
		}

		/// <summary>
		/// 표 "ui_concept": 이름, 값 — UserInfo.m_stUiConcept 의 같은 이름 필드에 넣는다 (new_equip, new_equip2 …).
		/// </summary>
		public void SetUiConcept()
		{
			object concept = UserInfo.GetInstance().m_stUiConcept;
			foreach (string[] r in Database.LoadTextTable("ui_concept"))
			{
				System.Reflection.FieldInfo f = typeof(UserInfo.ST_UICONCEPT).GetField(S(r, 0).Trim());
				if (f != null && f.FieldType == typeof(int))
					f.SetValue(concept, I(r, 1));
			}
			UserInfo.GetInstance().m_stUiConcept = (UserInfo.ST_UICONCEPT)concept;
		}

		/// <summary>
		/// 표 "single_skip": 이닝, 스킵 가격 종류, 스킵 가격, 자동 진행 가격 종류, 자동 진행 가격.
		/// m_nSingleSkipCash[이닝, 0] 은 가격 종류, [이닝, 1] 은 가격.
		/// </summary>
		public void Set_SingleSkip()
		{
			List<string[]> rows = Database.LoadTextTable("single_skip");
			int max = 0;
			foreach (string[] r in rows)
				max = Mathf.Max(max, I(r, 0) + 1);
			m_nSingleSkipCash = new int[max, 2];
			m_nSingleAutoCash = new int[max, 2];
			foreach (string[] r in rows)
			{
				int inning = I(r, 0);
				m_nSingleSkipCash[inning, 0] = I(r, 1);
				m_nSingleSkipCash[inning, 1] = I(r, 2);
				m_nSingleAutoCash[inning, 0] = I(r, 3);
				m_nSingleAutoCash[inning, 1] = I(r, 4);
			}
		}
		#endregion

		#region 장비 표
		// 표 "equip": 번호, 2D, 3D, 이름, 부이름, 설명, 종류, 파츠, 등급, 팀 4칸, (능력 종류, 값) 3쌍, 디버프, 판매 종류, 판매가, 3D 종류
		public void Set_EquipData()
		{
			m_dicEquipTable.Clear();
			foreach (string[] r in Database.LoadTextTable("equip"))
			{
				stEquip_table st = new stEquip_table();
				st.Clear();
				st.index = I(r, 0);
				st.image_2d = S(r, 1);
				st.image_3d = S(r, 2);
				st.name = S(r, 3);
				st.name2 = S(r, 4);
				st.desc = S(r, 5);
				st.type = I(r, 6);
				st.parts = I(r, 7);
				st.grade = I(r, 8);
				for (int i = 0; i < 4; i++) st.team[i] = I(r, 9 + i);
				for (int i = 0; i < 3; i++)
				{
					st.ability_type[i] = I(r, 13 + i * 2);
					st.ability_value[i] = I(r, 14 + i * 2);
				}
				st.debuf = I(r, 19);
				st.sell_type = I(r, 20);
				st.sell_value = I(r, 21);
				st.image_3d_type = I(r, 22);
				m_dicEquipTable[st.index] = st;
			}
		}

		// 표 "equip_price": 등급, 해제/등급업/진화/거래/옵션/파츠 (종류, 값) 6쌍
		public void Set_EquipPriceData()
		{
			m_dicEquipPriceTable.Clear();
			foreach (string[] r in Database.LoadTextTable("equip_price"))
			{
				stEquip_Price st = new stEquip_Price();
				st.unequip_type = I(r, 1); st.unequip_value = I(r, 2);
				st.gradeup_type = I(r, 3); st.gradeup_value = I(r, 4);
				st.evolution_type = I(r, 5); st.evolution_value = I(r, 6);
				st.trade_type = I(r, 7); st.trade_value = I(r, 8);
				st.option_type = I(r, 9); st.option_value = I(r, 10);
				st.part_type = I(r, 11); st.part_value = I(r, 12);
				m_dicEquipPriceTable[I(r, 0)] = st;
			}
		}

		// 표 "equip_set": 번호, 이름, 종류, 등급, 팀 4칸, (능력 종류, 값) 2쌍
		public void Set_EquipSetData()
		{
			m_listEquipSet.Clear();
			foreach (string[] r in Database.LoadTextTable("equip_set"))
			{
				stEquip_Set st = new stEquip_Set();
				st.Clear();
				st.index = I(r, 0);
				st.name = S(r, 1);
				st.type = I(r, 2);
				st.grade = I(r, 3);
				for (int i = 0; i < 4; i++) st.team[i] = I(r, 4 + i);
				for (int i = 0; i < 2; i++)
				{
					st.ab_type[i] = I(r, 8 + i * 2);
					st.ab_value[i] = I(r, 9 + i * 2);
				}
				m_listEquipSet.Add(st);
			}
			// 높은 등급의 세트를 먼저 찾도록
			m_listEquipSet.Sort((a, b) => b.grade.CompareTo(a.grade));
		}

		// 표 "equip_evolution": 장비 번호, 진화한 장비 번호
		public void Set_EquipEvolutionData()
		{
			m_dicEquipEvolution.Clear();
			foreach (string[] r in Database.LoadTextTable("equip_evolution"))
			{
				stEquip_Evolution st = new stEquip_Evolution();
				st.index = I(r, 0);
				st.next = I(r, 1);
				m_dicEquipEvolution[st.index] = st;
			}
		}
		#endregion

		#region 보상 표 (처음 부를 때 읽는다)
		// 표 "levelup_present" / "honor_levelup_present": 레벨 순서로 보상 종류, 번호, 수
		private static void LoadPresent(List<stLEVEL_UP_PRESENT> _list, string _table)
		{
			foreach (string[] r in Database.LoadTextTable(_table))
			{
				stLEVEL_UP_PRESENT st = new stLEVEL_UP_PRESENT();
				st._type = I(r, 0);
				st._index = I(r, 1);
				st._count = I(r, 2);
				_list.Add(st);
			}
		}

		private void LoadRewardTables()
		{
			if (m_bRewardTableLoad)
				return;
			m_bRewardTableLoad = true;
			LoadPresent(m_listLevelUpPresent, "levelup_present");
			LoadPresent(m_listHonorLevelUpPresent, "honor_levelup_present");
			foreach (string[] r in Database.LoadTextTable("challenge_star_reward"))
			{
				stCHALLENGE_STAR_REWARD st = new stCHALLENGE_STAR_REWARD();
				st._indexDB = I(r, 0);
				st._missionCount = I(r, 1);
				st._rewardType = I(r, 2);
				st._rewardValue = I(r, 3);
				st._rewardCount = I(r, 4);
				m_listChallengeStarReward.Add(st);
			}
			// 표 "league_reward": 게임 종류, 보상 종류, 번호, 수, 순위 종류, 최소, 최대
			foreach (string[] r in Database.LoadTextTable("league_reward"))
			{
				int game = I(r, 0);
				while (m_LeagueRewardList.Count <= game)
				{
					stTABLE_LEAGUE_REWARD empty = new stTABLE_LEAGUE_REWARD();
					empty.Clear();
					m_LeagueRewardList.Add(empty);
				}
				stTABLE_LEAGUE_REWARD st = m_LeagueRewardList[game];
				if (st.length >= st.type.Length)
					continue;
				st.type[st.length] = I(r, 1);
				st.index[st.length] = I(r, 2);
				st.count[st.length] = I(r, 3);
				st.rankType[st.length] = I(r, 4);
				st.min[st.length] = I(r, 5);
				st.max[st.length] = I(r, 6);
				st.length++;
				m_LeagueRewardList[game] = st;
			}
		}
		private bool m_bRewardTableLoad = false;
		#endregion

		#region 채팅
		/// <summary>
		/// 얻은 카드를 채팅에 알릴지: 채팅방에는 레전드 이상, 전체 채팅에는 엘리트 이상.
		/// </summary>
		public bool Check_ChatViewCard(int _index, int _grade, int _type, E_CHATACQUIRE _where)
		{
			if (_index <= 0)
				return false;
			switch (_where)
			{
			case E_CHATACQUIRE.ROOM_CHAT: return _grade >= (int)eCARD_GRADE.LEGEND;
			case E_CHATACQUIRE.ALL_CHAT: return _grade > (int)eCARD_GRADE.RARE;
			default: return _grade > 0;
			}
		}

		/// <summary>
		/// 얻은 카드 알림을 채팅으로 보낼 목록에 _count 번 넣는다.
		/// </summary>
		public void Send_InsertSpecificPlayer(int _index, int _getType, int _cardType, int _count)
		{
			for (int i = 0; i < _count; i++)
			{
				ST_CHAT_HAVECARD item = new ST_CHAT_HAVECARD();
				item.Clear();
				item.gettype = _getType;
				item.cardtype = _cardType;
				item.cardindex = _index;
				item.level = 0;
				switch ((PLAYER_TYPE)_cardType)
				{
				case PLAYER_TYPE.BATTER: { BatterInfo b = GetBatterByIndex(_index); if (b != null) item.grade = b.grade; } break;
				case PLAYER_TYPE.PITCHER: { PitcherInfo p = GetPitcherByIndex(_index); if (p != null) item.grade = p.grade; } break;
				case PLAYER_TYPE.COACH: { StaffInfo s = GetStaffByIndex(_index); if (s != null) item.grade = s.grade; } break;
				case PLAYER_TYPE.CHEER: { CheerInfo c = GetCheerByIndex(_index); if (c != null) item.grade = c.grade; } break;
				}
				Chat_Manager.GetInstance().Add_SendChatData(item);
			}
		}
		#endregion
	}
}
