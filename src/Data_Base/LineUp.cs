/*
 * Keeps four fixed-size lineup buffers, one per base type: 15 batter slots, 10 pitcher slots, 6
 * staff slots and 1 cheer slot. Each slot pairs a card serial index with its slot number, and
 * batter slots also carry a field position. ST_LINEUP_DATA.Clear zeroes the four counters,
 * allocates nChangeLineUp and rebuilds every buffer through ClearLineUpBuffer, which numbers slot
 * i as i and sets its serial to 0.
 */
using UnityEngine;

namespace Data_Base
{
    public struct ST_LINEUP
    {
        public long nSerialIdx;
        public int nSlotIdx;

        /// <summary>
        /// Sets the slot number to -1, unlike ClearLineUpBuffer, which gives each buffered slot its
        /// own position i.
        /// </summary>
        public void Clear()
        {
            nSerialIdx = 0;
            nSlotIdx = -1;
        }
    }

    public struct ST_LINEUP_BATTER
    {
        public ST_LINEUP stLineUp;
        public int nPosition;

        public void Clear()
        {
            stLineUp.Clear();
            nPosition = -1;    
        }
    }

    public struct ST_LINEUP_DATA
    {
        /// <summary>
        /// Sized FAMILY + 1 so that any BASE_TYPE value from 0 up to FAMILY can index it; Clear
        /// sets each entry to 0.
        /// </summary>
        public int[] nChangeLineUp;

        public int nCountPitcherLineUp;
        public int nCountBatterLineUp;
        public int nCountStaffLineUp;
        public int nCountCheerLineUp;

        public ST_LINEUP[] stPitcherLineUpBuffer;
        public ST_LINEUP_BATTER[] stBatterLineUpBuffer;
        public ST_LINEUP[] stStaffLineUpBuffer;
        public ST_LINEUP[] stCheerLineUpBuffer;

        /// <summary>
        /// Allocates a new array on each call instead of reusing the old one, so struct copies that
        /// still hold the old array keep its contents. An nType outside the four handled values
        /// changes nothing.
        /// </summary>
        private void ClearLineUpBuffer(int nType)
        {
            switch(nType)
            {
                case (int)EnumList.BASE_TYPE.BATTER:
                    nCountBatterLineUp = 0;
                    // Example: slot 7 ends with nSlotIdx 7, serial 0 and position -1.
                    stBatterLineUpBuffer = new ST_LINEUP_BATTER[15];
                    for (int i = 0; i < 15; ++i)
                    {
                        stBatterLineUpBuffer[i].stLineUp.nSlotIdx = i;
                        stBatterLineUpBuffer[i].stLineUp.nSerialIdx = 0;
                        stBatterLineUpBuffer[i].nPosition = -1;
                    }
                    break;
                case (int)EnumList.BASE_TYPE.PICHTER:
                    nCountPitcherLineUp = 0;
                    stPitcherLineUpBuffer = new ST_LINEUP[10];
                    for (int i = 0; i < 10; ++i)
                    {
                        stPitcherLineUpBuffer[i].nSlotIdx = i;
                        stPitcherLineUpBuffer[i].nSerialIdx = 0;
                    }
                    break;
                case (int)EnumList.BASE_TYPE.STAFF:
                    nCountStaffLineUp = 0;
                    stStaffLineUpBuffer = new ST_LINEUP[6];
                    for (int i = 0; i < 6; ++i)
                    {
                        stStaffLineUpBuffer[i].nSlotIdx = i;
                        stStaffLineUpBuffer[i].nSerialIdx = 0;
                    }
                    break;
                case (int)EnumList.BASE_TYPE.FAMILY:
                    nCountCheerLineUp = 0;
                    stCheerLineUpBuffer = new ST_LINEUP[1];
                    for (int i = 0; i < 1; ++i)
                    {
                        stCheerLineUpBuffer[i].nSlotIdx = i;
                        stCheerLineUpBuffer[i].nSerialIdx = 0;
                    }
                    break;
            }
        }

        public void Clear()
        {
            nCountPitcherLineUp = 0;
            nCountBatterLineUp = 0;
            nCountStaffLineUp = 0;
            nCountCheerLineUp = 0;

            nChangeLineUp = new int[(int)EnumList.BASE_TYPE.FAMILY + 1];
            for (int i = 0; i < (int)EnumList.BASE_TYPE.FAMILY + 1; ++i)
            {
                nChangeLineUp[i] = 0;
            }

            ClearLineUpBuffer((int)EnumList.BASE_TYPE.BATTER);
            ClearLineUpBuffer((int)EnumList.BASE_TYPE.PICHTER);
            ClearLineUpBuffer((int)EnumList.BASE_TYPE.STAFF);
            ClearLineUpBuffer((int)EnumList.BASE_TYPE.FAMILY);
        }
    }
}
