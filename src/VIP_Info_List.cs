/*
 * Draws one row of the VIP grade list for a 0-based grade index, reading the shared VIP record in
 * Data_Base.UserInfo. If the user has reached the grade, Draw picks a colored background and label
 * outline by tier; otherwise it gives the row a dark, locked look. It also marks the user's
 * current grade, builds the grade number from digit sprites and fills the texts. The public fields
 * are set from outside the class, and the pos_type fields are positions for single-digit numbers.
 */
using UnityEngine;

public class VIP_Info_List : MonoBehaviour 
{
    public UISprite m_Inbox_bg;      //강등된 VIP 이미지
    public UISprite m_BackGround;     //백그라운드 이미지
    public UISprite[] m_Num;         // 숫자
    public UILabel[] m_Label;        // 뷰 문구 관련 라벨
    public GameObject m_Lock;         // 잠금 오브젝트
    public GameObject m_Plus;         // 플러스 오브젝트
    public GameObject m_This_Vip_Effect; // This VIP 이펙트
    public UILabel m_DayText;         // 남은 기간 라벨
    /// <summary>
    /// The three positions differ only in x, and Draw's switch picks one by the digit shown.
    /// </summary>
    private Vector3 pos_type_00 = new Vector3(-11, 45f, 0f);
    private Vector3 pos_type_01 = new Vector3(-10, 45f, 0f);
    private Vector3 pos_type_02 = new Vector3(-9, 45f, 0f);




//*-----------------------------------------------------------------------------------------
//함수: Draw
//설명:
// VIP 상점 내부 막대이미지 표시시
//-------------------------------------------------------------------------------------------  
    public void Draw(int index)
    {
        // A grade counts as reached when index is below nMyGrade; with nMyGrade -1 or 0, every row
        // is drawn locked.
        int myLevel = Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nMyGrade;
        int index_this = (index+1);

        #region 이미지 설정
        if(myLevel > index)
        {
            // nGrade is split into five equal color tiers by integer division. With 15 grades
            // there are 3 per tier: index 0-2 is blue, 3-5 red, 6-8 dark red, 9-11 green, and 12
            // onward purple. With fewer than 5 grades every bound is 0, so all reached rows fall
            // to purple.
            int one_cnt = Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nGrade.Count / 5;
            int blue_max = one_cnt;
            int red_max = blue_max + one_cnt;
            int dark_red_max = red_max + one_cnt;
            int green_max = dark_red_max + one_cnt;

            
            if(index < blue_max)      // 파란색 VIP
            {
                m_BackGround.spriteName = string.Format("vip_textbox_bg");
                m_Label[1].effectColor = m_Label[0].effectColor = Util.Utility.GetInstance().Get_RGB_TO_INT(2, 46, 90, 255);
            }
            else if(index < red_max) // 빨간색 VIP
            {
                m_BackGround.spriteName = string.Format("vip_textbox_bg_2");
                m_Label[1].effectColor =  m_Label[0].effectColor = Util.Utility.GetInstance().Get_RGB_TO_INT(92, 17, 0, 255); ;
            }
            else if(index < dark_red_max) // 빨간색 VIP
            {
                m_BackGround.spriteName = string.Format("vip_textbox_bg_3");
                m_Label[1].effectColor =  m_Label[0].effectColor = Util.Utility.GetInstance().Get_RGB_TO_INT(77, 0, 0, 255); ;
            }
            else if(index < green_max) // 초록색 VIP
            {
                m_BackGround.spriteName = string.Format("vip_textbox_bg_4");
                m_Label[1].effectColor = m_Label[0].effectColor = Util.Utility.GetInstance().Get_RGB_TO_INT(7, 54, 64, 255);
            }       
            else // 보라색 VIP
            {
                m_BackGround.spriteName = string.Format("vip_textbox_bg_5");
                m_Label[1].effectColor =  m_Label[0].effectColor = Util.Utility.GetInstance().Get_RGB_TO_INT(50, 0, 124, 255); ;
            }     

            m_Lock.SetActive(false);
        }
        else 
        {
            m_BackGround.spriteName = string.Format("vip_textbox_bg_disable");
            m_Lock.SetActive(true);
            // Locked rows tint the inner box black at 30% alpha and turn both label outlines
            // black.
            m_Inbox_bg.color = new Color(0.0f, 0.0f, 0.0f);
            m_Inbox_bg.alpha = 0.3f;
            m_Label[1].effectColor = m_Label[0].effectColor = new Color(0.0f, 0.0f, 0.0f);
        }
        // The highlight goes only on the row for the user's current grade, index nMyGrade-1.
        if((myLevel-1) == index) 
        {
            m_This_Vip_Effect.SetActive(true);
        }
        else
        {
            m_This_Vip_Effect.SetActive(false);
        }
        //우선 이미지 설정이 모두 끝나면 숫자 이미지 설정에 들어간다.
        if (index_this < 10)
        {
            // The second digit sprite is hidden, and MakePixelPerfect runs before the 0.6 scale is
            // applied. The switch then moves the digit to the x offset for its number; any value
            // the switch does not list keeps x -11.
            m_Num[0].transform.localPosition = new Vector3(-11, 45f, 0f);
            m_Num[0].spriteName = string.Format("vip_num_{0}", index_this);
            m_Num[1].gameObject.SetActive(false);

            m_Num[0].MakePixelPerfect();
            m_Num[0].transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
            
            switch(index_this)
            {
                case 1:
                case 2:
                case 4:
                    m_Num[0].transform.localPosition = pos_type_00;
                    break;

                case 3:
                case 5:
                case 6:
                case 8:
                    m_Num[0].transform.localPosition = pos_type_01;
                    break;

                case 7:
                case 9:
                    m_Num[0].transform.localPosition = pos_type_02;
                    break;

            }

        }
        else  
        {
            // Two-digit numbers use one sprite per digit, so 12 becomes vip_num_1 and vip_num_2.
            // Only 11 moves its second digit, to x -5.
            m_Num[0].spriteName = string.Format("vip_num_{0}", index_this / 10);
            m_Num[1].spriteName = string.Format("vip_num_{0}", index_this % 10);

            m_Num[0].MakePixelPerfect();
            m_Num[1].MakePixelPerfect();
            
            m_Num[0].transform.localScale = m_Num[1].transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
            if(index_this == 11)
                m_Num[1].transform.localPosition = new Vector3(-5, 45f, 0f);
        }
        #endregion
        // vip Text 설정
        m_Label[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("vipPopup_text16");
        // strDesc needs an entry for every index that gets drawn.
        m_Label[1].text =  Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.strDesc[index];

        // VIP 기간 이벤트 설정 - 영구적이면 표시 안하도록하고
        // 기간이 존재한다면 표시
        if(Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nRType[index] == (int)EnumList.eVIP_REWARD_DATE.NOMAL)
        {
            // 영구적
        }
        else
        {
            // Timed rewards show the period label; permanent ones leave m_DayText as it was.
            m_DayText.text = BpTextResourceManager.GetInstance().GetStringWithKey("vipPopup_text19");
            m_DayText.gameObject.SetActive(true);
        }

        // UI 배경 설정 b파일이 안 날아올 때에는 오류가 나므로 체크한다.
        if (index_this < Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nGrade.Count)
        {
            // The plus marker appears only where index+1 reaches nGrade.Count, which is the last
            // row and any row past it; with 15 grades that is index 14.
            m_Plus.SetActive(false);
        }
        else
        {
            m_Plus.SetActive(true);
        }
    }
}
