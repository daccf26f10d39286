namespace EnumList
{
	/// <summary>
	/// Each FAIL entry comes after all the success entries, not next to its matching action.
	/// </summary>
	public enum LEVELUPBOX_TYPE
	{
		SELECT = 0,
		ITEM_LEVELUP,
		INGREDIENT_LEVELUP,
		MAX_LEVELUP,
		INGREDIENT_LIST,
		POTENTIAL,
		LEADERSHIP,
		SCOUT,
		SUCCESS,					//레벨업 성공(재료선수 레벨업 제외)
		ITEM_LEVELUP_FAIL,
		INGREDIENT_LEVELUP_FAIL,	//재료선수 이미 50레벨까지 모두 사용됨.
		MAX_LEVELUP_FAIL,
		POTENTIAL_FAIL,
		LEADERSHIP_FAIL,
		SCOUT_FAIL,
		MAX,
	};
}
