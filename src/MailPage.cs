/*
 * Builds and drives a tabbed mailbox popup: it sorts the user's gift list into five category
 * lists, shows one category page at a time, and sends receive requests for a single gift or a
 * whole category. Start localizes the labels, allocates the category lists and calls InitMailList.
 * InitMailList sorts the gifts, lights the icon of each category that has mail, chooses the tab to
 * show and binds each scroll panel to a delegate that fills rows from the matching list.
 * m_MailList and m_MailListArrayIndex are parallel per category: position k in both refers to the
 * same gift. m_MailState records the shown tab and is read by the receive handlers, so
 * TapBtnSprite must have run before them.
 */
using UnityEngine;
using System.Collections.Generic;
using UIManager;
using Director;

public class MailPage : MonoBehaviour
{
	/// <summary>
	/// Indexed by eMAIL_TYPE, like the three arrays below, so each must hold at least
	/// eMAIL_TYPE_MAX entries. TapBtnSprite swaps each entry's sprite between the idle and selected
	/// names.
	/// </summary>
	public UISprite[]		m_TapButton			= null;			// 탭 버튼
	/// <summary>
	/// After TapBtnSprite only the entry at m_MailState is active. The receive handlers check its
	/// activeSelf before sending anything.
	/// </summary>
	public GameObject[]		m_Page				= null;			// 페이지
	/// <summary>
	/// InitMailList turns each entry on only when that category's list is non-empty, and off
	/// otherwise.
	/// </summary>
	public GameObject[] 	m_NewIcon			= null;			// 새로운것 판단 ( 배경에 컬러가 있으면 true )
	public GameObject[] 	m_TabBtnAnim		= null;			// 탭 버튼 애니메이션

	public UILabel			m_BottomLabel		= null;			// 우편함 표시 글

	/// <summary>
	/// Kept inactive as a template. CallBackAcceptBtn clones it when the current page is not active
	/// and points the clone at a notice URL.
	/// </summary>
	public GameObject 		m_WebViw			= null;			// 웹뷰
	/// <summary>
	/// Shown by TapBtnSprite when the selected category has no mail. Start sets its UILabel text.
	/// </summary>
	public GameObject 		m_EmptyMail			= null;			// 받은 우편물이 없을 시

	/// <summary>
	/// One scroll panel per category, indexed by eMAIL_TYPE. InitMailList gives each panel its row
	/// count and fill delegate, and disables the panels that have fewer than five rows.
	/// </summary>
	public UIDraggablePanel2[]
							m_MailDrag			= null;
	/// <summary>
	/// OnEnable reparents this object under a freshly loaded cheer effect and retargets its first
	/// two UIButtonMessage components to that effect, so it needs at least two such components.
	/// </summary>
	public	GameObject		m_CheerBox			= null;

	/// <summary>
	/// Row component currently being filled. Each fill delegate overwrites it for every row it
	/// handles.
	/// </summary>
	private MailList		m_MailItem			= null;
	/// <summary>
	/// False while the five Init calls in InitMailList run, so rows filled during them go through
	/// SetMail. It is set true right after, so fills that happen later use UpdateMail.
	/// </summary>
	private bool			m_bStart			= false;		// 마지막 index 값을 알아내어 MailList에 보내기 위함
	/// <summary>
	/// Holds the current gift's nType and is passed to the row as its icon type.
	/// </summary>
	private int				m_nIcon				= 0;			// Notice or Item
	/// <summary>
	/// Holds the gift's own nIndex. This is separate from the gift's position in the user's gift
	/// array, which travels in m_MailListArrayIndex.
	/// </summary>
	private int				m_nIndex			= 0;			// MailList index 값

	/// <summary>
	/// Pair of masks for the receive-all button. TapBtnSprite shows entry 0 when the chosen
	/// category has mail and entry 1 when it is empty; Start grays entry 1's sprite.
	/// </summary>
	public GameObject[]		m_AllBtnMask		= null;

	// 우편함 종류
	public enum eMAIL_TYPE
	{
		eMAIL_TYPE_ITEM				= 0, /* 아이템		*/
		eMAIL_TYPE_BAT				,	 /* 특수공		*/
		eMAIL_TYPE_GUNY				,	 /* 서포트병기	*/
		eMAIL_TYPE_MAGUBALL			,	 /* 마구구슬		*/
		eMAIL_TYPE_SOCIALPOINT		,	 /* 사회공헌		*/

		/// <summary>
		/// Count of categories. Every per-category loop and array size uses it, so a new category
		/// must be added before it and every inspector array lengthened to match.
		/// </summary>
		eMAIL_TYPE_MAX				,
	};

	/// <summary>
	/// One list per category, rebuilt by InitMailList from the user's gift array. The rows read
	/// their sender, text and type from here.
	/// </summary>
	public List<Data_Base.ST_GIFT_INFO>[] m_MailList = null;
	/// <summary>
	/// Parallel to m_MailList: entry k is that gift's position in m_stGiftInfoList.stGiftInfo.
	/// These positions, not the gift nIndex values, go into m_nGiftIdx for receive requests.
	/// Example: gifts of types 0, 11, 0 give the support-weapon list positions 0 and 2 and the bat
	/// list position 1.
	/// </summary>
	public List<int>[] m_MailListArrayIndex			= null;

	/// <summary>
	/// Scratch fields that the fill delegates load from the current gift before passing them to the
	/// row.
	/// </summary>
	private string		m_strName					= string.Empty;
	private string		m_strDesc					= string.Empty;
	private string		m_strValueDesc				= string.Empty;

	static public  MailPage 	pInstance 	= null;
	/// <summary>
	/// Returns the cached instance, or else finds the object named 0.MailPage and takes its
	/// MailPage component. OnEnable also sets the cache, and OnDestroy clears it so a destroyed
	/// page is not handed out.
	/// </summary>
	static public  MailPage 	GetInstance()
	{
		if( pInstance == null)
		{
			pInstance	= GameObject.Find( "0.MailPage" ).GetComponent<MailPage>();
		}
		
		return pInstance;
	}

	/// <summary>
	/// Index of the shown tab, -1 before any tab is chosen. Start resets it and TapBtnSprite sets
	/// it. When InitMailList runs with it not -1, that tab stays selected.
	/// </summary>
	private int m_MailState = -1;
	void OnDestroy()
	{
		pInstance	= null;
	}

	/// <summary>
	/// False until the first TapBtnSprite call. The tab InitMailList picks on opening therefore
	/// plays no page-turn sound, but every later switch does.
	/// </summary>
	private bool	bPage = false;
	/// <summary>
	/// Registers this as the instance. It then builds a cheer effect from the c_cheer/cheer_new
	/// asset, parented to this page at a fixed local offset, scale and 180-degree yaw. Finally it
	/// moves m_CheerBox under the effect so its button messages reach it. Every enable loads and
	/// attaches another effect.
	/// </summary>
	void OnEnable()
	{
		pInstance	= this;

		GameObject CheerEffect = null;

		if (CheerEffect == null)
		{
			CheerEffect = Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject("c_cheer/cheer_new"));

			CheerEffect.transform.parent = this.transform;
			CheerEffect.transform.localPosition = new Vector3(-267, -213, -146);
			CheerEffect.transform.localScale = new Vector3(93, 93, 93);
			CheerEffect.transform.localRotation = Quaternion.Euler(new Vector3(0, -180f, 0));
			m_CheerBox.transform.parent = CheerEffect.transform;
			m_CheerBox.GetComponents<UIButtonMessage>()[0].target = CheerEffect;
			m_CheerBox.GetComponents<UIButtonMessage>()[1].target = CheerEffect;
		}
	}

	/// <summary>
	/// Sets the five tab titles and both receive-all labels from the text table, allocates the
	/// per-category lists, then calls InitMailList. The panel depths and the Frame_Top popup key
	/// both come from parsing the parent object's name as an integer. The parent must therefore be
	/// named with digits only, or int.Parse throws FormatException.
	/// </summary>
	void Start()
	{
		// 각 탭 이름 now language
		UILabel _posttitle = ObjectTools.findChild<UILabel>(this.transform.parent.gameObject, "MailPage_label_tab0", true );
		if( _posttitle != null )
		{
			_posttitle.text = BpTextResourceManager.GetInstance().GetStringWithKey( "NewShopPage_text8" );
		}
		UILabel _BatTitle = ObjectTools.findChild<UILabel>(this.transform.parent.gameObject, "MailPage_label_tab1", true );
		if( _BatTitle != null )
		{
			_BatTitle.text = BpTextResourceManager.GetInstance().GetStringWithKey( "NewShopPage_text7" );
		}
		UILabel _GunyTitle = ObjectTools.findChild<UILabel>(this.transform.parent.gameObject, "MailPage_label_tab2", true );
		if( _GunyTitle != null )
		{
			_GunyTitle.text = BpTextResourceManager.GetInstance().GetStringWithKey( "NewShopPage_text6" );
		}
		UILabel _MaguBallTitle = ObjectTools.findChild<UILabel>(this.transform.parent.gameObject, "MailPage_label_tab3", true );
		if( _MaguBallTitle != null )
		{
			_MaguBallTitle.text = BpTextResourceManager.GetInstance().GetStringWithKey( "ScoutBox_text2" );
		}
		UILabel _SocialTitle = ObjectTools.findChild<UILabel>(this.transform.parent.gameObject, "MailPage_label_tab4", true );
		if( _SocialTitle != null )
		{
			_SocialTitle.text = BpTextResourceManager.GetInstance().GetStringWithKey( "SingleModePage_label23" );
		}

		// Looks up the labels Button_AllReward_label_0 and Button_AllReward_label_1; a label that
		// is not found is skipped.
		UILabel _Allreward = null;
		for(int i = 0; i < 2; i++)
		{
			_Allreward = ObjectTools.findChild<UILabel>(this.transform.parent.gameObject, "Button_AllReward_label_" + i.ToString() , true );
			if( _Allreward != null )
			{
				_Allreward.text = BpTextResourceManager.GetInstance().GetStringWithKey( "image_label04" );
			}
		}
		#region 변수 초기화
		m_MailState = -1;
		// Both arrays are sized by eMAIL_TYPE_MAX with one list per category. They must exist
		// before InitMailList, which indexes and clears every entry.
		m_MailList = new List<Data_Base.ST_GIFT_INFO>[(int)eMAIL_TYPE.eMAIL_TYPE_MAX];
		m_MailListArrayIndex = new List<int>[(int)eMAIL_TYPE.eMAIL_TYPE_MAX];
		// Grays the empty-state mask sprite once. TapBtnSprite only toggles which mask is active.
		m_AllBtnMask[1].GetComponent<UISprite>().GrayScale(true);

		for( int i = 0; i < (int)eMAIL_TYPE.eMAIL_TYPE_MAX; i++ )
		{
			m_MailList[i] = new List<Data_Base.ST_GIFT_INFO>();
			m_MailList[i].Clear();
			
			m_MailListArrayIndex[i] = new List<int>();
			m_MailListArrayIndex[i].Clear();
		}
		#endregion

		#region 환원 처리
		// Top Reset
		Frame_Top.GetInstance().SetPopupKey( int.Parse( this.transform.parent.name ) );
		#endregion

		// Web View 제거
		m_WebViw.SetActive( false );

		// 드래그 배열 초기화
		for( int i = 0; i < (int)eMAIL_TYPE.eMAIL_TYPE_MAX; i++ )
		{
			// Every scroll panel takes the same depth, the popup key parsed from the parent's
			// name.
			m_MailDrag[i].panel.depth = int.Parse( this.transform.parent.name );
		}
		

		// Must follow the list allocation above. It also picks the opening tab, which depends on
		// m_MailState having been reset to -1 above.
		InitMailList();

		// 우편물 없을 시 Text
		m_EmptyMail.GetComponent<UILabel>().text = BpTextResourceManager.GetInstance().GetStringWithKey( "MailPage_label3" );

		// 우편함 설명
		m_BottomLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey( "MailPage_label2" );

		// Outside the tutorial, plays one of two cheer clips chosen at random. Random.Range with
		// int arguments excludes the upper bound, so rand is 0 or 1 and the default branch is not
		// reached.
		if( MenuDirector.GetInstance().m_bTutorial == false)
		{
			int rand = Random.Range(0, 2);
			switch (rand)
			{
				case 0:
					// put_in_mail_01
					Sound_Control.GetInstance().Play_Cheer(2101);
					break;
				case 1:
					// put_in_mail_02
					Sound_Control.GetInstance().Play_Cheer(2102);
					break;
				default:
					Debug.Assert(false, "Mailpage Sound Random");
					break;
			}
		}

		// Once the page is set up, clears the mail button flag and hides the main indicator.
		Network_Web.Net_Data.GetInstance().m_bMail_Btn_Flag = false;
		Indicator.GetInstance().setMainVisible(false);
	}

	void Update()
	{
	}

	/// <summary>
	/// Rebuilds both per-category lists from the user's gift array, lights the new icon of each
	/// non-empty category, selects a tab and rebinds all five scroll panels. It can run again after
	/// the gifts change, and keeps the current tab when one is set.
	/// </summary>
	public void InitMailList()
	{
		for( int i = 0; i < (int)eMAIL_TYPE.eMAIL_TYPE_MAX; i++ )
		{
			m_MailList[i].Clear();
			m_MailListArrayIndex[i].Clear();
		}
	

		#region 우편 정렬
		// Walks the first nCount gifts in array order. Each category list therefore keeps the
		// server order, and position i is recorded beside each gift.
		for( int i = 0; i < Data_Base.UserInfo.GetInstance().m_stGiftInfoList.nCount; i++ )
		{
			// Type 11 goes to bat, 0 to support weapon, 8 and 13 to the ball category, and 10 to
			// social points. Any other value falls through to items.
			switch( Data_Base.UserInfo.GetInstance().m_stGiftInfoList.stGiftInfo[i].nType )
			{
				case 11 : // bat
					m_MailList[(int)eMAIL_TYPE.eMAIL_TYPE_BAT].Add( Data_Base.UserInfo.GetInstance().m_stGiftInfoList.stGiftInfo[i] );
					m_MailListArrayIndex[(int)eMAIL_TYPE.eMAIL_TYPE_BAT].Add( i );
					break;
				case 0 : // gun
					m_MailList[(int)eMAIL_TYPE.eMAIL_TYPE_GUNY].Add( Data_Base.UserInfo.GetInstance().m_stGiftInfoList.stGiftInfo[i] );
					m_MailListArrayIndex[(int)eMAIL_TYPE.eMAIL_TYPE_GUNY].Add( i );
					break;
				case 8 :  /* 스카웃구슬	*/
				case 13 : /* 스카웃떨춤	*/
					m_MailList[(int)eMAIL_TYPE.eMAIL_TYPE_MAGUBALL].Add( Data_Base.UserInfo.GetInstance().m_stGiftInfoList.stGiftInfo[i] );
					m_MailListArrayIndex[(int)eMAIL_TYPE.eMAIL_TYPE_MAGUBALL].Add( i );
					break;
				case 10 : // 사회공헌포인트
					m_MailList[(int)eMAIL_TYPE.eMAIL_TYPE_SOCIALPOINT].Add( Data_Base.UserInfo.GetInstance().m_stGiftInfoList.stGiftInfo[i] );
					m_MailListArrayIndex[(int)eMAIL_TYPE.eMAIL_TYPE_SOCIALPOINT].Add( i );
					break;
				/**
				 *  Item 은 가장 나중에 넣는다
				 *  왜냐면 지정된 이외의 Type은 무조건 아이템으로 판단하기 때문이다
				 */
				default : // item
					m_MailList[(int)eMAIL_TYPE.eMAIL_TYPE_ITEM].Add( Data_Base.UserInfo.GetInstance().m_stGiftInfoList.stGiftInfo[i] );
					m_MailListArrayIndex[(int)eMAIL_TYPE.eMAIL_TYPE_ITEM].Add( i );
					break;

			}
		}
		#endregion

		// _first counts the non-empty categories and _Phase ends as the lowest non-empty index.
		// Example: if only support weapon (2) and social point (4) have mail, _first is 2 and
		// _Phase is 2.
		int _first = 0;
		int _Phase = -1;
		for( int i = 0; i < (int)eMAIL_TYPE.eMAIL_TYPE_MAX; i++ )
		{
			m_NewIcon[i].SetActive( false );
		
			if (m_MailList [i].Count > 0) 
			{
				_first++;
				m_NewIcon[i].SetActive( true );

				if( _first == 1 )
				{
					_Phase = i;
				}
				else if( _first > 1 )
				{
					if( _Phase > i )
					{
						_Phase = i;
					}
				}
			}
		}

		// A tab already chosen wins. Otherwise the lowest non-empty category opens, or tab 0 when
		// every category is empty.
		if( m_MailState != -1 )
		{
			TapBtnSprite(m_MailState);
		}
		else
		{
			if( _first > 0 )
			{
				TapBtnSprite( _Phase );
			}
			else
			{
				TapBtnSprite( 0 );
			}
		}
		

		// 스크롤 영역 init
		// 특수공 우편물 영역
		m_bStart = false;
		// Binds the bat panel with its row count and a fill delegate. In each delegate, index is
		// the row's position within this category list, so it must stay below the Count given to
		// Init.
		m_MailDrag[(int)eMAIL_TYPE.eMAIL_TYPE_BAT].Init( m_MailList[(int)eMAIL_TYPE.eMAIL_TYPE_BAT].Count, delegate(UIListItem item, int index)
		                                                {
	                                                        // The row's target object must carry a MailList
	                                                        // component.
	                                                        m_MailItem = item.Target.GetComponent<MailList>();
	                                                        // The row is renamed to its list position.
	                                                        // CallBackAcceptBtn parses the name of the pressed
	                                                        // object's parent back into that position, so its
	                                                        // button must be a direct child of the row.
	                                                        m_MailItem.transform.name = index.ToString();
	                                                    	m_MailItem.transform.localScale = Vector3.one;
                                                          
	                                                        m_strValueDesc	= GetInstance().m_MailList[(int)eMAIL_TYPE.eMAIL_TYPE_BAT][index].strValuedesc;
	                                                        m_strName		= GetInstance().m_MailList[(int)eMAIL_TYPE.eMAIL_TYPE_BAT][index].strSenderName;
	                                                        m_strDesc		= GetInstance().m_MailList[(int)eMAIL_TYPE.eMAIL_TYPE_BAT][index].strText;
                                                            m_nIcon			= GetInstance().m_MailList[(int)eMAIL_TYPE.eMAIL_TYPE_BAT][index].nType;
                                                            m_nIndex		= GetInstance().m_MailList[(int)eMAIL_TYPE.eMAIL_TYPE_BAT][index].nIndex;

                                                            // SetMail also hands the row this page's GameObject;
                                                            // UpdateMail refreshes the row without it.
                                                            if( m_bStart )
                                                            {
                                                            	// The first argument is the gift's position in the
                                                            	// user's gift array, taken from the parallel index
                                                            	// list.
                                                            	m_MailItem.UpdateMail( m_MailListArrayIndex[(int)eMAIL_TYPE.eMAIL_TYPE_BAT][index]		/* index 값	*/
                                                            							, m_strName	/* 보낸사람		*/
                                                            							, m_strDesc	/* 내용			*/
                                                            							, m_strValueDesc/* 내용2        */
                                                            							, m_nIcon		/* icon type	*/
                                                            							, m_nIndex		/* 메시지 index값 */
                                                                                        , null      /* MailList.CallBackDelegateEvent */
	                                                        							);
                                                            }
                                                            else
                                                            {
	                                                        	m_MailItem.SetMail( m_MailListArrayIndex[(int)eMAIL_TYPE.eMAIL_TYPE_BAT][index]		/* index 값	*/
	                                                        	                  , m_strName	/* 보낸사람		*/
	                                                        	                  , m_strDesc	/* 내용			*/
	                                                        						, m_strValueDesc/* 내용2        */
	                                                        	                  , this.gameObject
	                                                        	                  , m_nIcon		/* icon type	*/
	                                                        	                  , m_nIndex		/* 메시지 index값 */
	                                                                              , null        /* MailList.CallBackDelegateEvent */
																				  );
                                                            }
	                                                    } , 1f );

		// 서포트병기 우편물 영역
		m_MailDrag[(int)eMAIL_TYPE.eMAIL_TYPE_GUNY].Init( m_MailList[(int)eMAIL_TYPE.eMAIL_TYPE_GUNY].Count, delegate(UIListItem item, int index)
		                                               	{
	                                                        // Same fill steps as the bat panel, reading the
	                                                        // support-weapon lists.
	                                                        m_MailItem = item.Target.GetComponent<MailList>();
	                                                        m_MailItem.transform.name = index.ToString();
	                                                    	m_MailItem.transform.localScale = Vector3.one;
	                                                          
	                                                        m_strValueDesc	= GetInstance().m_MailList[(int)eMAIL_TYPE.eMAIL_TYPE_GUNY][index].strValuedesc;
	                                                        m_strName		= GetInstance().m_MailList[(int)eMAIL_TYPE.eMAIL_TYPE_GUNY][index].strSenderName;
	                                                        m_strDesc		= GetInstance().m_MailList[(int)eMAIL_TYPE.eMAIL_TYPE_GUNY][index].strText;
                                                            m_nIcon			= GetInstance().m_MailList[(int)eMAIL_TYPE.eMAIL_TYPE_GUNY][index].nType;
                                                            m_nIndex		= GetInstance().m_MailList[(int)eMAIL_TYPE.eMAIL_TYPE_GUNY][index].nIndex;

                                                            if( m_bStart )
                                                            {
                                                            	m_MailItem.UpdateMail( m_MailListArrayIndex[(int)eMAIL_TYPE.eMAIL_TYPE_GUNY][index]		/* index 값	*/
                                                            							, m_strName	/* 보낸사람		*/
                                                            							, m_strDesc	/* 내용			*/
                                                            							, m_strValueDesc/* 내용2        */
                                                            							, m_nIcon		/* icon type	*/
                                                            							, m_nIndex		/* 메시지 index값 */
                                                            							, null 			/* MailList.CallBackDelegateEvent */
                                                            							);
                                                            }
                                                            else
                                                            {
		                                                    	m_MailItem.SetMail( m_MailListArrayIndex[(int)eMAIL_TYPE.eMAIL_TYPE_GUNY][index]		/* index 값	*/
		                                                    	                  , m_strName	/* 보낸사람		*/
		                                                    	                  , m_strDesc	/* 내용			*/
		                                                    	                  , m_strValueDesc/* 내용2        */
		                                                    	                  , this.gameObject
		                                                    	                  , m_nIcon		/* icon type	*/
		                                                    	                  , m_nIndex		/* 메시지 index값 */
		                                                    	                  , null          /* MailList.CallBackDelegateEvent */
		                                                    	                  );
                                                            }
	                                                    } , 1f );

		// 아이템 우편물 영역
		m_MailDrag[(int)eMAIL_TYPE.eMAIL_TYPE_ITEM].Init( m_MailList[(int)eMAIL_TYPE.eMAIL_TYPE_ITEM].Count, delegate(UIListItem item, int index)
		                                                 {
		                                                     // Same fill steps, reading the item lists, which
		                                                     // also hold every gift whose type matched no other
		                                                     // case.
		                                                     m_MailItem = item.Target.GetComponent<MailList>();
		                                                     m_MailItem.transform.name = index.ToString();
		                                                 	m_MailItem.transform.localScale = Vector3.one;
		                                                           
		                                                     m_strValueDesc	= GetInstance().m_MailList[(int)eMAIL_TYPE.eMAIL_TYPE_ITEM][index].strValuedesc;
		                                                     m_strName		= GetInstance().m_MailList[(int)eMAIL_TYPE.eMAIL_TYPE_ITEM][index].strSenderName;
		                                                     m_strDesc		= GetInstance().m_MailList[(int)eMAIL_TYPE.eMAIL_TYPE_ITEM][index].strText;
		                                                     m_nIcon			= GetInstance().m_MailList[(int)eMAIL_TYPE.eMAIL_TYPE_ITEM][index].nType;
		                                                     m_nIndex		= GetInstance().m_MailList[(int)eMAIL_TYPE.eMAIL_TYPE_ITEM][index].nIndex;

		                                                     if( m_bStart )
		                                                     {
		                                                     	m_MailItem.UpdateMail( m_MailListArrayIndex[(int)eMAIL_TYPE.eMAIL_TYPE_ITEM][index]		/* index 값	*/
		                                                     							, m_strName	/* 보낸사람		*/
		                                                     							, m_strDesc	/* 내용			*/
		                                                     							, m_strValueDesc/* 내용2        */
		                                                     							, m_nIcon		/* icon type	*/
		                                                     							, m_nIndex		/* 메시지 index값 */
		                                                                                 , null      /* MailList.CallBackDelegateEvent */
	                                                     								);
		                                                     }
		                                                     else
		                                                     {
	                                                         	m_MailItem.SetMail( m_MailListArrayIndex[(int)eMAIL_TYPE.eMAIL_TYPE_ITEM][index]		/* index 값	*/
	                                                                           , m_strName	/* 보낸사람		*/
	                                                                           , m_strDesc	/* 내용			*/
	                                                                           , m_strValueDesc/* 내용2        */
	                                                                           , this.gameObject
	                                                                           , m_nIcon		/* icon type	*/
	                                                                           , m_nIndex		/* 메시지 index값 */
	                                                                           , null           /* MailList.CallBackDelegateEvent */
                                                                               );
		                                                     }
	                                                     } , 1f );
		// 마구구슬 우편물 영역
		m_MailDrag[(int)eMAIL_TYPE.eMAIL_TYPE_MAGUBALL].Init( m_MailList[(int)eMAIL_TYPE.eMAIL_TYPE_MAGUBALL].Count, delegate(UIListItem item, int index)
		                                                     {
		                                                         // Same fill steps, reading the ball lists, which
		                                                         // take both type 8 and type 13 gifts.
		                                                         m_MailItem = item.Target.GetComponent<MailList>();
		                                                         m_MailItem.transform.name = index.ToString();
		                                                     	m_MailItem.transform.localScale = Vector3.one;
		                                                       
		                                                         m_strValueDesc	= GetInstance().m_MailList[(int)eMAIL_TYPE.eMAIL_TYPE_MAGUBALL][index].strValuedesc;
		                                                         m_strName		= GetInstance().m_MailList[(int)eMAIL_TYPE.eMAIL_TYPE_MAGUBALL][index].strSenderName;
		                                                         m_strDesc		= GetInstance().m_MailList[(int)eMAIL_TYPE.eMAIL_TYPE_MAGUBALL][index].strText;
		                                                         m_nIcon			= GetInstance().m_MailList[(int)eMAIL_TYPE.eMAIL_TYPE_MAGUBALL][index].nType;
		                                                         m_nIndex		= GetInstance().m_MailList[(int)eMAIL_TYPE.eMAIL_TYPE_MAGUBALL][index].nIndex;

		                                                         if( m_bStart )
		                                                         {
		                                                         	m_MailItem.UpdateMail( m_MailListArrayIndex[(int)eMAIL_TYPE.eMAIL_TYPE_MAGUBALL][index]		/* index 값	*/
		                                                         							, m_strName	/* 보낸사람		*/
		                                                         							, m_strDesc	/* 내용			*/
		                                                         							, m_strValueDesc/* 내용2        */
		                                                         							, m_nIcon		/* icon type	*/
		                                                         							, m_nIndex		/* 메시지 index값 */
		                                                                                     , null      /* MailList.CallBackDelegateEvent */
	                                                         								);
		                                                         }
		                                                         else
		                                                         {
	                                                             	m_MailItem.SetMail( m_MailListArrayIndex[(int)eMAIL_TYPE.eMAIL_TYPE_MAGUBALL][index]	/* index 값	*/
	                                                                               , m_strName	/* 보낸사람		*/
	                                                                               , m_strDesc	/* 내용			*/
	                                                                               , m_strValueDesc/* 내용2        */
	                                                                               , this.gameObject
	                                                                               , m_nIcon		/* icon type	*/
	                                                                               , m_nIndex		/* 메시지 index값 */
	                                                                               , null           /* MailList.CallBackDelegateEvent */
                                                                                   );
		                                                         }
	                                                         } , 1f );
		// 사회공헌포인트 우편물 영역
		m_MailDrag[(int)eMAIL_TYPE.eMAIL_TYPE_SOCIALPOINT].Init( m_MailList[(int)eMAIL_TYPE.eMAIL_TYPE_SOCIALPOINT].Count, delegate(UIListItem item, int index)
		                                                        {
		                                                            // Same fill steps, reading the social point lists.
		                                                            m_MailItem = item.Target.GetComponent<MailList>();
		                                                            m_MailItem.transform.name = index.ToString();
		                                                        	m_MailItem.transform.localScale = Vector3.one;
		                                                          
		                                                            m_strValueDesc	= GetInstance().m_MailList[(int)eMAIL_TYPE.eMAIL_TYPE_SOCIALPOINT][index].strValuedesc;
		                                                            m_strName		= GetInstance().m_MailList[(int)eMAIL_TYPE.eMAIL_TYPE_SOCIALPOINT][index].strSenderName;
		                                                            m_strDesc		= GetInstance().m_MailList[(int)eMAIL_TYPE.eMAIL_TYPE_SOCIALPOINT][index].strText;
		                                                            m_nIcon			= GetInstance().m_MailList[(int)eMAIL_TYPE.eMAIL_TYPE_SOCIALPOINT][index].nType;
		                                                            m_nIndex		= GetInstance().m_MailList[(int)eMAIL_TYPE.eMAIL_TYPE_SOCIALPOINT][index].nIndex;

		                                                            if( m_bStart )
		                                                            {
		                                                            	m_MailItem.UpdateMail( m_MailListArrayIndex[(int)eMAIL_TYPE.eMAIL_TYPE_SOCIALPOINT][index]	/* index 값	*/
		                                                            							, m_strName	/* 보낸사람		*/
		                                                            							, m_strDesc	/* 내용			*/
		                                                            							, m_strValueDesc/* 내용2        */
		                                                            							, m_nIcon		/* icon type	*/
		                                                            							, m_nIndex		/* 메시지 index값 */
		                                                                                        , null      /* MailList.CallBackDelegateEvent */
	                                                            								);
		                                                            }
		                                                            else
		                                                            {
	                                                                	m_MailItem.SetMail( m_MailListArrayIndex[(int)eMAIL_TYPE.eMAIL_TYPE_SOCIALPOINT][index]	/* index 값	*/
	                                                                                  , m_strName	/* 보낸사람		*/
	                                                                                  , m_strDesc	/* 내용			*/
	                                                                                  , m_strValueDesc/* 내용2        */
	                                                                                  , this.gameObject
	                                                                                  , m_nIcon		/* icon type	*/
	                                                                                  , m_nIndex		/* 메시지 index값 */
	                                                                                  , null        /* MailList.CallBackDelegateEvent */
		                                                                              );
		                                                            }
	                                                            } , 1f );

		// 루프가 한번 끝나면 부터는 UpdateMail 사용
		m_bStart = true;

		// MailBox
		if( Data_Base.UserInfo.GetInstance().m_stGiftInfoList.nCount <= 0 )
		{
			// With no gifts left at all, clears the shared new-mail flag and the top bar's
			// new-mail icon. A positive count leaves both unchanged.
			Network_Web.Net_Data.GetInstance().m_bNewIcon_Mail = false;
			Frame_Top.GetInstance().MailNewIcon(false);
		}

		// 5개보다 적으면 스크롤 기능 끊기
		for(int i = 0; i < (int)eMAIL_TYPE.eMAIL_TYPE_MAX; i++)
		{
			// A category with fewer than five mails has its scroll bar reset to value 0 and its
			// panel component disabled, so that list cannot be dragged.
			if(m_MailList[i].Count < 5)
			{
				m_MailDrag[i].verticalScrollBar.value = 0f;
				m_MailDrag[i].enabled = false;
			}
		}
	}

	/// <summary>
	/// Selects one category tab: it resets every tab to the idle sprite and hides every page and
	/// animation, then shows only the chosen one. Index must be in 0 to 4 because it indexes every
	/// per-category array. The empty-mail label and the two receive-all masks follow whether the
	/// chosen list is empty.
	/// </summary>
	private void TapBtnSprite(int Index)
	{
		if( bPage == true )
		{
			// 페이지 전환 소리
			Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF11 );
		}

		bPage = true;

		for( int i = 0; i < (int)eMAIL_TYPE.eMAIL_TYPE_MAX; i++ )
		{
			m_TapButton[i].spriteName	= "common_tab_btn_1";
			m_Page[i].SetActive( false );
			m_TabBtnAnim[i].SetActive( false );
		}

		if( m_MailList[Index].Count <= 0 )
		{
			m_EmptyMail.SetActive(true);
			m_AllBtnMask[0].SetActive(false);
			m_AllBtnMask[1].SetActive(true);
		}
		else
		{
			m_EmptyMail.SetActive(false);
			m_AllBtnMask[0].SetActive(true);
			m_AllBtnMask[1].SetActive(false);
		}

		m_TabBtnAnim[Index].SetActive( true );
		m_TapButton[Index].spriteName	= "common_tab_btn_2";
		m_Page[Index].SetActive( true );

		// Recorded last, so that the receive handlers and any later InitMailList act on this tab.
		m_MailState = Index;
	}

	#region Use Item Part
	/// <summary>
	/// Closes this popup using the key parsed from the parent's name. In team view it also closes
	/// every popup and refreshes the player cards. For guests, item view restores the item page web
	/// view. Shop view closes all popups and re-enables the shop web view when the first top and
	/// middle panels are both hidden. Finally it tells the packet layer that the mailbox no longer
	/// blocks PvP invites.
	/// </summary>
	public void 	CallBackReturnBtn()
	{
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_22 );

		// 메일홈페이 제거
		Util.PopupBox.GetInstance().DeletePopup( int.Parse(this.transform.parent.name) );

		// 팀 추가일 경우 제거
		if(ViewManager.GetInstance().m_eViewMode == eMANU.TEAM)
		{
			Util.PopupBox.GetInstance().DeletePopupAll();
			TeamManagerment.GetInstance().reflashPlayerCard();
		}

		if( MenuDirector.GetInstance().m_bGuest )
		{
			/* back item */
			if( ViewManager.GetInstance().m_eViewMode == eMANU.ITEM )
			{
				HaveItemPage.GetInstance().WepView_Active();
			}
			/* back shop */
			else if( ViewManager.GetInstance().m_eViewMode == eMANU.SHOP )
			{
				// 이전의 팝업 제거
				Util.PopupBox.GetInstance().DeletePopupAll();
				// 원래상점으로
				if(	NewShopPage.GetInstance().m_TopPanel[0].activeSelf 		== false &&
					NewShopPage.GetInstance().m_MiddlePanel[0].activeSelf 	== false )
				{
					NewShopPage.GetInstance().WebViewEnable(1);
				}
			}
		}

		// 11.02.17 pvp초대 불가시점 체크
		Network.CPacketProcessFunction.GetInstance().PvPInviteImpossable_End( PVPINVITE_IMPOSSABLE.MAILBOX );
	}

	/// <summary>
	/// Tab button handlers; each one only selects its category through TapBtnSprite.
	/// </summary>
	public void		CallBackBatBtn()
	{
		TapBtnSprite( (int)eMAIL_TYPE.eMAIL_TYPE_BAT );
	}

	public void		CallBackGunyBtn()
	{
		TapBtnSprite( (int)eMAIL_TYPE.eMAIL_TYPE_GUNY );
	}

	public void		CallBackMaguBallBtn()
	{
		TapBtnSprite( (int)eMAIL_TYPE.eMAIL_TYPE_MAGUBALL );
	}

	public void 	CallBackSocialPointBtn()
	{
		TapBtnSprite( (int)eMAIL_TYPE.eMAIL_TYPE_SOCIALPOINT );
	}

	public void CallBackItemBtn()
	{
		TapBtnSprite( (int)eMAIL_TYPE.eMAIL_TYPE_ITEM );
	}

	/// <summary>
	/// Selects the bat tab, exactly as CallBackBatBtn does.
	/// </summary>
	public void CallBackNoticeBtn()
	{
		TapBtnSprite( (int)eMAIL_TYPE.eMAIL_TYPE_BAT );
	}

	/// <summary>
	/// Requests receipt of every gift in the shown category, but only while that page is active.
	/// For social points it first compares current points with nSocialSlot; when full, it shows a
	/// popup instead of sending. The request carries the gifts' array positions in reverse order.
	/// Example: positions 1, 4, 7 are sent as 7, 4, 1.
	/// </summary>
	public void CallBackAllMailBtn()
	{
		// check sound
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_22 );

		// InitMailList sets m_MailState during Start, so it is a valid tab index here.
		if (m_Page [m_MailState].activeSelf) 
		{
			// 사회공헌은 최대치 체크가 추가됨
			if(m_MailState == (int)eMAIL_TYPE.eMAIL_TYPE_SOCIALPOINT)
			{
				// At or above the cap, fewer than 1000 slots offers a yes/no popup whose answer
				// goes to BuySocialSlot. At 1000 or more only an information popup appears. No
				// request is sent in either case.
				if( Data_Base.UserInfo.GetInstance().m_stUserInfo.nSocialPoint >= Data_Base.UserInfo.GetInstance().m_stUserInfo.nSocialSlot )
				{
					// 현재 영입 최대치보다 작으면
					if( Data_Base.UserInfo.GetInstance().m_stUserInfo.nSocialSlot < 1000 )
					{
						// text table
						string strDesc = BpTextResourceManager.GetInstance().GetStringWithKey( "Net_Recv_text50" );
						// popBox
						Util.PopupBox.GetInstance().SetPopupBox_TypeFree( EnumList.eP_F.YES_NO_CLOSE , EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.CAUTION, string.Empty, strDesc, new PopupCtrl.SelectIconDelegate( BuySocialSlot ));
					}
					else
					{
						// text table
						string strDesc = BpTextResourceManager.GetInstance().GetStringWithKey( "Net_Recv_text51" );
						Util.PopupBox.GetInstance().SetPopupBox_TypeFree( EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO, string.Empty, strDesc );
					}
				}
				else
				{
					// Shows the busy indicator before the request. The gift positions travel
					// through the shared Net_Data.m_nGiftIdx, which is cleared first so no earlier
					// selection is sent.
					Indicator.GetInstance().Active();
					// preapre data
					Network_Web.Net_Data.GetInstance().m_nGiftIdx.Clear();
					for(int i = 0; i < m_MailList[m_MailState].Count; i++ )
					{
						Network_Web.Net_Data.GetInstance().m_nGiftIdx.Add( m_MailListArrayIndex[m_MailState][i] );
					}
					// 역순으로 하기 위함
					Network_Web.Net_Data.GetInstance().m_nGiftIdx.Reverse();
					
					// 전송
					Network_Web.Net_Mgr.GetInstance().Web_Request( EnumList.eWEBCOMM.MESSAGE_RECEIVE );
				}
			}
			else
			{
				// Categories other than social points send without any cap check.
				Indicator.GetInstance().Active();
				// preapre data
				Network_Web.Net_Data.GetInstance().m_nGiftIdx.Clear();
				for(int i = 0; i < m_MailList[m_MailState].Count; i++ )
				{
					Network_Web.Net_Data.GetInstance().m_nGiftIdx.Add( m_MailListArrayIndex[m_MailState][i] );
				}
				// 역순으로 하기 위함
				Network_Web.Net_Data.GetInstance().m_nGiftIdx.Reverse();
				
				// 전송
				Network_Web.Net_Mgr.GetInstance().Web_Request( EnumList.eWEBCOMM.MESSAGE_RECEIVE );
			}
		} 
	}

	// 수령 기능
	public void 	CallBackAcceptBtn( GameObject _obj )
	{
		// check sound
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_22 );

		// Receives one gift from the shown page. The pressed object's parent name is parsed as the
		// row's position. Gift types 5, 6 and 7 are checked against the player slot count, and
		// type 10 against the social cap. When the check finds no room, a popup appears, the
		// indicator is turned off and nothing is sent.
		if (m_Page [m_MailState].activeSelf) 
		{
			int _parentId = int.Parse(_obj.transform.parent.name);
			// Example: a row named 3 while the list holds 3 gifts returns here, with no indicator
			// and no request.
			if( _parentId >= m_MailList[m_MailState].Count )
			{
				return;
			}
			Indicator.GetInstance().Active();
			// preapre data
			Network_Web.Net_Data.GetInstance().m_nGiftIdx.Clear();
			// Sends the gift's position in the user's gift array, not its position in the category
			// list.
			Network_Web.Net_Data.GetInstance().m_nGiftIdx.Add( m_MailListArrayIndex[m_MailState][_parentId] );

			// 슬롯이 가득 찼을 시 팝업
			int _type = m_MailList[m_MailState][_parentId].nType;
			if( _type == 5 || 				// 배트를 받을 시 체크
				_type == 6 ||				// 스카웃볼을 받을 시 체크
				_type == 7 ) 				// 바지 or 장갑 or 신발 or 안경 or 팔꿈치 etc
			{
				// Full when the count of owned players reaches nSlot. Up to 250 slots offers a
				// yes/no popup routed to Fail_pSlot; above 250 a different text appears with the
				// same handler.
				if( Data_Base.PlayerData.GetInstance().m_stHavePlayer.count >= Data_Base.UserInfo.GetInstance().m_stUserInfo.nSlot )
				{
					// 현재 영입 최대치보다 작으면
					if( Data_Base.UserInfo.GetInstance().m_stUserInfo.nSlot <= 250 )
					{
						// text table
						string strDesc = BpTextResourceManager.GetInstance().GetStringWithKey( "Net_Recv_text43" );
						Util.PopupBox.GetInstance().SetPopupBox_TypeFree( EnumList.eP_F.YES_NO_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO, string.Empty, strDesc, new PopupCtrl.SelectIconDelegate( OutsidItemBuy_Util.GetInstance().Fail_pSlot ));
					}
					else
					{
						string strDesc = BpTextResourceManager.GetInstance().GetStringWithKey( "maxslotPopup_text1" );
						Util.PopupBox.GetInstance().SetPopupBox_TypeFree( EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO, string.Empty, strDesc, new PopupCtrl.SelectIconDelegate( OutsidItemBuy_Util.GetInstance().Fail_pSlot ));
					}
					
					// The indicator was activated above, so each early return must disable it
					// again.
					Indicator.GetInstance().Disabled();
					return;
				}
			}
			else if( _type == 10 )	// 사회공헌포인트
			{
				// Same cap check as the receive-all path, but it returns before the request is
				// sent.
				if( Data_Base.UserInfo.GetInstance().m_stUserInfo.nSocialPoint >= Data_Base.UserInfo.GetInstance().m_stUserInfo.nSocialSlot )
				{
					// 현재 영입 최대치보다 작으면
					if( Data_Base.UserInfo.GetInstance().m_stUserInfo.nSocialSlot < 1000 )
					{
						// text table
						string strDesc = BpTextResourceManager.GetInstance().GetStringWithKey( "Net_Recv_text50" );
						// popBox
						Util.PopupBox.GetInstance().SetPopupBox_TypeFree( EnumList.eP_F.YES_NO_CLOSE , EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.CAUTION, string.Empty, strDesc, new PopupCtrl.SelectIconDelegate( BuySocialSlot ));
					}
					else
					{
						// text table
						string strDesc = BpTextResourceManager.GetInstance().GetStringWithKey( "Net_Recv_text51" );
						Util.PopupBox.GetInstance().SetPopupBox_TypeFree( EnumList.eP_F.YES_NO_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO, string.Empty, strDesc );
					}

					Indicator.GetInstance().Disabled();
					return;
				}
			}

			// 전송
			Network_Web.Net_Mgr.GetInstance().Web_Request( EnumList.eWEBCOMM.MESSAGE_RECEIVE );

		} 
		else 
		{
			// When the shown page is not active, the parent name is used instead as an index into
			// the notice list. A copy of the web view template then opens that notice's URL at
			// this page's origin, with a close button placed at 0.9, 0.1.
			int _parentId = int.Parse(_obj.transform.parent.name);

			GameObject _game = Instantiate( m_WebViw );
			_game.transform.parent = this.gameObject.transform;
			_game.transform.localScale		= Vector3.one;
			_game.transform.localPosition	= Vector3.zero;
			_game.SetActive(true);

			BpWebView.BpWebViewUnit _unit = _game.GetComponent<BpWebView.BpWebViewUnit>();
			_unit.URL = Data_Base.UserInfo.GetInstance().m_stNoticeInfoList[_parentId].strURL;
			_unit.SetCloseButtonPosition(0.9, 0.1);
			_unit.SetCloseButtonEnable(true);
		}
	}

	/// <summary>
	/// Popup answer handler; only value 1 acts. It sets two shop start flags to 1 and switches the
	/// view to the shop, and any other value does nothing.
	/// </summary>
	public void BuySocialSlot( int value)
	{
		if( value == 1 )
		{
			// social card
			MenuDirector.GetInstance().m_nShopStart[1] = 1;
			MenuDirector.GetInstance().m_nShopStart[2] = 1;
			ViewManager.GetInstance().ChangeView( eMANU.SHOP );
		}
	}
#endregion
	/// <summary>
	/// Empty handler: a button wired to it does nothing.
	/// </summary>
	public void CallBackHelp()
	{

	}
}
