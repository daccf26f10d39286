/*
 * Reward records: a single golden-glove reward, a list that holds up to 30 of them with a count,
 * and a middle-purpose reward with two reward rows.
 */
namespace Data_Base
{
    public struct ST_GOLDENGLOVE_REWARD
    {
        public int nIndex;
        public int ndifficulty;
        public int nNeedInning;

        public int nType;
        public int nValue;
        public int nCount;

        public void Clear()
        {
            nIndex = 0;
            ndifficulty = 0;
            nNeedInning = 0;

            nType = 0;
            nValue = 0;
            nCount = 0;
        }

    }

    public struct ST_GOLDENGLOVE_REWARD_LIST
    {
        public int nCount;
        public ST_GOLDENGLOVE_REWARD[] stGoldenGloveReward;

        /// <summary>
        /// nCount returns to 0 while all 30 slots are reallocated and cleared, so capacity stays
        /// fixed at 30.
        /// </summary>
        public void Clear()
        {
            nCount = 0;
            stGoldenGloveReward = new ST_GOLDENGLOVE_REWARD[30];

            for (int i = 0; i < 30; ++i)
            {
                stGoldenGloveReward[i].Clear();
            }
        }
    }

    public struct ST_MIDDLEPURPOSE_REWARD
    {
        public int index;
        public int difficulty;
        public int[] rewardType;
        public int[] rewardIndex;
        public int[] rewardCount;

        public void Clear()
        {
            index           = -1;
            // rewardType, rewardIndex and rewardCount are parallel, with row i being one reward;
            // Clear sets both rows to -1.
            rewardType      = new int[2];
            rewardIndex     = new int[2];
            rewardCount     = new int[2];
            
            for(int i = 0; i < rewardType.Length; ++i)
            {
                rewardType[i]   = -1;
                rewardIndex[i]  = -1;
                rewardCount[i]  = -1;
            }
        }
    }
}
