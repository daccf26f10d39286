/// <summary>
/// How many text keys a window fills through CB_Util.LabelManegement, counted from its first key:
/// the team page has TeamPage_label0 to TeamPage_label37.
/// </summary>
public enum LabelWindow
{
	MENU_TEAM = 38,
}
