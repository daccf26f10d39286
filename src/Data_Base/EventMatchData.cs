using Data_Base;

namespace Data_Base
{
    /// <summary>
    /// Cleared slots have _nSetPos and _nLineUpIdx -1, which marks the slot as holding no placed
    /// player.
    /// </summary>
    public struct ST_EVENTMATCH_LINEUP_PLAYER_DATA
    {
        public int _nPlayerIndex;                      // 캐릭터 인덱스
        public int _nSetPos;                           // 배치 포지션(GK, DF, MF, FW)
        public int _nPotenNum;                         // 품등
        public int _nLevel;                            // 레벨
        public int _nLineUpIdx;                        // 라인업 인덱스

        public void Clear()
        {
            _nPlayerIndex = 0;
            _nSetPos = -1;
            _nPotenNum = 0;
            _nLevel = 0;
            _nLineUpIdx = -1;
        }
    };

    public struct ST_EVENTMATCH_LINEUPDATA
    {
        public int _nLineUpIdx;
        public ST_EVENTMATCH_LINEUP_PLAYER_DATA[] _stLineUpPlayerDataList;

        public void Clear()
        {
            this._nLineUpIdx = -1;
            // Every lineup holds a fixed 25 player slots, whether or not they are used.
            this._stLineUpPlayerDataList = new ST_EVENTMATCH_LINEUP_PLAYER_DATA[25];
            for (int i = 0; i < 25; i++)
            {
                this._stLineUpPlayerDataList[i].Clear();
            }
        }
    };

    /// <summary>
    /// Cleared rewards always come as a two-element array, one reward per cut line.
    /// </summary>
    public struct ST_EVENTMATCH_WEEKDATA
    {
        public int _nIndex;                // 모드 인덱스
        public string _strName;            // 모드 이름
        public string _strDesc;            // 모드 설명
        public int _nDay;                 // 경기 가능 요일
        public int _nClear;               // 클리어 여부  1: Clear
        public int _nTeamIndex;           // 팀인덱스
        public int _nUseBat;              // 사용요구배티
        public byte _nDifficulty;          // 난이도
        public int _nLineUpIndex;         // 라인업 인덱스
        public int _nCoachSetDeckIndex;
        public ST_REWARD_INFO[] _stRewardList;        // 컷 라인에 따른 보상 리스트

        /// <summary>
        /// _nLineUpIndex is not reset here, so it keeps its previous value, or 0 on a new struct.
        /// </summary>
        public void Clear()
        {
            this._nIndex = -1;
            this._strName = string.Empty;
            this._strDesc = string.Empty;
            this._nDay = -1;
            this._nTeamIndex = -1;
            this._nUseBat = 0;
            this._nDifficulty = 0;
            this._nClear = 0;
            this._stRewardList = new ST_REWARD_INFO[2];
            _stRewardList[0].Clear();
            _stRewardList[1].Clear();
            this._nCoachSetDeckIndex = 0;
        }
    };

    public struct ST_EVENTMATCH_GUERRILLADATA
    {
        public int _nIndex;                 // 모드 인덱스
        public string _strName;             // 모드 이름
        public string _strDesc;             // 모드 설명
        /// <summary>
        /// _nState has three values: 0 not playable, 1 playable, 2 finished. This is separate from
        /// _nClear.
        /// </summary>
        public byte _nState;                 // 경기가능 여부 0: 경기불가 1:경기가능 2: 완료
        public byte _nClear;                 // 클리어 여부 1:클리어
        public int[] _nStartTime;           // 경기 시작 시간
        public int[] _nEndTime;             // 경기 종료 시간
        public int[] _nRemainTime;          // 남은 시간
        public int _nUnixStartTime;         // 경기 시작 시간 (Unix Time Stamp)
        public int _nUnixEndTime;           // 경기 종료 시간 (Unix Time Stamp)
        public int _nTeamIndex;             // 팀인덱스
        public int _nUseBat;                // 사용요구배티
        public byte _nDifficulty;           // 난이도
        public int _nLineUpIndex;           // 라인업 인덱스
        public ST_REWARD_INFO[] _stRewardList;          // 컷 라인에 따른 보상 리스트
        public int _nCoachSetDeckIndex;

        /// <summary>
        /// As in the weekly data, _nLineUpIndex is left out of Clear, and so are the two string
        /// fields' contents before reassignment.
        /// </summary>
        public void Clear()
        {
            _nIndex = -1;
            _strName = string.Empty;
            _strDesc = string.Empty;
            _nState = 0;
            _nClear = 0;
            // The start, end and remaining-time arrays each hold six ints. Any code that fills
            // them must stay within six elements.
            _nStartTime = new int[6];
            _nEndTime = new int[6];
            _nRemainTime = new int[6];
            _nTeamIndex = -1;
            _nUseBat = 0;
            _nDifficulty = 0;
            _stRewardList = new ST_REWARD_INFO[2];
            _stRewardList[0].Clear();
            _stRewardList[1].Clear();
            _nCoachSetDeckIndex = 0;
            _nUnixStartTime = 0;
            _nUnixEndTime = 0;
        }
    };

    /// <summary>
    /// A reference into one of two lists. _nType chooses the list, 0 for weekly and 1 for
    /// guerrilla, and _nArrIndex indexes into it. A cleared value has type 0 but an index of -1, so
    /// it must not be dereferenced.
    /// </summary>
    public struct ST_EVENTMATCH_DATA
    {
        public int _nType;                      // 0: 주간모드, 1: 게릴라모드
        public int _nArrIndex;                  // m_LstEventMatchWeekList 또는 m_LstEventMatchGuerrillaList 배열 인덱스
        public int _nIndex;                     // ST_EVENTMATCH_WEEKDATA 또는 ST_EVENTMATCH_GUERRILLADATA 배열 인덱스

        public void Clear()
        {
            this._nType = 0;
            this._nArrIndex = -1;
            this._nIndex = -1;
        }
    }
}
