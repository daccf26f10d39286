/// <summary>
/// Batting hands as BatterCtrl.m_nHand holds them (an int): right 0, left 1.
/// </summary>
static class CM_HAND
{
	public const int LEFT = 1;
};
