/*
 * Holds a staff card: identity, team, win-loss counts, a level and three leadership slots with
 * matching enable flags. Clear zeros the counts, slots, level and flags, while the embedded
 * PlayerInfo takes its own defaults.
 */
using UnityEngine;

namespace Data_Base
{
    public class StaffInfo
    {
        //Card
        public long serial_idx;     //!< 고유 시리얼 넘버
        public int Index;   //!< 선수 인덱스 값
        public int sidx; //!< 인게임 선수 serial index

        public PlayerInfo player;   //!< PlayerInfo

        //Character
        public int position;   //!< 종류
        public int grade;   //!< 등급 (1~7 순차적으로 높아짐)
        public int team;    //!< 소속팀
        public int year;    //!< 생산연도
        public int[] leadership = new int[3];   //!< 리더쉽(3칸까지)
        /// <summary>
        /// Paired with leadership by index: flag i belongs to slot i, and Clear resets both arrays
        /// together.
        /// </summary>
        public bool[] leadership_enable = new bool[3];

        //Other
        public int win; //!< 승
        public int lose;    //!< 패
        public int draw;    //!< 무
        public float winpercentage; //!< 승률
        public int uniform; //!< 유니폼(default : 0)
        public string desc; //!< 카매치스 설명 문구
        public int nEvent;              //이벤트 카드  
        public bool bLockCard;          //잠금카드
        public int state;
        public int level;

        public StaffInfo()
        {
        }

        public void Clear()
        {
            serial_idx = 0;
            Index = 0;
            sidx = 0;
            // player is a struct field, so this resets the card's copy in place to PlayerInfo's
            // fixed nonzero defaults.
            player.Clear();

            position = 0;
            grade = 0;
            team = 0;
            year = 0;

            leadership[0] = 0;
            leadership[1] = 0;
            leadership[2] = 0;
            win = 0;
            lose = 0;
            draw = 0;
            winpercentage = 0;
            uniform = 0;
            leadership_enable[0] = false;
            leadership_enable[1] = false;
            leadership_enable[2] = false;
            nEvent = 0;
            state = 0;
            level = 0;

            bLockCard = false;
        }

        public void setTeamInfo(TeamInfo _teamInfo)
        {
        }
    }

}
