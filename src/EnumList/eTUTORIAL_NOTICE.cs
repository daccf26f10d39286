namespace EnumList
{
	/// <summary>
	/// Notices for PopupBox.SetTutorialNoticeBox, which the other callers give ints numbered as
	/// eTUTORIAL_NITICE (0 achieve, 4 trio).
	/// </summary>
	static class eTUTORIAL_NOTICE
	{
		public const int POPUP_MENU_ACHEIVE = (int)eTUTORIAL_NITICE.ACHIEVE;
	};
}
