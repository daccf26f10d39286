using UnityEngine;

namespace Data_Base
{
    [System.Serializable]
    public struct HavePlayerInfo
    {
        public long serial_idx;
        public int type;
        public int idx;

        public int state;       // -: 대기 , + : AI 팀 , 1 : 마이팀
        public int level;       // 현재 레벨
        public int potential_select; 
        public int scout;       // 월드 스카웃 찾기

        public int maxLevel;	// 최대 레벨
        public int grade;	    // 등급
        public int nextGrade;
        public int MaxGrade;

        public long exp;		// 보유 경험치
        public int mixIndex;    // 합성 수치

        public int position2_enable;	// 다른 포지션 능력치 적용여부
        public float addPersent;		// 합성 추가 퍼센트

        public float[] current_stamina;		// 체력 
        public bool[] leadership_enable;	// 감성 적용
        public bool bLockCard;

        public int[] equip_Index;			// 장착장비 인덱스
        public long[] equip_serial;			// 장착장비 시리얼 번호

        /// <summary>
        /// grade, nextGrade, MaxGrade, exp and position2_enable keep their old values; maxLevel
        /// goes back to 10.
        /// </summary>
        public void Clear()
        {
            serial_idx = 0;
            type = -1;
            idx = -1;

            state = -1;       // -: 대기 , + : AI 팀 , 1 : 마이팀
            level = -1;       // 현재 레벨
            potential_select = -1;
            scout = 0;       // 월드 스카웃 찾기

            maxLevel = 10;
            mixIndex = -1;

            addPersent = 0.0f;
            bLockCard = false;

            current_stamina = new float[(int)EnumList.STAMINA_TYPE.MAX];
            leadership_enable = new bool[3];
            // Six equipment slots; index and serial both start at 0.
            equip_Index = new int[6];
            equip_serial = new long[6];

            for (int i = 0; i < 3; ++i)
            {
                leadership_enable[i] = false;
            }

        }
    }

    public struct stHAVEPLAYER
    {
        public HavePlayerInfo[] m_HPInfo;
        public int count;

        /// <summary>
        /// Allocates HAVEPLAYER_MAX cleared slots; count 0 means none of them is in use.
        /// </summary>
        public void Clear()
        {
            m_HPInfo = new HavePlayerInfo[Database.HAVEPLAYER_MAX];
            for (int nIdx = 0; nIdx < Database.HAVEPLAYER_MAX; ++nIdx)
                m_HPInfo[nIdx].Clear();
            count = 0;
        }
    }
}
