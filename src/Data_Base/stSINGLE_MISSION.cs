/*
 * Single mission definition record; Clear resets every field to zero, false or empty strings.
 */
namespace Data_Base {
    public struct stSINGLE_MISSION {
        public int nIdx;
        public string name;
        public string desc;
        public int nMissionIdx;
        public int nLevel;
        public int nInning;
        public bool bFullCount;
        public int nTarget;
        public int nReward;
        public int nValue;
        public int nCount;

        public void Clear() {
            nIdx = 0;
            name = string.Empty;
            desc = string.Empty;
            nMissionIdx = 0;
            nLevel = 0;
            nInning = 0;
            bFullCount = false;
            nTarget = 0;
            nReward = 0;
            nValue = 0;
            nCount = 0;
        }
    }
}
