namespace EnumList
{
	/// <summary>
	/// Numbers are grouped by range: 10s for the first Android stores, 30 for the App Store, 31 and
	/// up for the others.
	/// </summary>
	public enum BpSystem_CarrierID
	{
		NotDefined = -1,
		//	Android
		Android_Tstore =  10,			// T-Store
		/// <summary>
		/// Values are set explicitly and must not be renumbered.
		/// </summary>
		Android_Olleh =  11,			// OZ for KT
		Android_OZ =  12,			// KT Sereal
		
		//	IOS
		IOS_AppStore = 30,
		
		//	Miscellaneous
		Android_Google =  31,
		Android_Nstore =  32,
		
		//	On-Stroe
		Android_Cayenne =  40,
		
		//	Global
		Android_Fareastone = 100,
	};
}
