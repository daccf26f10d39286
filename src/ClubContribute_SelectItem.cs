/*
 * Selectable tile in the donation picker: it holds its index and title key and shows or hides its
 * selection sprite.
 */
using UnityEngine;
using Data_Base;

public class ClubContribute_SelectItem : MonoBehaviour
{
    public int m_nIndex = 0;   // 스크립트에서 할당

    // 각각 0~4 = "배팅,장비,선수,소셜포인트,금화"
    private string[] strTitle = { "NewShopPage_text8",
                                "Frame_Top_text01",
                                "Popup_Help_text8",
                                "ScoutBox_text2",
                                "NewShopPage_text7"
                                };

    public UILabel m_TitleLabel;    // 상단 이름
    public UILabel m_CountLabel;    // 하단 이름

    public GameObject m_objSelectSpr;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void Init_ItemSetting()
    {
        m_TitleLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey(strTitle[m_nIndex]);
    }

    public void SetSelectSpriteOnOff(bool bOn)
    {
        // The sprite is set active only when the state differs, so repeated calls with the same
        // value change nothing.
        if (m_objSelectSpr.activeSelf != bOn)
        {
            m_objSelectSpr.SetActive(bOn);
        }
    }
}
