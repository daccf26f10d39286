/*
 * Eight rows of six bone indices; each row orders 3 to 5 in its first half and 6 to 8 in its
 * second.
 */
namespace EnumList
{
    static class legguardData
    {
        public static int[,] legBones = new int[,] {
        {3, 5, 4, 7, 6, 8}, {5, 4, 3, 6, 7, 8},
        {3, 4, 5, 7, 8, 6}, {3, 4, 5, 6, 7, 8},
        {4, 3, 5, 7, 8, 6}, {5, 4, 3, 7, 6, 8},
        {4, 3, 5, 8, 7, 6}, {3, 4, 5, 8, 7, 6}};
    }
}
