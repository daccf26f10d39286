/// <summary>
/// Home-run battle match states. CLOSE is the last state before a match is made: the item shop
/// checks items with the server only past it, as HomerunBattleModePage does past MATCH_ING.
/// </summary>
static class HB
{
	public static class MATCH_STATE
	{
		public const HB_MATCH_STATE CLOSE = HB_MATCH_STATE.MATCH_ING;
	};
};
