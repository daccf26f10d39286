/// <summary>
/// Card kinds as PlayerData.DB_Delete_HavePlayer takes them (an int): batter 0, pitcher 1, as
/// the team page passes 2 for staff and 3 for cheer.
/// </summary>
static class TEAM_CATEGORY
{
	public const int BATTER = 0;
	public const int PITCHER = 1;
};
