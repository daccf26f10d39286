namespace EnumList
{
	/// <summary>
	/// Values for HaveItemPage.WebEnableEvent, which takes an int: 0 turns the banner back on, as
	/// the other popups pass it.
	/// </summary>
	static class eENABLE_EVENT
	{
		public const int EnableOn_Event = 0;
	};
}
