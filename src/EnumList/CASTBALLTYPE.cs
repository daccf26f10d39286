using UnityEngine;

namespace EnumList
{
	/// <summary>
	/// Starts at 1 with NULL at -1, so MAX is one more than the number of normal pitch kinds and
	/// should not be read as a count.
	/// </summary>
	public enum CASTBALLTYPE
	{
		NULL = -1,
		FOURSEAM = 1,   	//직구
		STRAIGHT = FOURSEAM,
		SLIDER,				//슬라이더
		CURVE,				//커브
		SCREW,				//투심
		FORK,				//포크
		CHANGEUP,			//체인지업
		SINGKER,			//싱커
		RFAST,				//포심
		VTWOSEAM,			//스플리터
		HTWOSEAM,			//스플리터
		CUTTER,				//커터
		VSLIDER, 			//슬라이더
		SCURVE,				//커브
		KCURVE,				//커브
		CCHANGEUP,			//체인지업
		PALMBALL,			//팜볼
		SPLITTER,			//스플리터
		KNUCKLE,			//너클
		SLURVE,				//슬러브
		CURVE126,			//크물좌
		PCURVE,				//P커브
		MAX,
		
		/// <summary>
		/// Skill values begin at 23, directly after MAX (22), so they stay out of the regular pitch
		/// range.
		/// </summary>
		SKILL_0	= 23,
		SKILL_1,
		SKILL_2,
		SKILL_3,
	};
}
