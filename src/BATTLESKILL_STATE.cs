/// <summary>
/// States of a battle skill item, as Menu_BattleSkillItem.Get_SkillState returns them.
/// </summary>
static class BATTLESKILL_STATE
{
	public const SKILLUSE_STATE BUY = SKILLUSE_STATE.BUY;
};
