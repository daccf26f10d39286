/*
 * Bone tables for the cheering animation: one count and one zero-padded row of six bone indices
 * per entry.
 */
namespace EnumList
{
    static class cheerHairData
    {
        //히어로 유니폼 휘날리면서 응원하기 데이터
        public static int[] hairBonesCount = new int[] { 3, 3, 2, 4, 3, 3, 3, 4, 3 };
        /// <summary>
        /// Nine rows of six; hairBonesCount[i] gives how many leading entries of row i are filled,
        /// e.g. count 4 for row 3 matches 0, 1, 2, 3.
        /// </summary>
        public static int[,] hairBones = new int[,] {{0, 4, 5, 0, 0, 0}, {0, 4, 5, 0, 0, 0}, {0, 4, 0, 0, 0, 0}, 
        {0, 1, 2, 3, 0, 0}, {0, 1, 2, 0, 0, 0}, {0, 1, 2, 0, 0, 0},
        {0, 4, 5, 0, 0, 0}, {0, 1, 2, 3, 0, 0}, {0, 1, 2, 0, 0, 0}};
    }
}
