/*
 * Position abbreviation table by index; index 0 is empty and SP occurs twice.
 */
namespace EnumList
{
    static class POSITION_STRING
    {
        public static string[] str = { string.Empty, "DH", "C", "1B", "2B", "3B", "SS", "LF", "CF", "RF", "SP", "RP", "CP", "M", "HD", "HC", "BC", "PC", "DC", "IF", "OF", "SP", "BP" };
    }

}
