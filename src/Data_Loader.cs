/// <summary>
/// 카드 데이터를 읽는 쪽의 카드 종류 번호 (PLAYER_TYPE 과 같은 순서).
/// </summary>
public class Data_Loader
{
	public enum OBJ_TYPE
	{
		BATTER = 0,
		PITCHER,
		STAFF,
	}
}
