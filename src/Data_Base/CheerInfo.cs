/*
 * Holds a cheer card: identity, team, win-loss counts, seven stat fields and six paired ball
 * slots. Clear resets every field to zero, false or empty, except the embedded PlayerInfo, which
 * takes that struct's own defaults.
 */
using UnityEngine;
using Util;

namespace Data_Base
{
    public class CheerInfo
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

        //치어 능력치
        public int pow;
        public int con;
        public int spd;
        public int thro;
        public int def;
        public int sta;
        public int cont;

        /// <summary>
        /// ballidx and ballstat pair by index, and Clear resets all six of both.
        /// </summary>
        public int[] ballidx = new int[6];
        public int[] ballstat = new int[6];

        //Other
        public int win; //!< 승
        public int lose;    //!< 패
        public int draw;    //!< 무
        /// <summary>
        /// Stored, not derived: Clear zeros it with the counts, and nothing in this class
        /// recomputes it from win, lose and draw.
        /// </summary>
        public float winpercentage; //!< 승률
        public int uniform; //!< 유니폼(default : 0)
        public string desc; //!< 카매치스 설명 문구
        public int nEvent;              //이벤트 카드  
        public bool bLockCard;          //잠금카드
        public int state;

        public CheerInfo()
        {
        }

        public void Clear()
        {
            serial_idx = 0;
            Index = 0;
            sidx = 0;
            // player is a struct field, so this resets the card's copy in place to fixed nonzero
            // defaults, not zero.
            player.Clear();

            position = 0;
            grade = 0;
            team = 0;
            year = 0;

            pow = 0;
            con = 0;
            spd = 0;
            thro = 0;
            def = 0;
            sta = 0;
            cont = 0;

            for (int i = 0; i < 6; i++)
            {
                ballidx[i] = 0;
                ballstat[i] = 0;
            }


            win = 0;
            lose = 0;
            draw = 0;
            winpercentage = 0;
            uniform = 0;
            desc = string.Empty;
            nEvent = 0;
            state = 0;

            bLockCard = false;
        }

        public void setTeamInfo(TeamInfo _teamInfo)
        {
        }

    }
}
