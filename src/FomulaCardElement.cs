/// <summary>
/// 합성 화면 목록의 한 줄: 결과 카드 세 칸 (합성식 번호, 결과 카드, 종류, 가지고 있는지).
/// </summary>
public class FomulaCardElement
{
	public const int SLOT_MAX = 3;

	public int[] formulaIndex = new int[SLOT_MAX];
	public int[] playerIndex = new int[SLOT_MAX];
	public int[] playerType = new int[SLOT_MAX];
	public bool[] haveCount = new bool[SLOT_MAX];
}
