namespace EnumList
{
	/// <summary>
	/// The numbering differs from JUDGMENT_TYPE because there is no PITCHING entry: BALL is 0 here
	/// and 1 there, so the two must not be cast into each other.
	/// </summary>
	public enum NET_JUDGMENT_TYPE
	{
		NONE = -1, 		// 잘못된 값
		BALL,			// 볼
		STRIKE,			// 스트라이크
		SAFE,			// 안타(1, 2, 3루타)
		FOUL,			// 파울
		HOMERUN,		// 홈런
		OUT,			// 아웃 (3가지 0아웃, 이닝Out, 주자Out
		GROUND_RULE_DOUBLE,	// 그라운드룰 2루타	
		BASE_ON_BALL,	// 볼넷
		HIT_BY_PITCH_BALL,	// 사구
		STRIKE_OUT,		// 삼진
		OUT_HITTER,		// 0아웃
		OUT_FOUL,		// 삼진아웃
		OUT_RUNNER		// 이닝아웃
	};
}
