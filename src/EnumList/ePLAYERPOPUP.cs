/*
 * Seven card popup kinds valued 0 to 6; MAX is 7, their count.
 */
namespace EnumList
{
    public enum ePLAYERPOPUP
    {
        CARD_SELECT = 0,
        CARD_ITEM_LEVELUP,
        CARD_INGREDIENT_LEVELUP,
        CARD_MAX_LEVELUP,
        CARD_POTENTIAL,
        CARD_LEADSHIP,
        CARD_SCOUT,
        

        MAX,
    }
}
