using UnityEngine;

namespace EnumList
{
	//보상 리스트 뜨는 경우의 종류
	public enum eREWARD_LIST_TYPE
	{
		/// <summary>
		/// NONE is -1, so the real list types start at 0.
		/// </summary>
		NONE = -1,
		USER_LEVEL = 0,		//유저 레벨이 오를 때 완료 이펙트 시 보상리스트
		CHALLENGE_STAR,		//챌린지 별이 5개 세트로 채워졌을 때 완료 이펙트 시 보상리스트
	};
}
