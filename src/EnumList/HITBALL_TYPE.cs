namespace EnumList
{
	/// <summary>
	/// The foul and foul-homerun entries come in left/right pairs, and WILDPITCH follows the hit
	/// types.
	/// </summary>
	public enum HITBALL_TYPE
	{
		NONE = 0,			// 없음
		NORMAL,				// 약함
		IF_FLY,				// 내야 뜸
		IF_FLY_OUT,			// 내야 뜸 범위
		IF_BOUND,			// 내야 안타
		OF_FLY,				// 외야 뜸	
		OF_FLY_OUT,			// 외야 뜸 범위
		OF_BOUND,			// 외야 강한 안타
		DIVING,				// 다이빙 강한 타구
		HOMERUN,			// 홈런
		GROUND,				// 굴러감
		FOUL_LEFT,			// 파울타구
		FOUL_RIGHT,			// 파울타구
		FOULHOMERUN_LEFT,	// 파울홈런
		FOULHOMERUN_RIGHT,	// 파울홈런
		WILDPITCH,
		MAX
	}
}
