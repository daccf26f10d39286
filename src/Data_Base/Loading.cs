namespace Data_Base
{
	// TeamInfoPopup 이 별칭(using)으로만 가리키는 이름. 쓰는 멤버가 없다.
	public class Loading
	{
	}
}
