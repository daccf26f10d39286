/*
 * A set-deck record: 4 team bytes, 64 color bytes, a 16-bit year, seven byte-sized ability values,
 * a total, a uniform and a sort key. Clear zeroes the scalars and allocates fresh arrays.
 */
using UnityEngine;
using System;

namespace Data_Base
{
    public struct stSETDECKDATA
    {
        public int idx;
        public string name;
        public string desc;

        public byte[] team;
        public byte[] color;
        public Int16 year;

        /// <summary>
        /// Each byte stat ranges from 0 to 255, while total is an int.
        /// </summary>
        public byte pow; // 파워
        public byte con; // 컨트롤
        public byte spd; // 컨택
        public byte thro; // 스피드
        public byte def; // 수비
        public byte cont; // 송구
        public byte fast; // 구속
        public int total; // 종합

        public int uniform; // 유니폼
        public int sort;

        public void Clear()
        {
            idx = 0;
            name = "";
            desc = "";

            team = new byte[4];
            color = new byte[64];
            year = 0;

            pow = 0;
            con = 0;
            spd = 0;
            thro = 0;
            def = 0;
            cont = 0;
            fast = 0;
            total = 0;

            uniform = 0;
            sort = 0;
        }
    }
}
