/// <summary>
/// States of a battle skill item, as Menu_BattleSkillItem.Get_SkillState returns them: BUY is the
/// item still to be bought (it shows its price), which the skill button buys; the other states
/// level the skill up.
/// </summary>
static class BATTLESKILL_STATE
{
	public const SKILLUSE_STATE BUY = SKILLUSE_STATE.PRICE;
};
