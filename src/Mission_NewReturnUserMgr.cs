/*
 * Loads the new-user and returning-user mission chain for the current player from a packed binary
 * table into up to ten slots, tracks which slot is active, and pushes progress to the server.
 * LoadData must run before SetServerInfo, which picks the active slot from the server's mission
 * index. Gameplay hooks such as PlayerCardLevelUp or CheckSetDeck all funnel into UpdateProgress.
 * UpdateProgress changes only the active slot, clamps it at its target, sends a save request and
 * refreshes the top frame. EndNewReturnMission discards the lazily created singleton, so the next
 * access starts unloaded.
 */
using UnityEngine;
using System.Text;
using Util;
using EnumList;

public sealed class Mission_NewReturnUserMgr {
    // enums
	public enum eMissionUserType : byte {
		eNewUser = 1,
		eReturnUser_ShortPeriod = 2,
		eReturnUser_LongPeriod = 3,
	}
    // structs
    public struct stNewReturnMission {
        public byte index;
        public eACHIEVE type;
        public string title;
        public string description;
        public int currentValue;
        public int totalValue;
        public eREWARD_TYPE rewardType;
        public int rewardValue;
        public int rewardCount;
        public byte shortCutType;
        /// <summary>
        /// Resets to sentinels: SetServerInfo and the slot UI treat index 255 as no mission, and
        /// both enums use their MAX members.
        /// </summary>
        public void Clear() {
            index = 255;
            type = eACHIEVE.MAX;
            title = string.Empty;
            description = string.Empty;
            currentValue = 0;
            totalValue = 0;
            rewardType = eREWARD_TYPE.eREWARD_TYPE_MAX;
            rewardValue = 0;
            rewardCount = 0;
            shortCutType = 0;
        }
    }//mission

    // vars
    static Mission_NewReturnUserMgr m_Instance;
    /// <summary>
    /// Holds a fixed ten entries, filled in table order by LoadData. SetServerInfo and the slot UI
    /// address them by mission index % 10, so the two agree only when the player's missions appear
    /// in order with indices ending 0, 1, 2 and so on. The array is null before loading and after
    /// EndNewReturnMission.
    /// </summary>
    stNewReturnMission[] m_Slots;
    /// <summary>
    /// Raw mission index from the server; the slot UI draws rows below it as complete and rows
    /// above it as locked.
    /// </summary>
    byte m_CurrentMissionIdx;
    byte m_CurrentSlotIdx;
    /// <summary>
    /// Set once a save request is due; UpdateProgress clears it again right after sending.
    /// </summary>
    bool m_bUpdateToServer;
    /// <summary>
    /// Makes LoadData parse the table once per manager instance; a fresh instance after
    /// EndNewReturnMission parses it again.
    /// </summary>
    bool m_bLoadComplete;


    private Mission_NewReturnUserMgr() {
        m_Slots = null;
        m_CurrentMissionIdx = 0;
        m_CurrentSlotIdx = 0;
        m_bUpdateToServer = false;
        m_bLoadComplete = false;
    }

    public static Mission_NewReturnUserMgr instance {
        get {
            if (m_Instance == null) { m_Instance = new Mission_NewReturnUserMgr(); }
            return m_Instance;
        }
    }

    public byte currentMissionIdx {
        get { return m_CurrentMissionIdx; }
    }

    public byte currentSlotIdx {
        get { return m_CurrentSlotIdx; }
    }

    public bool updateToServer {
        get { return m_bUpdateToServer; }
    }

    /// <summary>
    /// Record layout after a 2-byte count: 4-byte mission index, 1-byte user type, 1-byte mission
    /// type, 2-byte-length UTF-8 title and description, 4-byte target, 2-byte reward type, 4-byte
    /// reward value, 4-byte reward count, 1-byte shortcut type. The cursor must pass over every
    /// record, matching or not, to stay aligned.
    /// </summary>
    public void LoadData() {
        if (m_bLoadComplete) { return; }

        TextAsset ta = AssetBundleManager.GetInstance().LoadAsset_TextAsset("c_dbfile/new_mission_data");
        int index = 0;
        short groupCount = Utility.GetInstance().ByteToShort(ta.bytes, index); index += 2;

        m_Slots = new stNewReturnMission[10];//because mission per group is less than or equal to 10

        byte missionIdx = 0;
        byte userType = 0;
        byte missionType = 0;
        byte slotIdx = 0;
        int count = 0;
        string text = string.Empty;
        byte shortCutType = 0;

		bool bSkip = false;

        for (ushort i = 0; i < groupCount; ++i) {

			missionIdx = (byte)Utility.GetInstance().ByteToInt(ta.bytes, index); index += 4;
			userType = ta.bytes[index++];
			missionType = ta.bytes[index++];
			// Only records for the player's user type become slots; the others are read and
			// discarded.
			if (userType == AchieveManager.instance.userType)
			{
				bSkip = false;
			}
			else
			{
				bSkip = true;
			}

			if (bSkip == true)
			{
				// Reads the same fields as the branch below only to advance index. Example: a
				// 6-byte title and a 20-byte description make the record 4+1+1+2+6+2+20+4+2+4+4+1
				// = 51 bytes.
				count = Utility.GetInstance().ByteToShort(ta.bytes, index); index += 2;
				text = Encoding.UTF8.GetString(ta.bytes, index, count); index += count;
				
				count = Utility.GetInstance().ByteToShort(ta.bytes, index); index += 2;
				text = Encoding.UTF8.GetString(ta.bytes, index, count); index += count;

				count = Utility.GetInstance().ByteToInt(ta.bytes, index); index += 4;
			
				count = Utility.GetInstance().ByteToShort(ta.bytes, index); index += 2; 
			
				count = Utility.GetInstance().ByteToInt(ta.bytes, index); index += 4;
				
				count = Utility.GetInstance().ByteToInt(ta.bytes, index); index += 4; 

				shortCutType = ta.bytes[index++];
			}
			else
			{
	            m_Slots[slotIdx].index = missionIdx;
				m_Slots[slotIdx].type = (eACHIEVE)missionType;

				count = Utility.GetInstance().ByteToShort(ta.bytes, index); index += 2;
				m_Slots[slotIdx].title = Encoding.UTF8.GetString(ta.bytes, index, count); index += count;
				
				count = Utility.GetInstance().ByteToShort(ta.bytes, index); index += 2;
				m_Slots[slotIdx].description = Encoding.UTF8.GetString(ta.bytes, index, count); index += count;
				// The table stores line breaks as a literal backslash followed by n, and this
				// turns them into real newlines.
				m_Slots[slotIdx].description = m_Slots[slotIdx].description.Replace("\\n", "\n");

				m_Slots[slotIdx].totalValue = Utility.GetInstance().ByteToInt(ta.bytes, index); index += 4;
			
				m_Slots[slotIdx].rewardType = (eREWARD_TYPE)Utility.GetInstance().ByteToShort(ta.bytes, index); index += 2; 
			
				m_Slots[slotIdx].rewardValue = Utility.GetInstance().ByteToInt(ta.bytes, index); index += 4;
				
				m_Slots[slotIdx].rewardCount = Utility.GetInstance().ByteToInt(ta.bytes, index); index += 4; 

				m_Slots[slotIdx].shortCutType = ta.bytes[index++];

				slotIdx++;

				// After ten slots, any later matching records are never read.
				if (slotIdx >= 10) { break; }

			}

        }//for

        m_bLoadComplete = true;
    }//LoadData

    /// <summary>
    /// m_Slots must already be allocated by LoadData, because this method does not check for null.
    /// Example: missionIndex 23 selects slot 3 and stores currentValue there.
    /// </summary>
    public void SetServerInfo(byte missionIndex, int currentValue) {
        if (missionIndex.Equals(255)) { return; }
        // Rejects indices ending in 9, such as 19, so slot 9 never becomes active.
        if ((missionIndex % 10) >= 9) { return; }

        m_CurrentMissionIdx = missionIndex;
        m_CurrentSlotIdx = (byte)(m_CurrentMissionIdx % 10);
        m_Slots[m_CurrentSlotIdx].currentValue = currentValue;
    }

    public stNewReturnMission GetCurrentMissionInfo() {
        // Before loading, callers get a default struct whose index is 0, not the 255 sentinel that
        // Clear sets.
        if (m_Slots == null) { return new stNewReturnMission(); }
        return m_Slots[m_CurrentSlotIdx];
    }

    public stNewReturnMission GetMissionInfo(int index) {
        if (m_Slots == null) { return new stNewReturnMission(); }
        if (index >= m_Slots.Length || index < 0) { return new stNewReturnMission(); }
        return m_Slots[index];
    }

    // client에서 임무수행을 하면 서버에 요청하고 ui갱신
    public void UpdateProgress(eACHIEVE type, int currentValue, int totalValue=0) {
        // A positive currentValue is added as an increment. Otherwise totalValue becomes the new
        // absolute progress. The active slot changes only when its type equals type and the
        // tutorial check passes.
        if (m_Slots == null) { return; }
        if (!m_Slots[m_CurrentSlotIdx].type.Equals(type)) { return; }
        if (!TutorialMgr.GetInstance().IsTutorial(eTUTORIAL.MENU_TEAM_15)) { return; }
        // Example: with target 5 and progress 3, a call with currentValue 4 gives 7, which the
        // clamp below lowers to 5.
        if (currentValue > 0) {
            m_Slots[m_CurrentSlotIdx].currentValue += currentValue;
            m_bUpdateToServer = true;
        }
        else {
            if (type.Equals(eACHIEVE.TRY_HRBATTLE_CWIN) || type.Equals(eACHIEVE.TRY_CB_CWIN)) { // 홈런존, 배틀로얄
                // With totalValue 0, existing progress drops to -1 rather than 0. For example,
                // target 3 with progress 2 becomes -1, while no progress yet stays 0.
                if (totalValue == 0) {
                    if(m_Slots[m_CurrentSlotIdx].currentValue > 0) {
                        m_Slots[m_CurrentSlotIdx].currentValue = -1; // 진행도를 되돌림
                        m_bUpdateToServer = true;
                    } else {
                        m_Slots[m_CurrentSlotIdx].currentValue = totalValue;
                        m_bUpdateToServer = true;
                    }
                } else {
                    m_Slots[m_CurrentSlotIdx].currentValue = totalValue;
                    m_bUpdateToServer = true;
                }
            }
            else {
                m_Slots[m_CurrentSlotIdx].currentValue = totalValue;
                m_bUpdateToServer = true;
            }
        }

        // Pinning progress to exactly totalValue is what HaveToReward and the slot UI read as
        // complete.
        if (m_Slots[m_CurrentSlotIdx].currentValue >= m_Slots[m_CurrentSlotIdx].totalValue) {
            m_Slots[m_CurrentSlotIdx].currentValue = m_Slots[m_CurrentSlotIdx].totalValue; // 완료 상태일 땐 무조건 고정한다.
        }

        // Every path past the three guards sets the flag, so each accepted call sends exactly one
        // save request.
        if (m_bUpdateToServer) {
            Network_Web.Net_Mgr.GetInstance().Web_Request(eWEBCOMM.LOGIN_NEWCOMEBACKMISSIONSAVE);
            m_bUpdateToServer = false;

            // Update ui
            if (UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.ViewManager.E_VIEWMODE.NORMAL) {
                // The widget is refreshed only in NORMAL view mode; in other modes the save
                // request is still sent.
                Frame_Top.GetInstance().ShowNewReturnUserMission((eMissionUserType)AchieveManager.instance.userType);
            }
        }
    }



	public void EndNewReturnMission()
	{
		Frame_Top.GetInstance().HideNewReturnUserMission((eMissionUserType)AchieveManager.instance.userType);

        // m_Slots must be non-null here, because it is indexed without a check.
        for (int i = 0; i < m_Slots.Length; ++i) {
            m_Slots[i].Clear();
        }

        m_Slots = null;
		// References held elsewhere keep the old object, which now has null slots.
		m_Instance = null;
	}

    // 테스트 서버에서만 스킵 가능하게 한다.
    public void EndProgress() {
        if (Game_Setting.Get_Server().Equals(SERVER_TYPE.TEST) || Game_Setting.Get_Server().Equals(SERVER_TYPE.QA)) {
            // Completes the active slot directly, without UpdateProgress's type and tutorial
            // checks.
            m_Slots[m_CurrentSlotIdx].currentValue = m_Slots[m_CurrentSlotIdx].totalValue;
            m_bUpdateToServer = true;
            Network_Web.Net_Mgr.GetInstance().Web_Request(eWEBCOMM.LOGIN_NEWCOMEBACKMISSIONSAVE);
            Frame_Top.GetInstance().ShowNewReturnUserMission((eMissionUserType)AchieveManager.instance.userType);
        }
    }
    public bool HaveToReward() {
        if (m_Slots == null) { return false; }
        // Uses the same completion test as the slot UI, relying on UpdateProgress clamping
        // progress at totalValue.
        if (m_Slots[m_CurrentSlotIdx].currentValue >= m_Slots[m_CurrentSlotIdx].totalValue) { return true; }
        return false;
    }


    // Client Check Method
    public void PlayerCardLevelUp() {
        // Each slot of a matching type triggers a call, but UpdateProgress applies every call to
        // the active slot only, and only if that slot has the same type.
        for (byte i = 0; i < m_Slots.Length; ++i) {
            switch (m_Slots[i].type) {
                case eACHIEVE.TRY_PLAYER_LEVELUP:
                    this.UpdateProgress(m_Slots[i].type, 1);
                    break;
                case eACHIEVE.TRY_PLAYER_LEVELUP_NORMAL:
                case eACHIEVE.TRY_PLAYER_LEVELUP_SPECIAL:
                case eACHIEVE.TRY_PLAYER_LEVELUP_RARE:
                case eACHIEVE.TRY_PLAYER_LEVELUP_PLATINUM:
                case eACHIEVE.TRY_PLAYER_LEVELUP_ELITE:
                case eACHIEVE.TRY_PLAYER_LEVELUP_LEGEND:
                    // Set_CardData fills the array: element 0 is read as a card grade, and element
                    // 1 is compared with the slot's target.
                    int[] cardinfo = new int[2];
                    Card_Utill.GetInstance().Set_CardData(cardinfo);
                    if (AchieveManager.instance.CheckValidGrade(m_Slots[i].type, (eCARD_GRADE)cardinfo[0]) && cardinfo[1] >= m_Slots[i].totalValue) {
                        // Passing the target as an increment completes the slot in one call; for
                        // example, target 10 and progress 0 gives 10.
                        this.UpdateProgress(m_Slots[i].type, m_Slots[i].totalValue);
                    }
                    break;
            }
        }
    }
    public void CheckHomerunSkill() {
        // bFindType is reset for each slot, so only matching slots use the batter level index.
        bool bFindType = false;
        int index = 0;
        for (byte i = 0; i < m_Slots.Length; ++i) {
            bFindType = false;
            switch (m_Slots[i].type) {
                case eACHIEVE.TRY_HR_STRENGTHEN1:   index = 0;   bFindType = true;  break;
                case eACHIEVE.TRY_HR_STRENGTHEN2:   index = 1;   bFindType = true;  break;
                case eACHIEVE.TRY_HR_STRENGTHEN3:   index = 2;   bFindType = true;  break;
                case eACHIEVE.TRY_HR_STRENGTHEN4:	index = 3;   bFindType = true;  break;
            }
            // The level is passed as absolute progress: a batter level of 4 against target 3
            // stores 4, which the clamp lowers to 3.
            if (bFindType && (Network_Web.Net_Data.GetInstance().m_stHomerunGameInfo.batterLevel[index] >= m_Slots[i].totalValue)) {
                UpdateProgress(m_Slots[i].type, 0,Network_Web.Net_Data.GetInstance().m_stHomerunGameInfo.batterLevel[index]);
            }
        }
    }
    public void CheckBattleSkill(){//배틀로얄 스킬 강화
        bool bFindType = false;
		int index = 0;
        for (byte i = 0; i < m_Slots.Length; ++i) {
            bFindType = false;
            switch (m_Slots[i].type) {
				case eACHIEVE.TRY_CBSKILL_STRENGTHEN1:  index = 0;   bFindType = true;  break;
				case eACHIEVE.TRY_CBSKILL_STRENGTHEN2:  index = 1;   bFindType = true;  break;
				case eACHIEVE.TRY_CBSKILL_STRENGTHEN3:  index = 2;   bFindType = true;  break;
				case eACHIEVE.TRY_CBSKILL_STRENGTHEN4:  index = 3;   bFindType = true;  break;
				case eACHIEVE.TRY_CBSKILL_STRENGTHEN5:  index = 4;   bFindType = true;  break;
				case eACHIEVE.TRY_CBSKILL_STRENGTHEN6:  index = 5;   bFindType = true;  break;
				case eACHIEVE.TRY_CBSKILL_STRENGTHEN7:  index = 6;   bFindType = true;  break;
				case eACHIEVE.TRY_CBSKILL_STRENGTHEN8:  index = 7;   bFindType = true;  break;

            }
            // Strengthen types 1 to 8 map to skill-effect entries 0 to 7 and report only once the
            // level reaches the target.
            if (bFindType && (CB_DataBase.GetInstance().list_typeskilleffect[index].level>= m_Slots[i].totalValue)) {
                UpdateProgress(m_Slots[i].type, 0,CB_DataBase.GetInstance().list_typeskilleffect[index].level);
            }
        }
	}
    public void PlayerCardGradeUp(eCARD_GRADE grade) {
        for (byte i = 0; i < m_Slots.Length; ++i) {
            switch (m_Slots[i].type) {
                // The ungraded type counts every grade-up; the graded types count only grades that
                // CheckValidGrade accepts.
                case eACHIEVE.TRY_PLAYER_GRADEUP:
                    this.UpdateProgress(m_Slots[i].type, 1);
                    break;
                case eACHIEVE.TRY_PLAYER_GRADEUP_NORMAL:
                case eACHIEVE.TRY_PLAYER_GRADEUP_SPECIAL:
                case eACHIEVE.TRY_PLAYER_GRADEUP_RARE:
                case eACHIEVE.TRY_PLAYER_GRADEUP_PLATINUM:
                case eACHIEVE.TRY_PLAYER_GRADEUP_ELITE:
                    if (AchieveManager.instance.CheckValidGrade(m_Slots[i].type, grade)) {
                        this.UpdateProgress(m_Slots[i].type, 1);
                    }
                    break;
            }
        }
    }
    public void PlayerCardEvolution(eCARD_GRADE grade) {
        for (byte i = 0; i < m_Slots.Length; ++i) {
            switch (m_Slots[i].type) {
                case eACHIEVE.TRY_PLAYER_EVOLUTION:
                    this.UpdateProgress(m_Slots[i].type, 1);
                    break;
                case eACHIEVE.TRY_PLAYER_EVOLUTION_NORMAL:
                case eACHIEVE.TRY_PLAYER_EVOLUTION_SPECIAL:
                case eACHIEVE.TRY_PLAYER_EVOLUTION_RARE:
                case eACHIEVE.TRY_PLAYER_EVOLUTION_PLATINUM:
                case eACHIEVE.TRY_PLAYER_EVOLUTION_ELITE:
                    if (AchieveManager.instance.CheckValidGrade(m_Slots[i].type, grade)) {
                        this.UpdateProgress(m_Slots[i].type, 1);
                    }
                    break;
            }
        }
    }
    public void PlayerPotential(eCARD_GRADE grade) {
        for (byte i = 0; i < m_Slots.Length; ++i) {
            // TRY_PLAYER_POTENTIAL counts any grade, while the ACTIVE_ types count only accepted
            // grades.
            switch (m_Slots[i].type) {
                case eACHIEVE.TRY_PLAYER_POTENTIAL:
                    this.UpdateProgress(m_Slots[i].type, 1);
                    break;
                case eACHIEVE.ACTIVE_PLAYER_POTENTIALITY_RARE:
                case eACHIEVE.ACTIVE_PLAYER_POTENTIALITY_PLATINUM:
                case eACHIEVE.ACTIVE_PLAYER_POTENTIALITY_ELITE:
                case eACHIEVE.ACTIVE_PLAYER_POTENTIALITY_LEGEND:
                    if (AchieveManager.instance.CheckValidGrade(m_Slots[i].type, grade)) {
                        this.UpdateProgress(m_Slots[i].type, 1);
                    }
                    break;
            }
        }
    }
    public void EquipItem(eCARD_GRADE grade) {
        for (byte i = 0; i < m_Slots.Length; ++i) {
            switch (m_Slots[i].type) {
                case eACHIEVE.EQUIP_ITEM_NORMAL:
                case eACHIEVE.EQUIP_ITEM_SPECIAL:
                case eACHIEVE.EQUIP_ITEM_RARE:
                case eACHIEVE.EQUIP_ITEM_PLATINUM:
                case eACHIEVE.EQUIP_ITEM_ELITE:
                case eACHIEVE.EQUIP_ITEM_LEGEND:
                    if (AchieveManager.instance.CheckValidGrade(m_Slots[i].type, grade)) {
                        this.UpdateProgress(m_Slots[i].type, 1);
                    }
                    break;
            }
        }
    }
    public void ChangeTeam(eCARD_GRADE grade) {
        for (byte i = 0; i < m_Slots.Length; ++i) {
            switch (m_Slots[i].type) {
                case eACHIEVE.CHANGE_PLAYER_TEAM_RARE:
                case eACHIEVE.CHANGE_PLAYER_TEAM_PLATINUM:
                case eACHIEVE.CHANGE_PLAYER_TEAM_ELITE:
                case eACHIEVE.CHANGE_PLAYER_TEAM_LEGEND:
                    if (AchieveManager.instance.CheckValidGrade(m_Slots[i].type, grade)) {
                        this.UpdateProgress(m_Slots[i].type, 1);
                    }
                    break;
            }
        }
    }
    public void CheckSetDeck() {
        for (byte i = 0; i < m_Slots.Length; ++i) {
            switch (m_Slots[i].type) {
                // Both deck types read the set deck of the player's current team and report 1 as
                // absolute progress, which completes a slot whose target is 1.
                case eACHIEVE.COLLECT_TEAM_DECK:
                case eACHIEVE.COMPLETE_PLAYER_SET_DECK:
                    // 선수덱
                    Data_Base.setDeckInfo[] szDeckInfo = Data_Base.PlayerData.GetInstance().m_LeagueTeam[Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIdx].Get_SetDeck();
                    if (szDeckInfo[0].idx > 0) {
                        this.UpdateProgress(m_Slots[i].type, 0, 1);
                    }
                    break;
                case eACHIEVE.COLLECT_STAFF_DECK:
                    // 스탭덱
                    Data_Base.setDeckInfo[] szDeckInfo2 = Data_Base.PlayerData.GetInstance().m_LeagueTeam[Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIdx].Get_SetDeck();
                    // Entry 1 counts only when its idx is between 400 and 599; for example, 450
                    // counts and 600 does not.
                    if (szDeckInfo2[1].idx >= 400 && szDeckInfo2[1].idx < 600) {
                        this.UpdateProgress(m_Slots[i].type, 0, 1);
                    }
                    break;
            }
        }
    }
}//Mission_NewReturnUserMgr
