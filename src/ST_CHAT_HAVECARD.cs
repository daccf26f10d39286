/// <summary>
/// A card a player owns, for chat notices; Clear sets every field to -1 to mark it unset.
/// </summary>
public struct  ST_CHAT_HAVECARD
{
	public  int gettype;
	public  int cardtype;	// 각 카드 타입
	public  int cardindex;	// 카드 타입 고유 RDT
	public  int level;		// 카드 레벨
	public  int grade;		// 카드 등급

	public  void  Clear()
	{
		gettype = -1;
		cardtype = -1;
		cardindex = -1;
		level = -1;
		grade = -1;
	}
}
