/*
 * Numbers thirteen home-run states 0 to 12 in declared order, from START to END_WAIT; the list has
 * no MAX.
 */
namespace EnumList
{
	public enum HR_STATE
	{
		HR_STATE_START = 0,
		HR_STATE_PLAYREADY,
		HR_STATE_PLAY_ITEMUSE,
		HR_STATE_PLAYREADY_LOADWAIT,
		HR_STATE_PLAY,
		HR_STATE_PLAYBOUNSSWING_EFFECT,
		HR_STATE_PLAYBOUNSSWING_PLAY,
		HR_STATE_INDEMNIFY_END,
		HR_STATE_END,
		HR_STATE_END_REWARD,
		HR_STATE_CHALLENGE,
		HR_STATE_END_REAL,
		HR_STATE_END_WAIT,
	}
}
