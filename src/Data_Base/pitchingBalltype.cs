using UnityEngine;

namespace Data_Base
{
	/// <summary>
	/// Pitch type record; Clear resets every number to zero and both names to empty, so a cleared
	/// entry has idx 0 and type 0 and reads as a basic pitch.
	/// </summary>
	public struct pitchingBalltype
	{
		public short	idx;			// 구종 번호
		public short	stat;			// 스탯
		public short	sidx;			// DB상 index
		public string	kor_name;		// 구종 한글명
		public string	eng_name;		// 구종 영어명
		public short	group;			// 속성이 바뀔 수 있으므로 그것을 위한 대응구종군 번호
		public short    type;           // 0:기본, 1:속성, 2:예약 // 기본구종, 비기본구종, 스페셜구종,
		public short	min_spd;		// 구속 최저치
		public short	max_spd;		// 구속 최고치
		/// <summary>
		/// The seven *_per fields are chance values per card grade; nothing here checks that they
		/// sum to any total.
		/// </summary>
		public short	normal_per;		// 보통 카드 나올 확률
		public short	special_per;	// 특별 카드 나올 확률
		public short	rare_per;		// 레어 카드 나올 확률
		public short	platinum_per;	// 플래티넘 카드 나올 확률
		public short	legend_per;		// 레전드 카드 나올 확률
		public short	elite_per;		// 엘리트 카드 나올 확률
		public short	black_per;		// 블랙 카드 나올 확률
		public void	Clear()
		{
			idx = 0;
			stat = 0;
			sidx = 0;
			kor_name = string.Empty;
			eng_name = string.Empty;
			group = 0;
			type = 0;
			min_spd = 0;
			max_spd = 0;
			normal_per = 0;
			special_per = 0;
			rare_per = 0;
			platinum_per = 0;
			legend_per = 0;
			elite_per = 0;
			black_per = 0;
		}
	}
}
