/// <summary>
/// 합성 화면 목록의 한 줄: 결과 카드 세 칸 (합성식 번호, 결과 카드, 종류, 가지고 있는지).
/// </summary>
public class FomulaCardElement : NGUIUsage.IReuseItemData
{
	public const int SLOT_MAX = 3;

	public int[] formulaIndex = new int[SLOT_MAX];
	public int[] playerIndex = new int[SLOT_MAX];
	public int[] playerType = new int[SLOT_MAX];
	public bool[] haveCount = new bool[SLOT_MAX];

	private int m_nIndex = 0;
	private int m_nPriority = 0;

	public int Index { get { return m_nIndex; } set { m_nIndex = value; } }
	public int Priority { get { return m_nPriority; } set { m_nPriority = value; } }
}
