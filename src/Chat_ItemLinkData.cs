using UnityEngine;

/// <summary>
/// 채팅 줄 안의 카드 링크 버튼: 누르면 링크한 카드 정보를 띄울 때 쓸 카드 종류, 번호, 레벨을 가진다.
/// </summary>
public class Chat_ItemLinkData : MonoBehaviour
{
	public UIButton m_Button;
	public UILabel m_NameLabel;
	public UISprite m_sprBG;

	public eCHAT_GETITEM m_ePlayerType;
	public int m_nCardIndex;
	public int m_ecardLevel;
}
