using UnityEngine;

namespace EnumList
{
	/// <summary>
	/// 언어 별 state
	/// </summary>
	public enum eLOCALE
	{
		/// <summary>
		/// koKR is implicitly 0 and MAX is 4. An added locale before MAX shifts MAX.
		/// </summary>
		koKR,		//한국어
		zhTW,		//대만어
		jaJP,		//일본어
		enUS,		//영어
		MAX,
	}
}
