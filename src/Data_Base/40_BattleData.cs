/*
 * Defines plain data structs for VIP grade tables, VIP buff values and an energy counter with
 * regeneration settings. Each struct has a Clear that returns it to empty values. ST_VIP_DATA also
 * has Init_Buff, which resets only the buff part.
 */
using UnityEngine;

namespace Data_Base {
    #region Gift Struct.
    public struct ST_VIP_DATA {
        public int nVersion;
        public System.Collections.Generic.List<int> nGrade;
        public System.Collections.Generic.List<int> nNextExp;
        public System.Collections.Generic.List<int> nRType;
        public System.Collections.Generic.List<int> nType;
        public System.Collections.Generic.List<int> nValue;
        public int nMax;
        public System.Collections.Generic.List<string> strDesc;
        public System.Collections.Generic.List<string> strDesc2;

        public int nMyPrevGrade;
        public int nMyGrade;
        public int nMyPrevExp;
        public int nMyExp;

        public bool bVip;
        public bool bUp;

        public int nBuff_ExploreCnt;	//탐색횟수
        public int nBuff_Gold;			//골드- 얻는 경장량 / 벌석내 경기보상
        public int nBuff_Exp;			//경험치- 얻는 경험치 / 벌석내 경기보상
        public int nBuff_exploreTime;
        public int nBuff_ItemSail;

        public bool bBuff_ExploreTime;
        public bool bBuff_ItemSail;

        //vip buff rule change
        public bool bBuff_Battle_Join;

        public int value;

        /// <summary>
        /// Gives every list a new instance instead of emptying the old ones, so an earlier copy of
        /// this struct keeps its own lists and contents. The value field is not reset here.
        /// </summary>
        public void Clear() {
            nVersion = -1;
            nGrade = new System.Collections.Generic.List<int>();
            nNextExp = new System.Collections.Generic.List<int>();
            nRType = new System.Collections.Generic.List<int>();
            nType = new System.Collections.Generic.List<int>();
            nValue = new System.Collections.Generic.List<int>();
            strDesc = new System.Collections.Generic.List<string>();
            strDesc2 = new System.Collections.Generic.List<string>();

            nGrade.Clear();
            nNextExp.Clear();
            nRType.Clear();
            nType.Clear();
            nValue.Clear();
            strDesc.Clear();
            strDesc2.Clear();

            nMax = 0;

            // Grades start at -1 and experience at 0 for both the current and the previous values.
            nMyGrade = nMyPrevGrade = -1;
            nMyExp = nMyPrevExp = 0;

            bVip = false;
            bUp = false;

            nBuff_ExploreCnt = 0;
            nBuff_Gold = 0;
            nBuff_Exp = 0;
            nBuff_exploreTime = 0;
            nBuff_ItemSail = 0;

            bBuff_ExploreTime = false;
            bBuff_ItemSail = false;
            bBuff_Battle_Join = false;
        }

        // Target : Base UI
        // Desc : VIP Buff Data Reset
        public void Init_Buff() {
            // Resets only the buff values and value; the grade, experience and table lists stay as
            // they are.
            nBuff_ExploreCnt = 0;
            nBuff_Gold = 0;
            nBuff_Exp = 0;
            nBuff_exploreTime = 0;
            nBuff_ItemSail = 0;

            bBuff_ExploreTime = false;
            bBuff_ItemSail = false;
            bBuff_Battle_Join = false;

            value = 0;
        }
    }

    public struct ST_ENEGRY {
        public int				nCount;			//체력수치
        public int				nMax;			//최대체력
        public int				nRegenMax;		//최대회복량
        public int				nRegenSec;		//회복시간

        public int				nType;			//체력, 포인트제 유무
        public System.DateTime	fRegenSec;
        public int				nInviteReward;

        /// <summary>
        /// Leaves nRegenMax at its current value; fRegenSec becomes the default DateTime, which
        /// equals DateTime.MinValue.
        /// </summary>
        public void Clear() {
            nCount = 0;
            nMax = 0;
            nRegenSec = 0;
            fRegenSec = new System.DateTime();
            nType = 0;
            nInviteReward = 0;
        }
    }
    #endregion
}
