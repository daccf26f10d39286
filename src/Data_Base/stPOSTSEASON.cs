namespace Data_Base
{
	/// <summary>
	/// 포스트시즌 상태. 지금 이 클라이언트에서 읽고 쓰는 값이 없어 PennantData 가 자리만 가진다.
	/// </summary>
	public struct stPOSTSEASON
	{
	}
}
