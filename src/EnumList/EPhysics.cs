namespace EnumList
{
	/// <summary>
	/// Members have no explicit values and are numbered by position, so inserting a member shifts
	/// every later value.
	/// </summary>
	public enum EPhysics
	{
	    //지정 안됨 
	    //프로젝타일 무브먼트 컴포넌트로 이동 시키면 됨
	    EPHY_None,
	    //가속 or 감속
	    //프로젝타일 무브먼트 컴포넌트
	    //acceleration 이용
	    EPHY_Accel,
	    EPHY_Curve,
	    EPHY_Anim,
	    //언리얼 프로젝타을 생성할 수가 없어서 Vector3.MoveTwoards로 적절하게 구현한 컴포넌트.
	    //프로젝타일 무브먼트 컴포넌트와 같은 원리를 적용함
	    EPHY_Interpolation,
	    EPHY_Grenade,      //수류탄처럼 이동,
	    EPHY_CubicCurve
	};
}
