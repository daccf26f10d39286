using UnityEngine;

namespace Data_Base
{
    // 챌린지 리스트 구조체
    public struct stCHALLENGE
    {
        public int  nIdx;          //인덱스 
        public string name;              // 이름
        public string sub;               // 서브 
        public int talk_order;           // 대화 순서
        public int show_order;           // 보여줄 메세지
        public string talk1;             // 대화 1 
        public string talk2;             // 대화 2
        public int cardindex;            // 맵에 나올 카드 인덱스 
        public int world_idx;            // 월드 정보
        public int stage;                // 스테이지 
        public int nType;      // 대결 정보
        public int time;                 // 게임 타임
        public int myScore;              // 내 점수
        public int aiScore;              // 상대방 점수
        public int runnerIdx;            // 주자 인덱스
        public int runner;               // 주자
        public int strikeCount;          // 스트라이크 횟수
        public int ballCount;            // 볼넷 횟수
        public int outCount;             // 아웃 횟수
        public int lineup;               // 선발 라인업
        public int homeaway;             // 선공 후공
        public int battle_idx;           // 준비를 위한 배틀 메세지
        public int[] mission_target;	 // 보상 대상
        public int[] mission_value;	     // 비교해야할 정량적인 목표
        public int[] reward_type;		 // 보상 type
        public int[] reward_value;	     // 보상 index
        public int[] reward_count;		 // 보상 수량

        public int boss_type; //(보스타입?)
        public int bat_count; //(타자수)
        public Vector3 pos; //(카카오맵 위치정보;)
        public int get_cash;
        public int difficulty;
        /// <summary>
        /// The difficulty field is not reset by Clear.
        /// </summary>
        public void Clear()
        {
            nIdx = 0;
            name = string.Empty;
            sub = string.Empty;
            talk_order = 0;
            show_order = 0;
            talk1 = string.Empty;
            talk2 = string.Empty;
            cardindex = 0;
            world_idx = 0;
            stage = 0;
            nType = 0; 
            time = 0;
            myScore = 0;
            aiScore = 0;
            runnerIdx = 0;
            runner = 0;
            strikeCount = 0;
            ballCount = 0;
            outCount = 0;
            lineup = 0;
            homeaway = 0;
            battle_idx = 0;
            mission_target = null;
            mission_value = null;
            reward_type = null;
            reward_value = null;
            reward_count = null;

            // Three mission and reward slots, all zeroed.
            mission_target = new int[3];
            mission_value = new int[3];
            reward_type = new int[3];
            reward_value = new int[3];
            reward_count = new int[3];

            for (int i = 0; i < 3; ++i)
            {
                mission_target[i] = 0;
                mission_value[i] = 0;
                reward_type[i] = 0;
                reward_value[i] = 0;
                reward_count[i] = 0;
            }
            boss_type = 0;
            bat_count = 0;
            pos = Vector3.zero;
            get_cash = 0;
        }
    }
};
