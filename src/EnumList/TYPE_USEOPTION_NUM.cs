namespace EnumList
{
	/// <summary>
	/// Home-run uniform option types, numbered as HR_UNIFORM_TABLE (9 power up, 10 contact up).
	/// </summary>
	public enum TYPE_USEOPTION_NUM
	{
		CONTROL_ABILITY_OFFENSIVE = 9,
		CONTROL_ABILITY_BATTING = 10,
	}
}
