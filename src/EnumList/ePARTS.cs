/*
 * Five parts valued 0 to 4; there is no MAX member.
 */
namespace EnumList
{
    public enum ePARTS
    {
        GOOGLE = 0, 
        LEGARD,
        GLOVE, 
        BAT, 
        GLOVE_BAT,
    }
}
