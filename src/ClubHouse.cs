/*
 * Hosts the club house screen as a tab bar: each tab button maps through loadTabName to a prefab
 * loaded from the asset bundle on its first visit and kept in pfTabs afterwards. clickTab resets
 * every tab sprite, hides every loaded page, then highlights and shows the chosen one; tab 1 also
 * sends the member list request and sets up its page once.
 */
using UnityEngine;

public class ClubHouse : MonoBehaviour 
{
    private static ClubHouse pInstance = null;
    public static ClubHouse GetInstance()
    {
        if (pInstance == null)
        {
            // The scene lookup serves callers that run before Start assigns the instance.
            pInstance = FindObjectOfType(typeof(ClubHouse)) as ClubHouse;
        }
        return pInstance;
    }

    private const int TAB_CLUBINFO = 0;
	private const int TAB_USERS = 1;
    private const int TAB_RECORD = 2;
	private const int TAB_JOIN = 3;

    private GameObject[] pfTabs;
    public GameObject[] obj_Tab;

    private string[] tabSpriteName = {
										 "common_tab_btn_1",
										 "common_tab_btn_2"
									 };

    private string[] loadTabName = {  "ClubHouse_ClubInfo",        // 클럽정보
									  "Club_UserInfo",             // 클럽회원리스트
                                      "ClubHouse_facility",        // 시설
									  "ClubHouse_Record",          // 날카기록
									  "ClubHouse_AcceptJoin"       // 가입승인
								   };

    private Club_UserInfo	m_cUserInfo;

	public void Start () 
    {
        pInstance = this;
        Frame_Top.GetInstance().InitFrameTop((int)EnumList.eFRAME_TOP_TYPE.CLUB_HOUSE);

        // One page slot per tab button, all null until that tab is first opened.
        pfTabs = new GameObject[obj_Tab.Length];

        this.clickTab("0.Cinfo");
	}

    public void clickTab(string tabName)
    {
        for (int i = 0; i < this.obj_Tab.Length; i++)
        {
            this.obj_Tab[i].GetComponent<UISprite>().spriteName = tabSpriteName[0];
        }

        for (int i = 0; i < pfTabs.Length; i++)
        {
            GameObjectOnOff(pfTabs[i], false);
        }

        // The tab index is the number before the first dot of the button's name, so "0.Cinfo"
        // gives 0; it indexes obj_Tab, pfTabs and loadTabName alike.
        int tapType = int.Parse(tabName.Split('.')[0]);

        // 테그이미지 변경
        this.obj_Tab[tapType].GetComponent<UISprite>().spriteName = this.tabSpriteName[1];

        if (pfTabs[tapType] == null)
        {
            pfTabs[tapType] = this.CreateGameObject(loadTabName[tapType]);
        }

        switch(tapType)
        {
        case TAB_CLUBINFO:
            break;
        
        case TAB_USERS:
            // The cached Club_UserInfo acts as a first-visit flag, so the member list request and
            // page setup happen only once for this screen.
            if(this.m_cUserInfo == null)
            {
                Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.CLUB_MEMBERLIST);
                this.m_cUserInfo = pfTabs[1].GetComponent<Club_UserInfo>();
                this.m_cUserInfo.Init_UserInfoPage();
            }
            break;

        case TAB_RECORD:
            break;

        case TAB_JOIN:
            break;
        }

        GameObjectOnOff(pfTabs[tapType], true);
    }

    GameObject CreateGameObject(string strPrefab)
    {
        // An empty prefab name yields null, which GameObjectOnOff then ignores.
        if (strPrefab.Length > 0)
        {
            return ObjectTools.CreatePrefabs_AssetBundle("ClubHouse", "m_popup/", strPrefab);
        }

        return null;
    }

    void GameObjectOnOff(GameObject obj, bool bOn)
    {
        if( obj != null )
        {
            if( obj.activeSelf != bOn )
            {
                obj.SetActive(bOn);
            }
        }
    }

    public void Reflashed_UserInfoPage(int type = 0)
    {
        // Type 0 redraws the whole page, 1 the memo, 2 the contribution values; other values do
        // nothing. It relies on tab 1 having been opened so m_cUserInfo is set.
        switch (type)
        {
            case 0:
                m_cUserInfo.Reflashed_UserInfoPage();
                break;
            case 1:
                m_cUserInfo.Reflashed_UserInfoMemo();
                break;
            case 2:
                m_cUserInfo.Reflashed_UserInfoContribution();
                break;
        }
    }
}
