/*
 * Shows the results of friend invitations and social sends, using counters kept in Net_Data.
 * InitSocialSend selects type 1 and zeroes those counters after showing them. InitInvitation and
 * InitAllPoint select type 0 and leave the counters as they are, and SetAllPointData updates the
 * type-0 progress as sends complete. CallBackEvnet closes the popup: for type 0 it waits until
 * m_bInvitationButton is set, then zeroes the counters and shows any gifts received; for type 1 it
 * may show a game-send success message. GetInstance returns a single shared instance.
 */
using UnityEngine;
using Network_Web;
using Util;
using UIManager;

public class InvitationRewadPopup : MonoBehaviour {

	private static InvitationRewadPopup pInstance = null;
	/// <summary>
	/// Found once by its GameObject name and cached; Start then stores this component directly.
	/// </summary>
	public static InvitationRewadPopup GetInstance()
	{
		if(pInstance == null)
		{			
			pInstance = GameObject.Find("InvitationRewardpopup").GetComponent<InvitationRewadPopup>(); 
		}
		return pInstance;	
	}
	
	public GameObject 	m_GiftEffect;
	public UILabel 		m_TitleName;
	public UILabel[]	m_Reward;
	public UILabel[]	m_Desc;
	
	private int			m_nType;
	
	// Use this for initialization
	void Start () {
		pInstance = this;
	}
	
	public void InitSocialSend()
	{
		// Type 1 lets CallBackEvnet close the popup without waiting for m_bInvitationButton.
		m_nType = 1;
		m_TitleName.text = BpTextResourceManager.GetInstance().GetStringWithKey("RankingPage_label29");
		
		m_Reward[0].text = string.Format(BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text29"), Net_Data.GetInstance().m_nSocialKakaoSuccess);
	    m_Reward[1].text = string.Format(BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text30"), Net_Data.GetInstance().m_nInvitationFail);
    
	    m_Desc[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text31",Net_Data.GetInstance().m_nKakaoBlockFail);
	    m_Desc[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text32",Net_Data.GetInstance().m_nKakaoTodayFail);
	    m_Desc[2].text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text33",Net_Data.GetInstance().m_nKakaoDeviceFail);
	    m_Desc[3].text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text34",Net_Data.GetInstance().m_nKakaoDelayFail);
	    m_Desc[4].text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text35",Net_Data.GetInstance().m_nKakaoLeaveFail);
	    
	    // The counters are zeroed only after they have been written into the labels, so each value
	    // is shown once.
	    Net_Data.GetInstance().m_nKakaoSendLoop = 0;
		Net_Data.GetInstance().m_nSocialSendMax = 0;
	    Net_Data.GetInstance().m_nSocialKakaoSuccess = 0;
	    Net_Data.GetInstance().m_nInvitationFail = 0;
	    Net_Data.GetInstance().m_nKakaoDeviceFail = 0;
	    Net_Data.GetInstance().m_nKakaoTodayFail = 0;
	    Net_Data.GetInstance().m_nKakaoBlockFail = 0;
	    Net_Data.GetInstance().m_nKakaoDelayFail = 0;
	    Net_Data.GetInstance().m_nKakaoLeaveFail = 0;
	    
	}
	
	public void InitInvitation()
	{		
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_20 );
		// Type 0 makes CallBackEvnet ignore presses until m_bInvitationButton is true.
		m_nType = 0;
		m_TitleName.text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text36");
		
		m_Reward[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text37", Net_Data.GetInstance().m_nInvitationCheck);
	    m_Reward[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text38", Net_Data.GetInstance().m_nInvitationFail);
	    
	    m_Desc[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text39",Net_Data.GetInstance().m_nKakaoBlockFail);
	    m_Desc[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text32",Net_Data.GetInstance().m_nKakaoTodayFail);
	    m_Desc[2].text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text33",Net_Data.GetInstance().m_nKakaoDeviceFail);
	    m_Desc[3].text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text34",Net_Data.GetInstance().m_nKakaoDelayFail);
	    m_Desc[4].text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text35",Net_Data.GetInstance().m_nKakaoLeaveFail);
	    
	    // Turning the effect off and then on makes it enable again even if it was already active.
	    m_GiftEffect.SetActive(false);
	    m_GiftEffect.SetActive(true);
	}
	
	public void InitAllPoint()
	{
		m_nType = 0;
		m_TitleName.text = BpTextResourceManager.GetInstance().GetStringWithKey("NewFriendManagePage_text44");

		m_Reward[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("NewFriendManagePage_text42",Net_Data.GetInstance().m_nInvitationCheck);
	    m_Reward[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("NewFriendManagePage_text43", Net_Data.GetInstance().m_nInvitationFail);
		
    	// Progress text made from the number sent so far and the size of the target friend list.
    	m_Desc[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("NewFriendManagePage_text38",Net_Data.GetInstance().m_nSocialAllSend, Net_FriendManagement.GetInstance().m_sendGameFriend.Count);
	    m_GiftEffect.SetActive(false);
	    m_GiftEffect.SetActive(true);
	}
	
	public void SetAllPointData()
	{
		m_Reward[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("NewFriendManagePage_text42",Net_Data.GetInstance().m_nInvitationCheck);
	    m_Reward[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("NewFriendManagePage_text43", Net_Data.GetInstance().m_nInvitationFail);
	    
	    // Once all targeted friends have been sent to, the text switches from progress to a final
	    // summary, a clean message when nothing failed, and its button may close it.
	    if(Net_Data.GetInstance().m_nSocialAllSend >= Net_FriendManagement.GetInstance().m_sendGameFriend.Count)
	    {
		    Net_Data.GetInstance().m_bInvitationButton = true;
		    Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_20 );
	    	// For example, 10 sent to 10 friends with no failures shows the short message, and any
	    	// failure shows the list count with m_nInvitationCheck.
	    	if(Net_Data.GetInstance().m_nInvitationFail == 0)
	    	{
	    		m_Desc[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("NewFriendManagePage_text39");
	    	}
	    	else
	    	{
	    		 m_Desc[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("NewFriendManagePage_text40", Net_FriendManagement.GetInstance().m_sendGameFriend.Count, Net_Data.GetInstance().m_nInvitationCheck);
	    	}
	    }
	    else
	    {
	    	m_Desc[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("NewFriendManagePage_text38",Net_Data.GetInstance().m_nSocialAllSend, Net_FriendManagement.GetInstance().m_sendGameFriend.Count);
	    }
	    
	}
	
	public void SetRewardResult(bool bCheck = false)
	{
	}
	
	public void CallBackEvnet(GameObject _Button)
	{
		// A type-0 popup stays open until SetAllPointData, or other code, sets the flag.
		if(m_nType == 0 && ! Net_Data.GetInstance().m_bInvitationButton)
		{
			return;
		}
		
		// The flag is reset, so the next type-0 popup has to wait for it again.
		Net_Data.GetInstance().m_bInvitationButton = false;
		
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22 );
		Net_Data.GetInstance().m_bInvitationRewardBox = false;
		
		// The popup id is the name of the button's parent, parsed as an integer.
		int nNumber = int.Parse(_Button.transform.parent.name);
		
		if(m_nType == 0)
		{
			Net_Data.GetInstance().m_nInvitationCheck = 0;
			Net_Data.GetInstance().m_nInvitationFail = 0;
						    
		    Net_Data.GetInstance().m_nKakaoDeviceFail = 0;
		    Net_Data.GetInstance().m_nKakaoTodayFail = 0;
		    Net_Data.GetInstance().m_nKakaoBlockFail = 0;
		    Net_Data.GetInstance().m_nKakaoDelayFail = 0;
		    Net_Data.GetInstance().m_nKakaoLeaveFail = 0;
		    
		    PopupBox.GetInstance().DeletePopup(nNumber);
		    
		    // The gifts are shown in an item box and the list is then cleared, so they are not
		    // shown a second time.
		    if(Net_Data.GetInstance().m_KakaoGiftList != null && Net_Data.GetInstance().m_KakaoGiftList.Count > 0)
		    {		
		    	PopupBox.GetInstance().Set_ItemAcquireBox(Net_Data.GetInstance().m_KakaoGiftList, EnumList.eITEM_ACQUIRE.NORMAL_YES, 0 ,0 );
		    	Net_Data.GetInstance().m_KakaoGiftList.Clear();
		    }
		    
		}
		else
		{
			PopupBox.GetInstance().DeletePopup(nNumber);
			
			// The follow-up message appears only when the game-send success count is above 0, and
			// the count is then zeroed.
			if(Net_Data.GetInstance().m_nSocialGameSuccess > 0)
			{
				string szMsg =  BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text44", Net_Data.GetInstance().m_nSocialGameSuccess);
				PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.OK, string.Empty, szMsg);
				Net_Data.GetInstance().m_nSocialGameSuccess = 0;
			}
		}
	}
}
