/**
 * @file	NicNameChange.cs.
 * @brief	Implements the nic name change class.
 * @brief	닉네임을 바꾸기 위한 UI 스크립트.
 */

using System;
using Data_Base;
using UnityEngine;
using Util;
using Network_Web;
using UIManager;
using System.Text.RegularExpressions;

/**
 * @class	NicNameChange
 * @details	
 * - 닉네임을 바꾸기 위한 UI 스크립트.
 * @extends	MonoBehaviour
 */

public class NicNameChange : MonoBehaviour {

	/**
	 * @var		nKey	- 창 깊이 지정을 위한 Key 값.
	 * @var		m_NicName	- 닉네임 InPut 박스.
	 * @var		m_PrevName	- 변경 전 닉네임.
	 * @var		m_NextName	- 변경 후 닉네임.
	 * @var		m_PriceDesc	- 아이템 가격 묘사 Label.
	 * @var		nPrice	- 변경 아이템 가격. 
	 * @var		m_Page	- 두 페이지 오브젝트 받아옴.
	 * @var		strCheck[]	- 닉네임에 쓸 수 없는 글자 목록.
	 */
	public int nKey;
	public UIInput m_NicName;
	public UILabel m_PrevName;
	public UILabel m_NextName;
	public UILabel m_PriceDesc;
	int nPrice;

	public GameObject[] m_Page;
	string temp = string.Empty;

	// 닉네임에 쓸 수 없는 글자를 막기 위한 변수.
	string[] strCheck = BpTextResourceManager.GetInstance().GetStringArrayWithKey("CreateTeamPage_text10_1", 43);

	/**
	 * @return	씬에 있는 NicNameChange 인스턴스.
	 */

	static NicNameChange pInstance = null;

	public static NicNameChange GetInstance()
	{
		if(pInstance == null)
		{
			pInstance = FindObjectOfType(typeof(NicNameChange)) as NicNameChange;
		}
		
		return pInstance;
	}

	void OnDestroy()
	{
		pInstance = null;
	}

	/**
	 * @brief	Starts this object.
	 * @details	
	 * - 라벨 위치 초기화.
	 * - 포인터를 UI_NicnameChange 로 초기화.
	 * - 인디케이터 비활성화.
	 * - 해당 닉네임 변경 아이템 가격만큼 nPrice 지역변수로 받음.
	 */

	void Start()
	{
		// The GameObject's name must be a plain integer, or int.Parse throws and Start stops here.
		// That number becomes the popup key and the depth of both panels.
		nKey = int.Parse(name);
	
		// Set here as well as in GetInstance, so the lookup returns this popup without a scene
		// search. OnDestroy clears it again.
		pInstance = this;
		Indicator.GetInstance().Disabled();

		CB_Util.GetInstance().LabelManegement(this.gameObject, "NicNamePopup_label0", 8);

		m_Page[1].GetComponent<UIPanel>().depth = nKey;
		m_NicName.GetComponent<UIPanel>().depth = nKey;
		
		// 해당 닉네임 변경 아이템 가격.
		int index = 26;
		for(int i =0; i < Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem.Count; ++i) {
			// 26 is the nIdx to look up. The loop turns index into the list position of that
			// entry. If no entry matches, index stays 26 and is then used as a position.
			if(Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[i].nIdx == index) {
				index = i;
				break;
			}
		}
		
		// Only the first element of nPrice is used as the cost. This is the value compared against
		// nCash on the confirm page.
		nPrice = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[index].nPrice[0];
		m_PriceDesc.text = BpTextResourceManager.GetInstance().GetStringWithKey("NicNamePopup_text0",nPrice);
	}

	/**
	 * @brief	Check filtering.
	 * @details	
	 * - 비속어(필터링) 금지 글자.
	 * - strText.IndexOf == -1 
     * @n		ex) "ab"를 검색할 때 NotFound일시 필터링 체크.
     * @n		ex) "ab"를 검색할 때 Found일시 후처리 필요.
	 * @param	strText	닉네임 텍스트.(언어권에 따라 지정)
	 * @return	false	글자가 걸릴 경우 : Return false
     * @n		true	글자가 통과됐을 경우 : Return true
	 */
	public bool Check_Filtering(string strText) {
		// Null fails the check. An empty string matches no word and passes, unless a list entry is
		// itself empty.
		if(strText == null)
			return false;
		
		for(int i = 0; i < Data_Base.Database.GetInstance().m_listworngward.Count;++i) {
			int indexCheck = -1;	
			indexCheck = strText.IndexOf(Data_Base.Database.GetInstance().m_listworngward[i].message);
			// A word that is found blocks the name only when its usestate is not 1. Entries with
			// usestate 1 never reject.
			if(indexCheck != -1 ) {
				if(Data_Base.Database.GetInstance().m_listworngward[i].usestate != 1) {
					return false;
				}
			}
		}
		
		return true;
	}

	/**
	 * @brief	Callback on change.
	 * @details	
	 * - 10글자를 넘을 때 텍스트 짜름.
	 * - OnChange되면 Net_Data.GetInstance().m_strBufNickName에 입력받은 m_NickName 그대로 넣어줌.
	 */

	public void CallBackOnChange() {
		int len = 10;
		
		int n = 0;
		n = m_NicName.value.Length;
		
		// Drops one trailing character per pass until at most len remain. For example, 13
		// characters take 3 passes down to 10.
		while(n > len) {
			m_NicName.value = m_NicName.value.Substring(0, m_NicName.value.Length - 1);
			n = m_NicName.value.Length;
		}
		
		Net_Data.GetInstance().m_strBufNickName = m_NicName.value;
	}

	/**
	 * @brief	Callback submit nick name.
	 * @details	
	 * - 10글자를 넘을 때 텍스트 짜름.
     * @n		영문·숫자 외 문자가 있으면 : 6글자.
	 * - Net_Data.GetInstance().m_strBufNickName에 입력받은 m_NickName 그대로 넣어줌.
	 */

	public void CallBackSubmitNickName() {
		// 10글자를 넘을 때 텍스트 짜름.
		int len = 10;
		
		int n = 0;
		n = m_NicName.value.Length;

		// 영문·숫자 이외의 문자가 들어가 있다면 제한 글자수를 6자로 제한하도록함
		if(System.Text.RegularExpressions.Regex.IsMatch(m_NicName.value, "([^0-9a-zA-Z])"))
		{
			len = 6;
		}

		while(n > len) {
			m_NicName.value = m_NicName.value.Substring(0, m_NicName.value.Length - 1);
			n = m_NicName.value.Length;
		}
		
		Net_Data.GetInstance().m_strBufNickName = m_NicName.value;
	}

	/**
	 * @brief	Callback nic name change.
	 * @details	
	 * - 만약 Page 0번이 켜있다면(닉네임 입력 페이지라면)
     * @n		글자 수 제한 후 금지 글자, 최소 길이를 검사하고
     * @n		닉네임 중복 확인 웹 요청(LOGIN_NICKNAMECHECK)을 보냄.
	 * - Page 0이 꺼져있다면
     * @n		보유 캐시가 가격보다 적으면 안내 팝업 표시.
     * @n		아니면 닉네임 변경카드 사용 웹 요청(ITEM_NICKNAMECHANGE)을 보냄.
	 * @param	_Button	(생략가능)
	 */
	
	public void CallBackNicNameChange(GameObject _Button) {
		// 닉네임 입력 페이지 일 때.
		if(m_Page[0].activeSelf) {
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);
			
			// 닉네임 글자 수 제한.
			CallBackSubmitNickName();
			// This runs after truncation, so removing matched text can leave fewer than 6 or 10
			// characters. The length-2 check below sees the final result.
			m_NicName.value = Regex.Replace(m_NicName.value , BpTextResourceManager.GetInstance().GetStringWithKey("CreateTeamPage_text2"), string.Empty, RegexOptions.Singleline);

			// The per-character blacklist applies only when the locale is "kr".
			if(Game_Setting.Get_Local().Equals("kr"))
			{
				int Count = 0;
				string strPush = string.Empty;

				for(int i = 0 ; i < m_NicName.value.Length ; ++i)
				{
					Count = 0;
					for(; Count < strCheck.Length ; ++Count)
					{
						strPush = strCheck[Count];
						// Only the first character of each strCheck entry is compared. Each entry
						// acts as a single forbidden character, and any hit stops the request.
						if(m_NicName.value[i] == strPush[0])
						{
							PopupBox.GetInstance().SetPopupBox_Error(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"),BpTextResourceManager.GetInstance().GetStringWithKey("CreateTeamPage_text1"), null);
							return;
						}
					}
				}
			}

			// This is checked after stripping and the blacklist. A name left with 0 or 1
			// characters is rejected before any server request.
			if(m_NicName.value.Length < 2)
			{
				PopupBox.GetInstance().SetPopupBox_Error(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"),BpTextResourceManager.GetInstance().GetStringWithKey("CreateTeamPage_text0-1"), null);
				Indicator.GetInstance().Disabled();
				return;
			}

			// The buffer is refreshed because the Regex.Replace above may have changed the value
			// since CallBackSubmitNickName stored it.
			Net_Data.GetInstance().m_strBufNickName = m_NicName.value;
			Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.LOGIN_NICKNAMECHECK);
		}
		else {
			// 보유 캐시가 아이템 가격보다 적을 때.
			if(nPrice > Data_Base.UserInfo.GetInstance().m_stUserInfo.nCash) {
				string strText = BpTextResourceManager.GetInstance().GetStringWithKey("MaguBall_Error_00");
				PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_CLOSE	// 팝업 type
				                                            , EnumList.eP_F_SUB.NONE	// 팝업에 붙는 subtype
				                                            , EnumList.eP_F_ICON.NONO // 팝업에 붙는 Icontype
                                                            , string.Empty				// 팝업 title 내용 // string
				                                            , strText			// content 내용 // string
				                                            , null				// top image 이름 // string  Path햇갈림 주의. Resource/UI/Top_Image/"imgName.png"
				                                            ,-1					// Texture size -> 상수 사용. 기본값 텍스쳐 size. 기본값 -1 무시
				                                            , 3350				// 상대 비율 좌표 - X // int
				                                            , -500				// 상대 비율 좌표 - Y // int
				                                            , null				// Popup Botton에 들어갈 text. "logout_yes", "logout_no" // string[]
				                                            );
				// Returns before the sound and the web request, so no purchase is attempted.
				return;
			}
			
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF09);

			// 닉네임 변경카드 사용
			Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_NICKNAMECHANGE);
		}
	}
	
	/**
	 * @brief	Sets the nick name.
	 * @details	
	 * - 현재 닉네임(Data_Base.UserInfo.GetInstance().m_stUserInfo.strNickName)을 m_PrevName에 표시.
	 * - 입력된 닉네임(m_NicName.value)을 m_NextName에 표시.
	 */

	public void SetNickName()
	{
		m_PrevName.text = string.Format("{0}",Data_Base.UserInfo.GetInstance().m_stUserInfo.strNickName);
		m_NextName.text = string.Format("{0}",m_NicName.value);
	}

	/**
	 * @brief	Callback nic name close.
	 * @details	
	 * - m_Page[1]이 켜져있다면 Page0 활성화. Page1 비활성화.
     * @n		false라면
     * @n		팝업박스 삭제
     * @n		상점 화면에서 중간 탭이 0이 아니면 웹뷰 활성화.
	 * @param	GameObject _Button	(생략가능)
	 */

	public void CallBackNicNameClose(GameObject _Button) {
		// On the confirm page, Close goes back to the entry page instead of closing the popup.
		if(m_Page[1].activeSelf) {
			m_Page[0].SetActive(true);
			m_Page[1].SetActive(false);
		}
		else {
			// The popup is removed by the same nKey that was parsed from the object name in Start.
			PopupBox.GetInstance().DeletePopup(nKey);
			if(ViewManager.GetInstance().m_eViewMode == eMANU.SHOP) {
				if(NewShopPage.GetInstance().m_nMiddleTab != (int)NewShopPage.M_TAB.SCOUT) {
					NewShopPage.GetInstance().WebViewEnable(0);
				}
			}
		}
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_21);
	}
}
