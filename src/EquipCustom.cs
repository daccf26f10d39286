/*
 * Runs a popup where the player picks a team entry and, in part mode, an equipment part, then
 * sends the custom gear gamble request. A static instance is found lazily and cleared on destroy.
 * Start resets both selections to -1, fills a scroll view with rows of five entries from
 * m_CustomEquipData, and grays two buttons. The selection callbacks record choices and recolour
 * cells. CallBack_Yes checks the choices, sends the request and closes the popup; CallBack_No only
 * closes it.
 */
using UnityEngine;

public class EquipCustom : MonoBehaviour {

    public UILabel m_Title;
    public UILabel m_Desc;
    public UIDraggablePanel2 m_Scroll;
    public UILabel [] m_EquipPartText;
    public UISprite[] m_ScrollList_equip;
    public UISprite[] m_Button;

    /// <summary>
    /// 0 means only a team is required and 1 means a part is required too; SetPartType sets it.
    /// </summary>
    public int m_nType = 0;
    /// <summary>
    /// Element 0 holds the chosen entry's m_nTeamIdx and element 1 the chosen part index; -1 means
    /// nothing is chosen yet.
    /// </summary>
    public int[] m_nSelect = new int[2];

    UISprite[] m_ScrollList = new UISprite[30];

    public static EquipCustom   pInstance = null;

    //---------------------------------------------------------------------------
    public static EquipCustom GetInstance()
    {
        // Searches the scene only while no instance is cached, and returns null if none exists.
        if (pInstance == null)
        {
            pInstance = FindObjectOfType(typeof(EquipCustom)) as EquipCustom;
        }
        return pInstance;
    }

    //---------------------------------------------------------------------------
    void OnDestroy()
    {
        // Clearing the static reference makes the next GetInstance search the scene again.
        if (pInstance != null)
        {
            pInstance = null;
        }
    }

    // Use this for initialization
    void Start () {
        int i = 0;
        for (i = 0; i < 2; ++i)
            m_nSelect[i] = -1;

        InitScrollData();

        // The first two buttons are grayed only when the array has more than two entries.
        if (m_Button != null)
        {
            if (m_Button.Length > 2)
            {
                m_Button[0].GrayScale(true);
                m_Button[1].GrayScale(true);
            }
        }
            
    }
	
    void Update()
    {

    }

    #region
    void InitScrollData()
    {
        // Row count is entries divided by 5, rounded up: 12 entries give 2 + 1 = 3 rows.
        int nScroll_m = (Data_Base.PlayerData.GetInstance().m_CustomEquipData.Count / 5) + ((Data_Base.PlayerData.GetInstance().m_CustomEquipData.Count % 5) > 0 ? 1 : 0);
        int i = 0, nCount = 0, nTeam = 0;

        // m_ScrollList has a slot for every entry (at least 30), so each team entry can be highlighted or reset.
        m_ScrollList = new UISprite[Mathf.Max(30, Data_Base.PlayerData.GetInstance().m_CustomEquipData.Count)];
        for (i = 0; i < m_ScrollList.Length; ++i)
            m_ScrollList[i] = null;

        // nCount and i are shared across calls of this callback and nCount is never reset. Cells
        // are therefore numbered in the order rows are filled, not from index. Each row is named
        // after its index so CallBackSelectCard can work out the position.
        m_Scroll.Init(nScroll_m, (item, index) =>
        {
            GameObject scr = item.Target;


            scr.name = index.ToString();

            scr.transform.localScale = Vector3.one;

            for(i =0; i < 5; ++i)
            {
                // Each row holds cells named "0.List" to "4.List".
                GameObject List = ObjectTools.findChild(scr, string.Format("{0}.List", i));

                if (nCount < Data_Base.PlayerData.GetInstance().m_CustomEquipData.Count)
                {
                    m_ScrollList[nCount] = List.GetComponent<UISprite>();
                    List.GetComponent<UIButtonMessage>().target = this.gameObject;

                    List.SetActive(true);

                    UITexture team = ObjectTools.findChild<UITexture>(List, "team");
                    UILabel name = ObjectTools.findChild<UILabel>(List, "name");

                    nTeam = Data_Base.Database.GetInstance().GetTeamIndexDBToClient(Data_Base.PlayerData.GetInstance().m_CustomEquipData[nCount].m_nTeamIdx);

                    // Client team 22 uses logo 36 with the east label, 23 uses logo 37 with the
                    // west label, and 18 to 21 share logo 38; every other team uses its own number
                    // as the logo.
                    if (nTeam == 22)
                    {
                        team.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_teamlogo/ui_team_logo_{0:D2}", 36));
                        name.text = BpTextResourceManager.GetInstance().GetStringWithKey("TEAM_SHORT_EAST");
                    }
                    else if (nTeam == 23)
                    {
                        team.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_teamlogo/ui_team_logo_{0:D2}", 37));
                        name.text = BpTextResourceManager.GetInstance().GetStringWithKey("TEAM_SHORT_WEST");
                    }
                    else if(nTeam == 18 || nTeam == 19 || nTeam == 20 || nTeam == 21)
                    {
                        team.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_teamlogo/ui_team_logo_{0:D2}", 38));
                        name.text = BpTextResourceManager.GetInstance().GetStringIndexWithKey("TEAM_SHORT_SAMSUNG", nTeam);
                    }
                    else
                    {
                        team.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_teamlogo/ui_team_logo_{0:D2}", nTeam));
                        name.text = BpTextResourceManager.GetInstance().GetStringIndexWithKey("TEAM_SHORT_SAMSUNG", nTeam);
                    }
                }
                else
                {
                    // Cells past the last entry in the final row are hidden and lose their click
                    // target.
                    List.GetComponent<UIButtonMessage>().target = null;

                    List.SetActive(false);
                }
                ++nCount;
            }

        }, 1);
    }
    #endregion
    #region
    public void SetPartType()
    {
        // m_nType becomes 1 as soon as any part label is present. Each label gets the
        // "Equip_Trade7" string for its own index.
        for (int i = 0; i < m_EquipPartText.Length; ++i)
        {
            if (m_EquipPartText[i] != null)
            {
                m_EquipPartText[i].text = BpTextResourceManager.GetInstance().GetStringIndexWithKey("Equip_Trade7", i);
                m_nType = 1;
            }
        }

        // The title and description texts are chosen by the mode set above.
        if (m_nType == 0)
        {
            m_Title.text = BpTextResourceManager.GetInstance().GetStringWithKey("custom_gear1");
            m_Desc.text = BpTextResourceManager.GetInstance().GetStringWithKey("custom_gear2");
        }
        else
        {
            m_Title.text = BpTextResourceManager.GetInstance().GetStringWithKey("custom_gearV2_1");
            m_Desc.text = BpTextResourceManager.GetInstance().GetStringWithKey("custom_gearV2_2");
        }
    }
    #endregion
    #region
    public void CallBackSelectCard(GameObject _obj)
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
        int i = 0;
        // Resets every filled cell to the plain background before the clicked one is marked.
        for (i = 0; i < m_ScrollList.Length; ++i)
        {
            if(m_ScrollList[i] != null)
                m_ScrollList[i].spriteName = "common_list_bg_L";
        }
        _obj.GetComponent<UISprite>().spriteName = "common2_btn_green_new";

        // Adds the column digit from the cell name to the row name times 5: "3.List" in row "2"
        // gives 13. Only the first character is read, so columns must be single digits.
        int nIndex = (int.Parse(_obj.name.Substring(0, 1)) + int.Parse( _obj.transform.parent.name )*5);

        m_nSelect[0] = Data_Base.PlayerData.GetInstance().m_CustomEquipData[nIndex].m_nTeamIdx;

        // Both buttons are enabled only once a team and a part have both been chosen.
        if(m_nSelect[0] != -1 && m_nSelect[1] != -1)
        {
            m_Button[0].GrayScale(false);
            m_Button[1].GrayScale(false);
        }
    }
    #endregion
    #region
    public void CallBackSelectEquip(GameObject _obj)
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
        int i = 0;
        for (i = 0; i < m_ScrollList_equip.Length; ++i)
        {
            m_ScrollList_equip[i].spriteName = "common_list_bg_L_me";
        }
        _obj.GetComponent<UISprite>().spriteName = "common2_btn_green_new";

        // The part index is the first character of the clicked cell's name.
        m_nSelect[1] = (int.Parse(_obj.name.Substring(0, 1)));
        if (m_nSelect[0] != -1 && m_nSelect[1] != -1)
        {
            m_Button[0].GrayScale(false);
            m_Button[1].GrayScale(false);
        }
    }
    #endregion
    
    #region
    public void CallBack_Yes(GameObject _obj)
    {
        // Nothing happens without a team choice; in part mode a part choice is also required.
        if (m_nSelect[0] == -1)
            return;

        if (m_nType == 1 && m_nSelect[1] == -1)
            return;

        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);

        Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_CUSTOMGEARGAMBLEUSE);

        // The popup id is the integer name of the button's grandparent; int.Parse throws if that
        // name is not a number.
        int _idx = int.Parse( _obj.transform.parent.parent.name);

        Util.PopupBox.GetInstance().DeletePopup(_idx);
    }
    #endregion

    #region
    public void CallBack_No(GameObject _obj)
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_23);

        // Closes the same popup as CallBack_Yes, found through the same grandparent name, without
        // sending a request.
        int _idx = int.Parse( _obj.transform.parent.parent.name);

        Util.PopupBox.GetInstance().DeletePopup(_idx);
    }
    #endregion
}
