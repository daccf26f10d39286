/*
 * Builds the team-selection carousel and refreshes the page whenever a team logo settles in the
 * center. Init runs SetLogo, which creates one clickable logo for each entry in
 * CreateTeamDataManager's team list, names each one after its list index and hands them all to
 * SelectTeamScroll, which wraps and scales them. The scroll's centering callback,
 * CenterOnChildFinish, reads that index back from the name. It then updates the stadium, the
 * texts, the player images and the logos, and sets goal values for three ability circles. Update
 * fills those circles toward their goals over a few frames, and PlayLogo restarts the logo
 * animation shortly after each change.
 */
using UnityEngine;

public class SelectTeamPage : MonoBehaviour
{
    /// <summary>
    /// Top of the ability scale: a team power is divided by this to get a fill fraction, which
    /// stays within 0 to 1 while powers stay within 0 to 5.
    /// </summary>
    const float m_fMaxAbility = 5.0f;

    public GameObject m_sScroll;
    public UILabel m_ulTeamName;
    public UILabel[] m_ulTeamDesc;
    public UITexture m_utStadium;
    public SelectTeamScroll m_sLoopScroll;
    public UISprite[] m_usAbility; // 능력치 원 스프라이트
    public UIAtlas m_uaBackAtlas;
    public UILabel[] m_ulCircleInfo; // 원 하나당 설명
    public GameObject[] m_gArrow;
    public UISprite[] m_tPanLogo;
    public GameObject[] m_gFootHold;

    public TouchRotate m_sTouchRotate;

    public Animator m_LogoAnim;

    UICenterOnChild m_ucCenterOnChild;
    float m_fLastOffsetX;

    UIPanel m_upScroll;

    /// <summary>
    /// Target fill for each circle, in the order attack, defense, pitching as set in
    /// CenterOnChildFinish; all three start at 0, so the circles show empty until a team is
    /// selected.
    /// </summary>
    float[] m_fGaol = new float[3];
    /// <summary>
    /// Current animated fill, reset to 0 on each team change.
    /// </summary>
    float[] m_fGauge = new float[3];
    /// <summary>
    /// Per-frame fill step, one fifth of the goal, so a circle reaches its goal in about five
    /// frames.
    /// </summary>
    float[] m_fGaugeAdd = new float[3];

	// Use this for initialization
	void Start () 
    {
        
	}
	
    /// <summary>
    /// Must run before the carousel is used, because SetLogo caches the scroll panel that
    /// CenterOnChildFinish reads and registers that callback.
    /// </summary>
    public void Init()
    {
        SetLogo();
        // 튜토리얼 호출
        Util.TutorialMgr.GetInstance().ShowTutorialPop( EnumList.eTUTORIAL.CREATE_START , 0 , null , null );

        // 메인버튼으로 돌아가자
        Director.MenuDirector.GetInstance().m_bBackButton = true;
    }

	// Update is called once per frame
	void Update () 
    {
        // While below its goal, each circle shows the current fill and its percentage text, then
        // grows by one step; once it reaches or passes the goal it is pinned to the goal exactly,
        // so overshoot from the last step never shows. Example: power 4 gives goal 0.8 and step
        // 0.16, so the circle shows roughly 0, 0.16, 0.32, 0.48, 0.64 and then settles on 0.8,
        // with text values from 0 up to 80.
        if( m_fGauge[0] < m_fGaol[0] )
        {
            m_usAbility[0].fillAmount = m_fGauge[0];
            m_ulCircleInfo[0].text = BpTextResourceManager.GetInstance().GetStringWithKey( "teamCreate_text1" , (m_fGauge[0] * 100f));
            m_fGauge[0] += m_fGaugeAdd[0];
        }
        else
        {
            m_usAbility[0].fillAmount = m_fGaol[0];
            m_ulCircleInfo[0].text =  BpTextResourceManager.GetInstance().GetStringWithKey( "teamCreate_text1" , ( m_fGaol[0] * 100f));
        }

        if( m_fGauge[1] < m_fGaol[1] )
        {
            m_usAbility[1].fillAmount = m_fGauge[1];
            m_ulCircleInfo[1].text =  BpTextResourceManager.GetInstance().GetStringWithKey( "teamCreate_text2" , (m_fGauge[1] * 100f));
            m_fGauge[1] += m_fGaugeAdd[1];
        }
        else
        {
            m_usAbility[1].fillAmount = m_fGaol[1];
            m_ulCircleInfo[1].text = BpTextResourceManager.GetInstance().GetStringWithKey( "teamCreate_text2" , ( m_fGaol[1] * 100f));
        }

        if( m_fGauge[2] < m_fGaol[2] )
        {
            m_usAbility[2].fillAmount = m_fGauge[2];
            m_ulCircleInfo[2].text = BpTextResourceManager.GetInstance().GetStringWithKey( "teamCreate_text3" , (m_fGauge[2] * 100f));
            m_fGauge[2] += m_fGaugeAdd[2];
        }
        else
        {
            m_usAbility[2].fillAmount = m_fGaol[2];
            m_ulCircleInfo[2].text = BpTextResourceManager.GetInstance().GetStringWithKey( "teamCreate_text3" , ( m_fGaol[2] * 100f));
        }
    }

    /// <summary>
    /// Called by UICenterOnChild when a logo settles in the center. The object's name is the team
    /// index given by SetLogo; if it equals the stored index nothing is refreshed, and that
    /// includes the first centered logo when it already matches the manager's initial index.
    /// </summary>
    public void CenterOnChildFinish(GameObject _gCenterObject)
    {
        m_fLastOffsetX = m_upScroll.clipOffset.x;
        int iSelTeamIdx = int.Parse( _gCenterObject.name );
        if( iSelTeamIdx == CreateTeamDataManager.instance.m_iTeamIdx )
            return;

        CreateTeamDataManager.instance.m_iTeamIdx = iSelTeamIdx;

        m_utStadium.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(
                string.Format("m_image/" + CreateTeamDataManager.instance.CreateTeamData[iSelTeamIdx].m_StadiumImage)
            );

        m_ulTeamName.text = CreateTeamDataManager.instance.CreateTeamData[iSelTeamIdx].m_TeamName;
        m_ulTeamDesc[0].text = CreateTeamDataManager.instance.CreateTeamData[iSelTeamIdx].m_TeamDesc;
        m_ulTeamDesc[1].text = CreateTeamDataManager.instance.CreateTeamData[iSelTeamIdx].m_TeamDesc2;
        MainMenu.GetInstance().objbatter.GetComponent<MenuBatter>().Change_TeamImageCreate( CreateTeamDataManager.instance.CreateTeamData[iSelTeamIdx].m_TeamDBIdx , false , false );
        MainMenu.GetInstance().objPitcher.GetComponent<MenuPitcher>().Change_TeamImageCreate( CreateTeamDataManager.instance.CreateTeamData[iSelTeamIdx].m_TeamDBIdx , false , false );
        m_tPanLogo[0].spriteName = CreateTeamDataManager.instance.CreateTeamData[iSelTeamIdx].m_PanLogo;
        m_tPanLogo[1].spriteName = CreateTeamDataManager.instance.CreateTeamData[iSelTeamIdx].m_PanLogo;

        // Goals are powers divided by m_fMaxAbility, e.g. attack 3 gives a 0.6 fill; the steps
        // below are goal / 5, so every circle takes about the same number of frames whatever its
        // goal.
        m_fGaol[0] = CreateTeamDataManager.instance.CreateTeamData[iSelTeamIdx].m_AttPower / m_fMaxAbility;
        m_fGaol[1] = CreateTeamDataManager.instance.CreateTeamData[iSelTeamIdx].m_DefPower / m_fMaxAbility;
        m_fGaol[2] = CreateTeamDataManager.instance.CreateTeamData[iSelTeamIdx].m_PitPower / m_fMaxAbility;

        m_fGauge[0] = 0;
        m_fGauge[1] = 0;
        m_fGauge[2] = 0;
        m_fGaugeAdd[0] = m_fGaol[0] / m_fMaxAbility;
        m_fGaugeAdd[1] = m_fGaol[1] / m_fMaxAbility;
        m_fGaugeAdd[2] = m_fGaol[2] / m_fMaxAbility;

        // PlayLogo runs 0.1 seconds later and reads m_iTeamIdx, so it picks up the index stored
        // above.
        Invoke( "PlayLogo" , 0.1f );
    }

    /// <summary>
    /// Restarts the blend tree state from its beginning and picks the logo through the LogoSelect
    /// parameter: for the kr locale the team's DB index is first mapped through Data_Base.Database,
    /// otherwise the DB index is used as it is.
    /// </summary>
    public void PlayLogo()
    {
        m_LogoAnim.Play( "Base Layer.Blend Tree" , -1 , 0.0f );
        if( Game_Setting.Get_Local().Equals( "kr" ) )
            m_LogoAnim.SetFloat( "LogoSelect" , Data_Base.Database.GetInstance().GetTeamIndexDBToClient( CreateTeamDataManager.instance.CreateTeamData[ CreateTeamDataManager.instance.m_iTeamIdx ].m_TeamDBIdx ));
        else
            m_LogoAnim.SetFloat( "LogoSelect" , CreateTeamDataManager.instance.CreateTeamData[ CreateTeamDataManager.instance.m_iTeamIdx ].m_TeamDBIdx );

    }

    /// <summary>
    /// Creates the logo objects and wires up the carousel; each logo is 80 by 80 while
    /// SelectTeamScroll is given a unit width of 70, so neighbouring logos overlap by 10 units at
    /// scale 1.
    /// </summary>
    public void SetLogo()
    {
        m_upScroll = m_sScroll.GetComponent<UIPanel>();

        int iMaxLogo = CreateTeamDataManager.instance.CreateTeamData.Count;
        int iWidth = 80;
        int iHeight = 80;
        Transform tScroll = m_sScroll.transform;
        m_sScroll.GetComponent<UICenterOnChild>().onCenter = CenterOnChildFinish;

        GameObject objLogo;
        Transform tObject;
        UITexture utLogo;
        Vector3 vSize = new Vector3( iWidth , iHeight , 0.0f );
        GameObject[] gObject = new GameObject[ iMaxLogo ];
        UISprite[] usBG = new UISprite[iMaxLogo];

        for( int i=0 ; i<iMaxLogo ; ++i )
        {
            objLogo = new GameObject();
            objLogo.layer = LayerMask.NameToLayer( "GAMEUILAYER" );
            // The index name is the only link between a logo and its team entry;
            // CenterOnChildFinish and the arrow callbacks parse it back with int.Parse.
            objLogo.name = i.ToString();
            objLogo.AddComponent<UIDragScrollView>();
            // UICenterOnClick lets a tap, or the OnClick message sent by the arrow callbacks,
            // center this logo.
            objLogo.AddComponent<UICenterOnClick>();
            utLogo = objLogo.AddComponent<UITexture>();
            utLogo.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(
            string.Format( "c_teamlogo/" + CreateTeamDataManager.instance.CreateTeamData[i].m_TeamLogo)
            );
            // Depth 6 becomes SelectTeamScroll's base depth, from which it derives each logo's
            // depth every frame.
            utLogo.depth = 6;
            tObject = utLogo.transform;
            tObject.parent = tScroll;
            // MakePixelPerfect sizes the texture to its native size, then the fixed width and
            // height replace that size so every logo matches.
            utLogo.MakePixelPerfect();
            utLogo.width = iWidth;
            utLogo.height = iHeight;
            objLogo.AddComponent<BoxCollider>().size = vSize;
            gObject[i] = objLogo;
            objLogo = null;
        }
        // Hands over the logos with the 70-unit spacing, along with the arrows, which the scroll
        // places outside the clip edges.
        m_sLoopScroll.Init( gObject , m_sScroll.GetComponent<UIPanel>() , iWidth - 10 , iHeight , usBG , "team_create_logo_bg_1" , "team_create_logo_bg_2" , m_gArrow );
    }
}
