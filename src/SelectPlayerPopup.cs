/*
 * Drives a popup where the player picks one card before the upgrade box opens, either from the
 * team's starting slots (15 batters, 10 pitchers) or from a scrolling list of owned cards. Start
 * fills labels and the sort list, opens the batter or pitcher tab recorded in the shared
 * Card_Utill selection data, restores an earlier pick and styles the enchant, grade-up or
 * evolution tab. Each tap goes through CallBack_StartingSelect or CallBack_HaveSelect. These use
 * Active_Batter or Active_Pitcher to redraw the old card plain and the new one highlighted, then
 * write the pick back to m_Card_Util. A repeat tap on the picked card, or the select button, opens
 * the upgrade box; sorting reorders TeamData's owned lists and rebuilds the built tabs' scroll
 * lists.
 */
using UnityEngine;
using Util;
using Data_Base;
using Network_Web;

/// <summary>
/// Its GameObject name must parse as an integer: Start derives panel depths from it, and closing or
/// leaving for the shop removes popups by that number.
/// </summary>
public class SelectPlayerPopup : MonoBehaviour
{
	public UISprite m_BackGround;
	
	/// <summary>
	/// Indexed like eCardUpgradeType, and m_EnchantText shares the same indices; the three style
	/// callbacks recolour these buttons and their label outlines.
	/// </summary>
	public UISprite[] m_EnchantTabButton;
	public UISprite[] m_TabButton;
	public UISprite m_SelectButton;

	public GameObject[] m_TabPanel;

	public UILabel[] m_Text;
	public UILabel[] m_EnchantText;
	
	/// <summary>
	/// Parallel arrays for one row of cards: the drawn card object, its tappable background and,
	/// for the owned lists only, the serial shown in each entry, with -1 marking an empty one.
	/// Clear must run before any array is read, because the arrays are null until then.
	/// </summary>
	private struct ST_INSIDE_PLAYER_DATA
	{
		public GameObject[]	m_OBJ;
		public GameObject[] m_Select;
		public long[]		m_nSlot;

		/// <summary>
		/// Replaces all three arrays with new ones of MAX entries, so old object references are
		/// forgotten, not destroyed; serials start at -1 so no serial lookup matches an unfilled
		/// entry.
		/// </summary>
		public void Clear(int MAX)
		{
			m_OBJ 		= new GameObject[MAX];
			m_Select	= new GameObject[MAX];
			m_nSlot		= new long[MAX];

			for(int i=0; i<m_nSlot.Length; ++i)
			{
				m_nSlot[i] = -1;
			}
		}
	}
	private Util.Card_Utill	m_Card_Util 				= Util.Card_Utill.GetInstance();
	private TeamData		m_TeamData					= TeamData.GetInstance();
	private PlayerData		m_PlayerData				= PlayerData.GetInstance();
	private BpTextResourceManager m_BpText				= BpTextResourceManager.GetInstance(); 
	
	/// <summary>
	/// Starting slots are drawn at this scale, while owned-list items use m_localScale_Have.
	/// </summary>
	private Vector3						m_localScale		= new Vector3(0.8f, 0.8f, 1.0f);
	private Vector3						m_localScale_Have	= new Vector3(0.76f, 0.76f, 1.0f);

	private long						m_Serial_idx		= -1;

	/// <summary>
	/// Index of the visible tab in the PLAYERTYPE-indexed arrays; it is -1 only until Start opens a
	/// tab.
	/// </summary>
	private int							m_nSelectTab		= -1;
	/// <summary>
	/// Stays false until the first tab switch ends, so the tab that Start opens plays no sound on
	/// first build.
	/// </summary>
	private bool						bStart			    = false;
	/// <summary>
	/// Per PLAYERTYPE, whether that tab's rows were built; each tab's rows are built only on its
	/// first visit, and sorting rebuilds only tabs marked true.
	/// </summary>
	private bool[]						m_bTabOpen		    = new bool[2];

	/// <summary>
	/// Index of the picked card within the list that m_stSelectPlayerData.m_bHave names (owned list
	/// when true, starting slots when false), or -1 when nothing is picked. The same number can
	/// mean different cards in the two lists, which the select callbacks check.
	/// </summary>
	private int m_nStartingSelect = -1;
	
	// staring lineup(batter)
	public  UIPanel[]						m_StartingPanel;
	private GameObject						m_StartingPrefabs;

	private ST_INSIDE_PLAYER_DATA 			m_BatterOBJ;
	private ST_INSIDE_PLAYER_DATA 			m_PitcherOBJ;

	private ST_INSIDE_PLAYER_DATA			m_HaveBatterOBJ;
	private ST_INSIDE_PLAYER_DATA			m_HavePitcherOBJ;

	/// <summary>
	/// Selection state taken from m_Card_Util in Start and written back to it after every tap;
	/// m_Serial_idx here is the serial the owned lists highlight when rebuilt.
	/// </summary>
	private Util.Card_Utill.ST_SELECT_PLAYER_DATA m_stSelectPlayerData;
	
	/// <summary>
	/// This class passes 1 as the fourth argument where a card is shown as picked and 0 where it is
	/// reset to plain, and passes the stored object back when redrawing a card already drawn.
	/// </summary>
	Data_Base.DrawPlayerCard m_DarwCard;

	// tab the player that has 
	// have player and scroll
	public UIPanel[] m_HavePanel;
	public UIDraggablePanel2[] m_HaveScroll;

	public UIPopupList	m_UIPopupList;

	/// <summary>
	/// Stays false until SelectSortType first runs, so that first run plays no sound.
	/// </summary>
	public bool			m_bPage;

	/// <summary>
	/// Index of the sort chosen in m_UIPopupList, or -1 right after a sort was reversed.
	/// </summary>
	public int			m_nSelectSortType;
	/// <summary>
	/// The previous m_nSelectSortType; when it equals the new choice, setSortFunc reverses the
	/// order.
	/// </summary>
	public int			m_nBeforeSortType;

	public int			select_Pos;
	void Start()
	{
		m_TeamData.Init(false);
		// Done before m_stSelectPlayerData is taken from m_Card_Util below, because the starting
		// slots read m_TeamInfo.m_tblBI and m_tblPI from it.
		m_Card_Util.m_stSelectPlayerData.m_TeamInfo			= Data_Base.PlayerData.GetInstance().GetMyLeagueTeam();

		string strPrefix = m_BpText.GetStringWithKey("LineUpPopup_label0");
		m_EnchantText[0].text = string.Format("{0} {1}", strPrefix, m_BpText.GetStringWithKey("Popup_Help_text1"));
		m_EnchantText[1].text = string.Format("{0} {1}", strPrefix, m_BpText.GetStringWithKey("Popup_Help_text2"));
		m_EnchantText[2].text = string.Format("{0} {1}", strPrefix, m_BpText.GetStringWithKey("Popup_Help_text3"));

		if(m_UIPopupList != null)
		{
			m_UIPopupList.Clear();
			// The sort list holds 6 labels; SelectSortType recovers the chosen index by matching
			// the shown text against the same array.
			string[] sortNames = m_BpText.GetStringArrayWithKey("TeamManagerment_text47_1", 6);
			for(int i=0; i<6; ++i)
			{
				m_UIPopupList.AddItem(sortNames[i]);
			}
			m_UIPopupList.value = m_BpText.GetStringWithKey("TeamManagerment_text47_1");
		}

		// The GameObject name is the popup's number and int.Parse throws if it is not numeric; the
		// four panels sit one depth above it, e.g. name "3" gives depth 4.
		int nDepth = int.Parse(name) + 1;
		m_StartingPanel[0].depth = m_StartingPanel[1].depth = m_HavePanel[0].depth = m_HavePanel[1].depth = nDepth;

		m_stSelectPlayerData = m_Card_Util.m_stSelectPlayerData;
		
		m_DarwCard = Data_Base.DrawPlayerCard.GetInstance();
		
		// Sized to the slot loops: Init_StartingBatter draws 15 batter slots and
		// Init_StartingPitcher 10 pitcher slots.
		m_BatterOBJ.Clear(15);
		m_PitcherOBJ.Clear(10);
		
		
		m_Text[0].text = m_BpText.GetStringWithKey("TeamPage_label0"); //"타자";
		// Each tab label shows how many owned cards of that type TeamData holds.
		m_Text[1].text = string.Format("({0})", m_TeamData.m_HaveList[(int)PLAYERTYPE.Batter].Count);

		m_Text[2].text = m_BpText.GetStringWithKey("TeamPage_label1");//"투수";
		m_Text[3].text = string.Format("({0})", m_TeamData.m_HaveList[(int)PLAYERTYPE.Pitcher].Count);

		m_Text[4].text = m_BpText.GetStringWithKey("TeamPage_label3");//"전체";
		m_Text[5].text = m_BpText.GetStringWithKey("TeamPage_label4");//"미보유";
		
		m_Text[7].text = m_BpText.GetStringWithKey("newusergrade_text6");//"정렬";
		m_Text[8].text = m_BpText.GetStringWithKey("Popup_CardInfo_label4");//"정렬 방식";
		m_Text[9].text = m_BpText.GetStringWithKey("Equip_Player_Choose"); // "강화 할 선수를 선택해 주세요.";
		
		Utility util = Utility.GetInstance();
		util.SetLabel(transform.parent.gameObject, "TeamPage_label5", "SelectPlayerPopupText_00");
 
		
		for(int i=0; i<m_bTabOpen.Length; ++i)
		{
			m_bTabOpen[i] = false;
		}
		
		// Loaded once and reused as the frame of every starting slot in both tabs.
		if(m_StartingPrefabs == null) m_StartingPrefabs = AssetBundleManager.GetInstance().LoadAsset_GameObject("m_popup/StartingSlot");

		
		// m_nSelectTab is set to the other tab first so the tab callback neither returns early nor
		// indexes m_TabPanel with -1; the callback then hides that other panel and shows this one.
		if (m_stSelectPlayerData.m_nSelectTab == (int)PLAYERTYPE.Batter)
		{
			m_nSelectTab = (int)PLAYERTYPE.Pitcher;
			CallBack_BatterTab();
			
			if(m_stSelectPlayerData.m_nSelect != -1)
			{
				m_nStartingSelect = -1;
				
				// An owned-list pick is restored only if its index lies inside m_Select and that
				// entry was filled while the list was built; a starting-slot pick is restored
				// directly. Either way the scroll bar is then reset to its start.
				if(m_stSelectPlayerData.m_bHave)
				{
					if(m_HaveBatterOBJ.m_Select.Length > m_stSelectPlayerData.m_nSelect && m_HaveBatterOBJ.m_Select[m_stSelectPlayerData.m_nSelect] != null)
					{
						CallBack_HaveSelect(m_HaveBatterOBJ.m_Select[m_stSelectPlayerData.m_nSelect]);
						m_HaveScroll[(int)PLAYERTYPE.Batter].horizontalScrollBar.value = 0.0f;
					}
				}
				else
				{
					CallBack_StartingSelect(m_BatterOBJ.m_Select[m_stSelectPlayerData.m_nSelect]);
					m_StartingPanel[(int)PLAYERTYPE.Batter].GetComponent<UIScrollView>().horizontalScrollBar.value = 0.0f;
				}
				m_SelectButton.GrayScale(false);
			}
			else
				m_SelectButton.GrayScale(true);
		}
		else if (m_stSelectPlayerData.m_nSelectTab == (int)PLAYERTYPE.Pitcher)
		{	
			m_nSelectTab = (int)PLAYERTYPE.Batter;
			CallBack_PitcherTab();
			
			if(m_stSelectPlayerData.m_nSelect != -1)
			{
				m_nStartingSelect = -1;
				
				if(m_stSelectPlayerData.m_bHave)
				{
					if(m_HavePitcherOBJ.m_Select.Length > m_stSelectPlayerData.m_nSelect && m_HavePitcherOBJ.m_Select[m_stSelectPlayerData.m_nSelect] != null)
					{
						CallBack_HaveSelect(m_HavePitcherOBJ.m_Select[m_stSelectPlayerData.m_nSelect]);
						m_HaveScroll[(int)PLAYERTYPE.Pitcher].horizontalScrollBar.value = 0.0f;
					}
				}
				else
				{
					CallBack_StartingSelect(m_PitcherOBJ.m_Select[m_stSelectPlayerData.m_nSelect]);
					m_StartingPanel[(int)PLAYERTYPE.Pitcher].GetComponent<UIScrollView>().horizontalScrollBar.value = 0.0f;
				}
				m_SelectButton.GrayScale(false);
			}
			else
				m_SelectButton.GrayScale(true);
		}
		
		// The upgrade tab stored in m_Card_Util picks which style callback runs; a value other
		// than 0, 1 or 2 still goes to Net_Data but leaves the tab buttons as they are.
		Network_Web.Net_Data.GetInstance().m_nCardUpgradePopupTab = m_Card_Util.m_nSelectPlayerTab;
		// 강화, 등급업, 진화에 따른 팝업 처리
		if(m_Card_Util.m_nSelectPlayerTab == 0)
		{
			CallBack_EnchantTab();
		}
		else if (m_Card_Util.m_nSelectPlayerTab == 1)
		{
			CallBack_GradeUpTab();
		}
		else if(m_Card_Util.m_nSelectPlayerTab == 2)
		{
            Callback_EvolutionTab();
		}
		
	}
	
	/// <summary>
	/// Builds the starting batter row side by side, each slot SLOT_WIDTH apart, e.g. slot 3 at x =
	/// 3 * SLOT_WIDTH. Every slot gets the prefab frame, a card drawn for m_tblBI[i] and a tap
	/// target named after the slot index, which CallBack_StartingSelect parses back into nKey.
	/// </summary>
	void Init_StartingBatter()
	{
		GameObject card = null;
		// view Slot
		GameObject contents = ObjectTools.findChild(m_StartingPanel[0].gameObject, "Grid");
		UIButtonMessage button = null;
		Data_Base.BatterInfo _batter = null;
		
		string skipText = m_BpText.GetStringWithKey("TeamManagerment_text12");
		// Init_StartingBatter
		for(int i=0; i<15; ++i)
		{
			card = GameObject.Instantiate(m_StartingPrefabs, transform.position, transform.rotation);
			card.transform.parent = contents.transform;
			card.transform.localScale = m_localScale;
			card.transform.localPosition = new Vector3(i*TeamData.SLOT_WIDTH, 0, 0);
			_batter = m_stSelectPlayerData.m_TeamInfo.m_tblBI[i];
			m_BatterOBJ.m_OBJ[i] = m_DarwCard.DrawBatterCard(_batter, null, null, 0, true, false, -1, false, true);
			m_BatterOBJ.m_OBJ[i].transform.parent = card.transform;
			m_BatterOBJ.m_OBJ[i].transform.localScale = Vector3.one;
			m_BatterOBJ.m_OBJ[i].transform.localPosition = Vector3.zero;
			m_BatterOBJ.m_Select[i] = ObjectTools.findChild(card,"card_bg");
			button = m_BatterOBJ.m_Select[i].GetComponent<UIButtonMessage>();
			button.functionName = "CallBack_StartingSelect";
			button.target = gameObject;
			// Component.name renames the card_bg GameObject itself, so the slot index travels with
			// the tap message.
			button.name = i.ToString();
			
			string strPlayer = string.Empty;
			string strPos = string.Empty;
			// Slots 0 to 8 show batting order and field position; later slots show the skip text
			// instead.
			if(i < 9)
			{
				// Red text marks a batter placed at a position that is neither the plain lineup
				// value nor his first position; the position string is looked up at index
				// currentPosition - 1.
				if((_batter.currentPosition != (int)POSITION.LineUp) && (_batter.currentPosition != _batter.position1) )
				{
					strPlayer = string.Format("\n{0}", m_BpText.GetStringIndexWithKey("new_player_position1", _batter.currentPosition - 1));
					strPos = m_BpText.GetStringWithKey("new_player_position13", new object[]{i+1, strPlayer});
					ObjectTools.findChild<UILabel>(card,"posLabel").text = string.Format("[ff0000]{0}", strPos);
				}
				else
				{
					ObjectTools.findChild<UILabel>(card, "posLabel").text = m_BpText.GetStringWithKey("new_player_position13", new object[]{i+1, string.Format("\n{0}", m_BpText.GetStringIndexWithKey("new_player_position1", _batter.currentPosition - 1))});
				}
			}
			else
			{
				ObjectTools.findChild<UILabel>(card,"posLabel").text = skipText;
			}
			
		}
	}
	
	
	/// <summary>
	/// Same layout as the batter row over 10 slots: 0 to 4 are labelled SP, 5 to 8 RP and 9 CP.
	/// Within each group the label text depends on whether the pitcher's first position matches
	/// that role.
	/// </summary>
	void Init_StartingPitcher()
	{
		GameObject card = null;
		//view slot
		GameObject contents = ObjectTools.findChild(m_StartingPanel[1].gameObject, "Grid");
		UIButtonMessage button = null;
		Data_Base.PitcherInfo _pitcher = null;
		
		string strCP1 = m_BpText.GetStringWithKey("TeamManagerment_text15");
		string strCP2 = m_BpText.GetStringWithKey("TeamManagerment_text16");
		
		string strRP1 = m_BpText.GetStringWithKey("TeamManagerment_text17");
		string strRP2 = m_BpText.GetStringWithKey("TeamManagerment_text18");
		
		for(int i=0; i<10; ++i)
		{
			card = GameObject.Instantiate(m_StartingPrefabs, transform.position, transform.rotation);
			card.transform.parent = contents.transform;
			card.transform.localScale = m_localScale;
			card.transform.localPosition = new Vector3(i*TeamData.SLOT_WIDTH, 0, 0);
			_pitcher = m_stSelectPlayerData.m_TeamInfo.m_tblPI[i];
			m_PitcherOBJ.m_OBJ[i] = m_DarwCard.DrawPitcherCard(_pitcher, null, null, 0, true, false, -1, false, true);
			m_PitcherOBJ.m_OBJ[i].transform.parent = card.transform;
			m_PitcherOBJ.m_OBJ[i].transform.localScale = Vector3.one;
			m_PitcherOBJ.m_OBJ[i].transform.localPosition = Vector3.zero;
			m_PitcherOBJ.m_Select[i] = ObjectTools.findChild(card,"card_bg");
			button = m_PitcherOBJ.m_Select[i].GetComponent<UIButtonMessage>();
			button.functionName = "CallBack_StartingSelect";
			button.target = gameObject;
			button.name = i.ToString();
			if(i < 5)
			{
				if (_pitcher.position1 == (int)POSITION.SP)
				{
					ObjectTools.findChild<UILabel>(card,"posLabel").text = string.Format("{0}\nSP", m_BpText.GetStringWithKey("TeamManagerment_text13", new object[]{i+1}));
				}
				else
				{
					ObjectTools.findChild<UILabel>(card,"posLabel").text = string.Format("{0}\nSP", m_BpText.GetStringWithKey("TeamManagerment_text14", new object[]{i+1}));
				}
			}
			else
			{
				if (i == 9)
				{
					if (_pitcher.position1 == (int)POSITION.CP)
					{	
						ObjectTools.findChild<UILabel>(card,"posLabel").text = string.Format("{0}\nCP", strCP1);
					}
					else
					{
						ObjectTools.findChild<UILabel>(card,"posLabel").text = string.Format("{0}\nCP", strCP2);
					}
				}
				else
				{
					if(_pitcher.position1 == (int)POSITION.RP)
					{
						ObjectTools.findChild<UILabel>(card,"posLabel").text = string.Format("{0}\nRP", strRP1);
					}
					else
					{
						ObjectTools.findChild<UILabel>(card,"posLabel").text = string.Format("{0}\nRP", strRP2);
					}
				}
			}
		}
		
	}
	
	/// <summary>
	/// Redraws each built starting card plain into its existing object, then clears the pick both
	/// here and in m_stSelectPlayerData. A tab switch calls this for the tab being left, so no
	/// highlight stays on the hidden row.
	/// </summary>
	void Reflashed_StartingBatter()
	{
		Data_Base.BatterInfo _batter = null;
		for(int i=0; i<m_BatterOBJ.m_OBJ.Length; ++i)
		{	
			if(m_BatterOBJ.m_OBJ[i] != null)
			{
				_batter = m_stSelectPlayerData.m_TeamInfo.m_tblBI[i];
				m_BatterOBJ.m_OBJ[i] = m_DarwCard.DrawBatterCard(_batter, null, m_BatterOBJ.m_OBJ[i], 0, true, false, -1, false, true);
			}
		}
		
		m_stSelectPlayerData.m_nSelect = m_nStartingSelect = -1;
	}
	
	void Reflashed_StartingPitcher()
	{
		Data_Base.PitcherInfo _pitcher = null;
		for(int i=0; i<m_PitcherOBJ.m_OBJ.Length; ++i)
		{	
			if(m_PitcherOBJ.m_OBJ[i] != null)
			{
				_pitcher = m_stSelectPlayerData.m_TeamInfo.m_tblPI[i];
				m_PitcherOBJ.m_OBJ[i] = m_DarwCard.DrawPitcherCard(_pitcher, null, m_PitcherOBJ.m_OBJ[i], 0, true, false, -1, false, true);
			}
		}
		m_stSelectPlayerData.m_nSelect = m_nStartingSelect = -1;
	}
	
	
	/// <summary>
	/// Fills the owned-batter scroll list, which always has at least 10 items: with 3 owned batters
	/// EMPTY is 7 and Init gets 10, with 25 it gets 25. Items past MAX only get scale and name. The
	/// delegate fills the 10-entry m_HaveBatterOBJ through SLOT, which advances once per call and
	/// wraps to 0 after 9, so the arrays work as a ring.
	/// </summary>
	void Init_HaveBatter()
	{
		Data_Base.BatterInfo _Batter = null;
		int MAX = m_TeamData.m_HaveList[(int)PLAYERTYPE.Batter].Count;
		int EMPTY = 0;
		
		if(MAX < 10)
		{
			EMPTY = 10 - MAX;
		}
		
		int SLOT = 0;
		// Captured by the delegate: calls made before it is set false below hook up the tap
		// message and draw new cards, while later calls redraw into the object already stored at
		// m_OBJ[SLOT].
		bool _bInit = true;
		m_HaveBatterOBJ.Clear(10);
		if(m_HaveScroll[(int)PLAYERTYPE.Batter].TemplatePrefab == null)
		{
			m_HaveScroll[(int)PLAYERTYPE.Batter].TemplatePrefab = AssetBundleManager.GetInstance().LoadAsset_GameObject("m_popup/HaveCardSlot");
		}
		m_HaveScroll[(int)PLAYERTYPE.Batter].Init(MAX + EMPTY, new UIDraggablePanel2.ChangeIndexDelegate((item, index) => 
		                                                                                        {
			item.Target.transform.localScale = m_localScale_Have;
			item.Target.name = index.ToString();
			
			if(index < MAX)
			{
				if(_bInit)
				{
					item.Target.GetComponent<UIButtonMessage>().functionName = "CallBack_HaveSelect";
					item.Target.GetComponent<UIButtonMessage>().target = gameObject;
					
					_Batter = m_PlayerData.GetBatterByIndex(m_TeamData.m_HaveList[(int)PLAYERTYPE.Batter][index].nIndex, m_TeamData.m_HaveList[(int)PLAYERTYPE.Batter][index].pHave);
					// The card whose serial matches the remembered pick is drawn highlighted only
					// when that pick came from the owned list; that path also sets
					// m_nStartingSelect to this index, stores the item in m_Select and enables the
					// select button.
					if(_Batter.serial_idx == m_stSelectPlayerData.m_Serial_idx)
					{
						if(m_stSelectPlayerData.m_bHave)
						{
							m_HaveBatterOBJ.m_OBJ[SLOT] = m_DarwCard.DrawBatterCard(_Batter, item.Target.transform, null, 1, true, false, -1, false, true);
							m_nStartingSelect = index;
							m_HaveBatterOBJ.m_Select[SLOT] = item.Target;
							
							m_SelectButton.GrayScale(false);
						}
						else
						{
							m_HaveBatterOBJ.m_OBJ[SLOT] = m_DarwCard.DrawBatterCard(_Batter, item.Target.transform, null, 0, true, false, -1, false, true);
						}
					}
					else
					{
						m_HaveBatterOBJ.m_OBJ[SLOT] = m_DarwCard.DrawBatterCard(_Batter, item.Target.transform, null, 0, true, false, -1, false, true);
					}
					// Recording the serial lets Active_Batter find which ring entry currently
					// shows a given owned batter.
					m_HaveBatterOBJ.m_nSlot[SLOT] = _Batter.serial_idx;
				}
				else
				{
					_Batter = m_PlayerData.GetBatterByIndex(m_TeamData.m_HaveList[(int)PLAYERTYPE.Batter][index].nIndex, m_TeamData.m_HaveList[(int)PLAYERTYPE.Batter][index].pHave);
					if(_Batter.serial_idx == m_stSelectPlayerData.m_Serial_idx)
					{
						if(m_stSelectPlayerData.m_bHave)
						{
							m_HaveBatterOBJ.m_OBJ[SLOT] = m_DarwCard.DrawBatterCard(_Batter, item.Target.transform, m_HaveBatterOBJ.m_OBJ[SLOT], 1, true, false, -1, false, true);
							m_nStartingSelect = index;
						}
						else
						{
							m_HaveBatterOBJ.m_OBJ[SLOT] = m_DarwCard.DrawBatterCard(_Batter, item.Target.transform, m_HaveBatterOBJ.m_OBJ[SLOT], 0, true, false, -1, false, true);
						}
					}
					else
					{
						m_HaveBatterOBJ.m_OBJ[SLOT] = m_DarwCard.DrawBatterCard(_Batter, item.Target.transform, m_HaveBatterOBJ.m_OBJ[SLOT], 0, true, false, -1, false, true);
					}
					m_HaveBatterOBJ.m_nSlot[SLOT] = _Batter.serial_idx;
				}
			}
			SLOT++;
			if(SLOT >= m_HaveBatterOBJ.m_OBJ.Length)
			{
				SLOT = 0;
			}
		}), 1.0f);
		
		_bInit = false;
	}
	
	/// <summary>
	/// Pitcher twin of Init_HaveBatter, with the same 10-item minimum, SLOT ring, _bInit switch and
	/// serial matching over the owned pitcher list.
	/// </summary>
	void Init_HavePitcher()
	{
		Data_Base.PitcherInfo _Pitcher = null;
		int MAX = m_TeamData.m_HaveList[(int)PLAYERTYPE.Pitcher].Count;
		int EMPTY = 0;
		
		if(MAX < 10)
		{
			EMPTY = 10 - MAX;
		}
		
		int SLOT = 0;
		bool _bInit = true;
		m_HavePitcherOBJ.Clear(10);
		if(m_HaveScroll[(int)PLAYERTYPE.Pitcher].TemplatePrefab == null)
		{
			m_HaveScroll[(int)PLAYERTYPE.Pitcher].TemplatePrefab = AssetBundleManager.GetInstance().LoadAsset_GameObject("m_popup/HaveCardSlot");
		}
		m_HaveScroll[(int)PLAYERTYPE.Pitcher].Init(MAX + EMPTY, new UIDraggablePanel2.ChangeIndexDelegate((item, index) =>
		{
			item.Target.transform.localScale = m_localScale_Have;
			item.Target.name = index.ToString();
			
			if(index < MAX)
			{
				if(_bInit)
				{
					item.Target.GetComponent<UIButtonMessage>().functionName = "CallBack_HaveSelect";
					item.Target.GetComponent<UIButtonMessage>().target = gameObject;
					
					_Pitcher = m_PlayerData.GetPitcherByIndex(m_TeamData.m_HaveList[(int)PLAYERTYPE.Pitcher][index].nIndex, m_TeamData.m_HaveList[(int)PLAYERTYPE.Pitcher][index].pHave);
					if(_Pitcher.serial_idx == m_stSelectPlayerData.m_Serial_idx)
					{
						if(m_stSelectPlayerData.m_bHave)
						{
							m_HavePitcherOBJ.m_OBJ[SLOT] = m_DarwCard.DrawPitcherCard(_Pitcher, item.Target.transform, null, 1, true, false, -1, false, true);
							m_nStartingSelect = index;
							m_HavePitcherOBJ.m_Select[SLOT] = item.Target;
							m_SelectButton.GrayScale(false);
						}
						else
						{
							m_HavePitcherOBJ.m_OBJ[SLOT] = m_DarwCard.DrawPitcherCard(_Pitcher, item.Target.transform, null, 0, true, false, -1, false, true);
						}
					}
					else
					{
						m_HavePitcherOBJ.m_OBJ[SLOT] = m_DarwCard.DrawPitcherCard(_Pitcher, item.Target.transform, null, 0, true, false, -1, false, true);
					}
					m_HavePitcherOBJ.m_nSlot[SLOT] = _Pitcher.serial_idx;
				}
				else
				{
					_Pitcher = m_PlayerData.GetPitcherByIndex(m_TeamData.m_HaveList[(int)PLAYERTYPE.Pitcher][index].nIndex, m_TeamData.m_HaveList[(int)PLAYERTYPE.Pitcher][index].pHave);
					if(_Pitcher.serial_idx == m_stSelectPlayerData.m_Serial_idx)
					{
						if(m_stSelectPlayerData.m_bHave)
						{
							m_HavePitcherOBJ.m_OBJ[SLOT] = m_DarwCard.DrawPitcherCard(_Pitcher, item.Target.transform, m_HavePitcherOBJ.m_OBJ[SLOT], 1, true, false, -1, false, true);
							m_nStartingSelect = index;
						}
						else
						{
							m_HavePitcherOBJ.m_OBJ[SLOT] = m_DarwCard.DrawPitcherCard(_Pitcher, item.Target.transform, m_HavePitcherOBJ.m_OBJ[SLOT], 0, true, false, -1, false, true);
						}
					}
					else
					{
						m_HavePitcherOBJ.m_OBJ[SLOT] = m_DarwCard.DrawPitcherCard(_Pitcher, item.Target.transform, m_HavePitcherOBJ.m_OBJ[SLOT], 0, true, false, -1, false, true);
					}
					m_HavePitcherOBJ.m_nSlot[SLOT] = _Pitcher.serial_idx;
				}
			}
			SLOT++;
			if(SLOT >= m_HavePitcherOBJ.m_OBJ.Length)
			{
				SLOT = 0;
			}
		}), 1.0f);
		
		_bInit = false;
	}
	
	
	void Update()
	{
	}
	
	/// <summary>콜백함수// Batter탭
	/// </summary>
	void CallBack_BatterTab()
	{	
		// Tapping the open tab does nothing. Leaving a built pitcher tab forgets the remembered
		// serial, rebuilds the owned pitcher list unhighlighted and redraws its starting cards
		// plain, so the old pick does not stay shown there.
		if(m_nSelectTab == (int)PLAYERTYPE.Batter) return;
		if (m_bTabOpen[(int)PLAYERTYPE.Pitcher])
		{
			m_stSelectPlayerData.m_Serial_idx = -1;
			Init_HavePitcher();
			Reflashed_StartingPitcher();
		}
		//선타자 끄기 선택
		m_TabPanel[m_nSelectTab].SetActive(false);
		m_TabButton[m_nSelectTab].spriteName = string.Format("common_tab_btn_1");
		//선타자 켜기
		m_stSelectPlayerData.m_nSelectTab = m_nSelectTab = (int)PLAYERTYPE.Batter;
		m_TabPanel[m_nSelectTab].SetActive(true);
		m_TabButton[m_nSelectTab].spriteName = string.Format("common_tab_btn_2");

		// m_Text[6] shows the owned count of whichever tab is open.
		m_Text[6].text = string.Format("({0})", m_TeamData.m_HaveList[(int)PLAYERTYPE.Batter].Count);//"타자";

		//처음- 비활성화
		m_SelectButton.GrayScale(true);
		// The first visit builds both rows and plays the tab sound only once bStart is set; later
		// visits just play the sound. The select button was grayed just before, and building the
		// owned list can enable it again when it finds the remembered pick.
		if (!m_bTabOpen[m_nSelectTab])
		{
			m_bTabOpen[m_nSelectTab] = true;
			Init_StartingBatter();
			Init_HaveBatter();
			if(bStart == true) Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);
		}
		else
		{
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);
		}
		bStart = true;
	}
	/// <summary>콜백함수// Pitcher탭
	/// </summary>
	void CallBack_PitcherTab()
	{	
		// Mirror of CallBack_BatterTab with the two tabs' roles swapped: leaving a built batter
		// tab clears its pick and rebuilds its rows.
		if(m_nSelectTab == (int)PLAYERTYPE.Pitcher) return;
		if (m_bTabOpen[(int)PLAYERTYPE.Batter])
		{
			m_stSelectPlayerData.m_Serial_idx = -1;
			Init_HaveBatter();
			Reflashed_StartingBatter();
		}
		//선타자 끄기
		m_TabPanel[m_nSelectTab].SetActive(false);
		m_TabButton[m_nSelectTab].spriteName = string.Format("common_tab_btn_1");
		
		//선타자 켜기 선택
		m_stSelectPlayerData.m_nSelectTab = m_nSelectTab = (int)PLAYERTYPE.Pitcher;
		m_TabPanel[m_nSelectTab].SetActive(true);
		m_TabButton[m_nSelectTab].spriteName = string.Format("common_tab_btn_2");

		m_Text[6].text = string.Format("({0})", m_TeamData.m_HaveList[(int)PLAYERTYPE.Pitcher].Count);
		
		//처음 비활성화
		m_SelectButton.GrayScale(true);
		if (!m_bTabOpen[m_nSelectTab])
		{
			m_bTabOpen[m_nSelectTab] = true;
			Init_StartingPitcher();
			Init_HavePitcher();
			if(bStart == true) Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);
		}
		else
		{
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);
		}
		bStart = true;
	}

	void CallBack_EnchantTab()
	{
		if(bStart == true) Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);
		// Resets buttons 1 and up to the plain sprite and dark outline, then styles button 0 for
		// enchanting, records tab 0 in Net_Data and swaps the background.
		for(int i=1; i<m_EnchantTabButton.Length; ++i)
		{
			m_EnchantTabButton[i].spriteName = "T_PlayerNormal01";
			m_EnchantText[i].effectColor = Utility.GetInstance().Get_RGB_TO_INT(0,12,92);
		}
		m_EnchantTabButton[0].spriteName = "T_PlayerLvUP01";
		m_EnchantTabButton[0].GrayScale(false);
		m_EnchantText[0].effectColor = Utility.GetInstance().Get_RGB_TO_INT(25,109,9);
		Network_Web.Net_Data.GetInstance().m_nCardUpgradePopupTab = 0;
		m_BackGround.spriteName = string.Format("common_basic_box1");
	}

	void CallBack_GradeUpTab()
	{
		if(bStart == true) Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);
		// 등급업 탭 버튼 색 커스팅
		for(int i=0; i<m_EnchantTabButton.Length; ++i)
		{
			// Every button except UpGradeType is reset, then that one gets its own sprite, outline
			// colour and background.
			if(i != (int)eCardUpgradeType.UpGradeType)
			{
				m_EnchantTabButton[i].spriteName = "T_PlayerNormal01";
				m_EnchantText[i].effectColor = Utility.GetInstance().Get_RGB_TO_INT(0,12,92);
			}
		}
		m_EnchantTabButton[(int)eCardUpgradeType.UpGradeType].spriteName = "T_PlayerGrade01";
		m_EnchantText[(int)eCardUpgradeType.UpGradeType].effectColor = Utility.GetInstance().Get_RGB_TO_INT(82,1,13);
		Network_Web.Net_Data.GetInstance().m_nCardUpgradePopupTab = (int)eCardUpgradeType.UpGradeType;
		// 강화뒷배경
		m_BackGround.spriteName = string.Format("common_basic_box2");
	}

	void Callback_EvolutionTab()
	{
		if(bStart == true) Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);
		// 진화 탭 버튼 색 커스팅
		for(int i=0; i<m_EnchantTabButton.Length-1; ++i)
		{
			m_EnchantTabButton[i].spriteName = "T_PlayerNormal01";
			m_EnchantText[i].effectColor = Utility.GetInstance().Get_RGB_TO_INT(0,12,92);
		}
		m_EnchantTabButton[(int)eCardUpgradeType.EvolutionType].spriteName = "T_PlayerEvolve01";
		m_EnchantText[(int)eCardUpgradeType.EvolutionType].effectColor = Utility.GetInstance().Get_RGB_TO_INT(47,0,96);
		Network_Web.Net_Data.GetInstance().m_nCardUpgradePopupTab = (int)eCardUpgradeType.EvolutionType;
		// 강화뒷배경
		m_BackGround.spriteName = string.Format("common_basic_box3");
	}
	
	/// <summary>
	/// Handles a tap on a starting slot, with nKey the slot index from the tapped object's name. A
	/// repeat tap on the current starting pick confirms it through CallBack_SelectButton. If nKey
	/// only equals an index picked in the owned list, the owned card is redrawn plain and the slot
	/// highlighted. Any other tap moves the highlight from the old pick, e.g. pick batter slot 2,
	/// then tap slot 5: slot 2 is redrawn plain, slot 5 highlighted and m_nSelect becomes 5.
	/// </summary>
	void CallBack_StartingSelect(GameObject _Button)
	{
		int nKey = int.Parse(_Button.name);
		//단순 선타자(Starting Player) 선택
		if(m_nStartingSelect == nKey)
		{
			if(m_stSelectPlayerData.m_bHave)
			{
				Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF17);
				m_Card_Util.m_stEnchantData.Clear();
				m_Card_Util.m_stEnchantData.bHave = true;
				// Batter
				if(m_nSelectTab == (int)PLAYERTYPE.Batter)
				{
					Active_Batter(m_nStartingSelect, false, true);
					m_Card_Util.m_stEnchantData.batter = Active_Batter(nKey, true, false);
				}
				// Pitcher
				else if(m_nSelectTab == (int)PLAYERTYPE.Pitcher)
				{
					Active_Pitcher(m_nStartingSelect, false, true);
					m_Card_Util.m_stEnchantData.pitcher = Active_Pitcher(nKey, true, false);
				}
			}
			else
			{
				CallBack_SelectButton();
				return;
			}
		}
		else
		{
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF17);
			m_Card_Util.m_stEnchantData.Clear();
			m_Card_Util.m_stEnchantData.bHave = false;
			// 클릭한 카드가 Batter
			if(m_nSelectTab == (int)PLAYERTYPE.Batter)
			{
				m_Card_Util.m_stEnchantData.nType = (int)PLAYERTYPE.Batter;
				// 처음 선택한 카드
				if(m_nStartingSelect == -1)
				{
					m_Card_Util.m_stEnchantData.batter = Active_Batter(nKey, true, false);
				}
				// 고른 카드가 있다 
				else
				{
					if(m_stSelectPlayerData.m_bHave)
					{
						Active_Batter(m_nStartingSelect, false, true);
					}
					else
					{
						Active_Batter(nKey,  false, false);
					}
					m_Card_Util.m_stEnchantData.batter = Active_Batter(nKey, true, false);
				}
			}
			// 클릭한 카드가 pitcher
			else if(m_nSelectTab == (int)PLAYERTYPE.Pitcher)
			{
				m_Card_Util.m_stEnchantData.nType = (int)PLAYERTYPE.Pitcher;
				// 처음 선택한 카드
				if(m_nStartingSelect == -1)
				{
					m_Card_Util.m_stEnchantData.pitcher = Active_Pitcher(nKey, true, false);
				}
				// 고른 카드가 있다
				else
				{
					if(m_stSelectPlayerData.m_bHave)
					{
						Active_Pitcher(m_nStartingSelect,  false, true);
					}
					else
					{
						Active_Pitcher(m_nStartingSelect,  false, false);
					}
					m_Card_Util.m_stEnchantData.pitcher = Active_Pitcher(nKey, true, false);
				}
			}
		}
		// The pick is written back as a starting-slot pick for the open tab; the enchant data ends
		// with bHave false whatever the branches above set.
		m_stSelectPlayerData.m_nSelectTab		= m_nSelectTab;
		m_stSelectPlayerData.m_bHave			= false;
		m_stSelectPlayerData.m_nSelect			= m_nStartingSelect = nKey;
		m_Card_Util.m_stSelectPlayerData		= m_stSelectPlayerData;

		m_Card_Util.m_stEnchantData.nType		= m_nSelectTab;
		m_Card_Util.m_stEnchantData.bHave		= false;

		m_SelectButton.GrayScale(false);
	}
	
	/// <summary>
	/// Owned-list counterpart of CallBack_StartingSelect, with nKey the item index in the owned
	/// list. A repeat tap on an owned pick confirms; a tap whose index equals a starting-slot pick
	/// moves the highlight from that slot to the owned card; any other tap moves it from the old
	/// pick in whichever list held it.
	/// </summary>
	void CallBack_HaveSelect(GameObject _button)
	{
		int nKey = int.Parse(_button.name);
		// 같은 카드를 누른 경우
		if(m_nStartingSelect == nKey)
		{
			// 이전에 보유카드에서 선택된 경우 
			if(m_stSelectPlayerData.m_bHave)
			{
				CallBack_SelectButton();
				return;
			}
			// 아닌 경우
			else
			{
				Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF17);
				m_Card_Util.m_stEnchantData.Clear();
				m_Card_Util.m_stEnchantData.bHave = true;
				// Batter
				if(m_nSelectTab == (int)PLAYERTYPE.Batter)
				{
					Active_Batter(m_nStartingSelect, false, false);
					m_Card_Util.m_stEnchantData.batter = Active_Batter(nKey, true, true);
				}
				// Pitcher
				else if(m_nSelectTab == (int)PLAYERTYPE.Pitcher)
				{
					Active_Pitcher(m_nStartingSelect, false, false);
					m_Card_Util.m_stEnchantData.pitcher = Active_Pitcher(nKey, true, true);
				}
			}
		}
		// 다른카드를  누른 경우
		else
		{
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF17);
			m_Card_Util.m_stEnchantData.Clear();
			m_Card_Util.m_stEnchantData.bHave = true;
			// Batter
			if(m_nSelectTab == (int)PLAYERTYPE.Batter)
			{
				// 선택한 카드가 없는 경우 
				m_Card_Util.m_stEnchantData.nType = (int)PLAYERTYPE.Batter;
				if(m_nStartingSelect == -1)
				{
					m_Card_Util.m_stEnchantData.batter = Active_Batter(nKey, true, true);
				}
				else
				{
					// 이전에 보유카드에서 선택된 경우
					if(m_stSelectPlayerData.m_bHave)
					{
						Active_Batter(m_nStartingSelect, false, true);
					}
					else
					{
						Active_Batter(m_nStartingSelect, false, false);	
					}
					m_Card_Util.m_stEnchantData.batter = Active_Batter(nKey, true, true);
				}
			}
			// Pitcher
			else if(m_nSelectTab == (int)PLAYERTYPE.Pitcher)
			{
				m_Card_Util.m_stEnchantData.nType = (int)PLAYERTYPE.Pitcher;
				if(m_nStartingSelect == -1)
				{
					m_Card_Util.m_stEnchantData.pitcher = Active_Pitcher(nKey, true, true);
				}
				else
				{
					if(m_stSelectPlayerData.m_bHave)
					{
						Active_Pitcher(m_nStartingSelect, false, true);
					}
					else
					{
						Active_Pitcher(m_nStartingSelect, false, false);
					}
					m_Card_Util.m_stEnchantData.pitcher = Active_Pitcher(nKey, true, true);
				}
			}
		}
		// Recorded as an owned-list pick, so a later rebuild by Init_HaveBatter or
		// Init_HavePitcher highlights the same serial again.
		m_stSelectPlayerData.m_nSelectTab		= m_nSelectTab;
		m_stSelectPlayerData.m_bHave			= true;
		m_stSelectPlayerData.m_nSelect			= m_nStartingSelect = nKey;
		m_Card_Util.m_stSelectPlayerData		= m_stSelectPlayerData;

		m_Card_Util.m_stEnchantData.nType		= m_nSelectTab;
		m_Card_Util.m_stEnchantData.bHave		= true;

		m_SelectButton.GrayScale(false);
	}
	
	
	/// <summary>
	/// Redraws one batter card and returns its info. With bActive the card at nKey is drawn
	/// highlighted; without it nKey is ignored and the card at m_nStartingSelect is drawn plain.
	/// bHave picks the list: starting slots are indexed directly, while an owned card is found by
	/// scanning the ring for its serial, so one not in the ring is not redrawn and null is
	/// returned. A found card's serial is stored in both modes, so callers activate after
	/// deactivating.
	/// </summary>
	Data_Base.BatterInfo Active_Batter(int nKey, bool bActive = true, bool bHave = true)
	{
		Data_Base.BatterInfo _Batter = null;
		// 선택된 카드를 보여준다
		if(bActive)
		{
			if(bHave)
			{
				if(nKey != -1)
				{
					for(int i=0; i<m_HaveBatterOBJ.m_nSlot.Length; ++i)
					{
						// m_HaveList is indexed with nKey on every pass, so nKey must be a valid
						// owned-list index here.
						if(TeamData.GetInstance().m_HaveList[(int)PLAYERTYPE.Batter][nKey].serial_idx == m_HaveBatterOBJ.m_nSlot[i])
						{
							_Batter = m_PlayerData.GetBatterByIndex(m_TeamData.m_HaveList[(int)PLAYERTYPE.Batter][nKey].nIndex, m_TeamData.m_HaveList[(int)PLAYERTYPE.Batter][nKey].pHave);
							m_HaveBatterOBJ.m_OBJ[i] = m_DarwCard.DrawBatterCard(_Batter, null, m_HaveBatterOBJ.m_OBJ[i], 1, true, false, -1, false, true);
							break;
						}
					}
				}
			}
			else
			{
				if(nKey != -1)
				{
					_Batter = m_stSelectPlayerData.m_TeamInfo.m_tblBI[nKey];
					m_BatterOBJ.m_OBJ[nKey] = m_DarwCard.DrawBatterCard(_Batter, null, m_BatterOBJ.m_OBJ[nKey], 1, true, false, -1, false, true);
				}
			}
		}
		// 선택된 카드를 일반으로 바꿔준다
		else
		{
			if(bHave)
			{
				if(m_nStartingSelect != -1)
				{
					for(int i=0; i<m_HaveBatterOBJ.m_nSlot.Length; ++i)
					{
						if(TeamData.GetInstance().m_HaveList[(int)PLAYERTYPE.Batter][m_nStartingSelect].serial_idx == m_HaveBatterOBJ.m_nSlot[i])
						{
							_Batter = m_PlayerData.GetBatterByIndex(m_TeamData.m_HaveList[(int)PLAYERTYPE.Batter][m_nStartingSelect].nIndex, m_TeamData.m_HaveList[(int)PLAYERTYPE.Batter][m_nStartingSelect].pHave);
							m_HaveBatterOBJ.m_OBJ[i] = m_DarwCard.DrawBatterCard(_Batter, null, m_HaveBatterOBJ.m_OBJ[i], 0, true, false, -1, false, true);
							break;
						}
					}
				}
			}
			else
			{
				if(m_nStartingSelect != -1)
				{
					_Batter = m_stSelectPlayerData.m_TeamInfo.m_tblBI[m_nStartingSelect];
					m_BatterOBJ.m_OBJ[m_nStartingSelect] = m_DarwCard.DrawBatterCard(_Batter, null, m_BatterOBJ.m_OBJ[m_nStartingSelect], 0, true, false, -1, false, true);
				}
			}
		}
		if(_Batter != null)
		{
			// 선택된 시리얼 번호 저장
			m_stSelectPlayerData.m_Serial_idx = _Batter.serial_idx;
			return _Batter;
		}		
		return null;
	}	
	
	/// <summary>
	/// Pitcher version of Active_Batter with the same modes and lookups; a found pitcher also gets
	/// the player's league team through setTeamInfo before its serial is stored.
	/// </summary>
	Data_Base.PitcherInfo Active_Pitcher(int nKey, bool bActive = true, bool bHave = true)
	{
		Data_Base.PitcherInfo _Pitcher = null;
		if(bActive)
		{
			if(bHave)
			{
				if(nKey != -1)
				{
					for(int i=0; i<m_HavePitcherOBJ.m_nSlot.Length; ++i)
					{
						if(TeamData.GetInstance().m_HaveList[(int)PLAYERTYPE.Pitcher][nKey].serial_idx == m_HavePitcherOBJ.m_nSlot[i])
						{
							_Pitcher = m_PlayerData.GetPitcherByIndex(m_TeamData.m_HaveList[(int)PLAYERTYPE.Pitcher][nKey].nIndex, m_TeamData.m_HaveList[(int)PLAYERTYPE.Pitcher][nKey].pHave);
							m_HavePitcherOBJ.m_OBJ[i] = m_DarwCard.DrawPitcherCard(_Pitcher, null, m_HavePitcherOBJ.m_OBJ[i], 1, true, false, -1, false, true);
							break;
						}
					}
				}
			}
			else
			{
				if(nKey != -1)
				{
					_Pitcher = m_stSelectPlayerData.m_TeamInfo.m_tblPI[nKey];
					m_PitcherOBJ.m_OBJ[nKey] = m_DarwCard.DrawPitcherCard(_Pitcher, null, m_PitcherOBJ.m_OBJ[nKey], 1, true, false, -1, false, true);
				}
			}
		}
		// 선택된 카드를 일반으로 바꿔준다
		else
		{
			if(bHave)
			{
				if(m_nStartingSelect != -1)
				{
					for(int i=0; i<m_HavePitcherOBJ.m_nSlot.Length; ++i)
					{
						if(TeamData.GetInstance().m_HaveList[(int)PLAYERTYPE.Pitcher][m_nStartingSelect].serial_idx == m_HavePitcherOBJ.m_nSlot[i])
						{
							_Pitcher = m_PlayerData.GetPitcherByIndex(m_TeamData.m_HaveList[(int)PLAYERTYPE.Pitcher][m_nStartingSelect].nIndex, m_TeamData.m_HaveList[(int)PLAYERTYPE.Pitcher][m_nStartingSelect].pHave);
							m_HavePitcherOBJ.m_OBJ[i] = m_DarwCard.DrawPitcherCard(_Pitcher, null, m_HavePitcherOBJ.m_OBJ[i], 0, true, false, -1, false, true);
							break;
						}
					}
				}
			}
			else
			{
				if(m_nStartingSelect != -1)
				{
					_Pitcher = m_stSelectPlayerData.m_TeamInfo.m_tblPI[m_nStartingSelect];
					m_PitcherOBJ.m_OBJ[m_nStartingSelect] = m_DarwCard.DrawPitcherCard(_Pitcher, null, m_PitcherOBJ.m_OBJ[m_nStartingSelect], 0, true, false, -1, false, true);
				}
			}
		}
		
		if(_Pitcher != null)
		{
			// 선발 대기인지 구분
			_Pitcher.setTeamInfo(Data_Base.PlayerData.GetInstance().GetMyLeagueTeam());
			// 선택된 시리얼 번호 저장
			m_stSelectPlayerData.m_Serial_idx = _Pitcher.serial_idx;

			return _Pitcher;
		}		
		return null;
	}
	
	void CallBack_SelectButton()
	{	
		// Does nothing while the button is gray, so the upgrade box opens only after a pick was
		// made or restored.
		if (m_SelectButton.IsGray()==true) return;

		PopupBox.GetInstance().SetUpgradeBox();
	}

	void CallBack_CloseButton()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22); 
		// Removes the popup numbered one above this one, then this popup, using the same number
		// that Start turned into the panel depth.
		PopupBox.GetInstance().DeletePopup(int.Parse(name)+1);
		PopupBox.GetInstance().DeletePopup(int.Parse(name));
		
	}
	
	public void SortSound()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF09);
	}
	
	/// <summary>
	/// Reads the chosen label from m_UIPopupList, finds its index among the same 6 labels used in
	/// Start and applies that sort. If the text matches none of them, both sort indices keep their
	/// values.
	/// </summary>
	public void SelectSortType()
	{
		// 팝업 초기화
		if(m_bPage)
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);
		// The first call is silent; every later call plays a sound first.
		m_bPage = true;
		
		string[] sortLabels = m_BpText.GetStringArrayWithKey("TeamManagerment_text47_1", 6);

		for(int i=0; i<6; ++i)
		{
			if(sortLabels[i] == m_UIPopupList.value)
			{
				m_nBeforeSortType		= m_nSelectSortType;
				select_Pos = m_nSelectSortType = i;
				break;
			}
		}
		
		// Both lists are sorted by sortGrade1 on every call, and setSortPlayer then sorts them
		// again in the chosen order.
		TeamData.GetInstance().m_HaveList[(int)PLAYERTYPE.Batter].Sort(TeamData.sortGrade1);
		TeamData.GetInstance().m_HaveList[(int)PLAYERTYPE.Pitcher].Sort(TeamData.sortGrade1);
		
		setSortPlayer();
	}
	
	/// <summary>
	/// Sorts both owned lists for the chosen type, then rebuilds the owned scroll lists of tabs
	/// already built, which also clears their ring entries. The two grade sorts always go the same
	/// way, while the others toggle through setSortFunc; -1 matches no case, leaving only the grade
	/// sort from SelectSortType.
	/// </summary>
	private void setSortPlayer()
	{
		switch((ESortType)m_nSelectSortType)
		{
			case ESortType.Sort_Grade:
				TeamData.GetInstance().m_HaveList[(int)PLAYERTYPE.Batter].Sort(TeamData.sortGrade1);
				TeamData.GetInstance().m_HaveList[(int)PLAYERTYPE.Pitcher].Sort(TeamData.sortGrade1);
			break;
			case ESortType.Sort_GradeOrder:
				TeamData.GetInstance().m_HaveList[(int)PLAYERTYPE.Batter].Sort(TeamData.sortGrade2);
				TeamData.GetInstance().m_HaveList[(int)PLAYERTYPE.Pitcher].Sort(TeamData.sortGrade2);
			break;
			case ESortType.Sort_Team:
				setSortFunc(TeamData.sortTeam, TeamData.sortTeamReverse);
			break;
			case ESortType.Sort_Position:
				setSortFunc(TeamData.sortPosition, TeamData.sortPositionReverse);
			break;
			case ESortType.Sort_Year:
				setSortFunc(TeamData.sortYear, TeamData.sortYearReverse);
			break;
			case ESortType.Sort_Level:
				setSortFunc(TeamData.sortLevel, TeamData.sortLevelReverse);
			break;
		}
		
		if (m_bTabOpen[(int)PLAYERTYPE.Batter])
		{
			Init_HaveBatter();
		}
		if (m_bTabOpen[(int)PLAYERTYPE.Pitcher])
		{
			Init_HavePitcher();
		}
	}
	
	/// <summary>sort setFunc
	/// </summary>
	private void setSortFunc(System.Comparison<TeamData.stTeamHaveList> comparer, System.Comparison<TeamData.stTeamHaveList> reverse)
	{
		// Choosing the same sort twice in a row reverses it and sets m_nSelectSortType to -1, so a
		// third choice counts as new: Team picked after Grade sorts forward, Team again sorts in
		// reverse, and Team a third time sorts forward again.
		if(m_nBeforeSortType == m_nSelectSortType)
		{
			TeamData.GetInstance().m_HaveList[(int)PLAYERTYPE.Batter].Sort(reverse);
			TeamData.GetInstance().m_HaveList[(int)PLAYERTYPE.Pitcher].Sort(reverse);
			m_nSelectSortType = -1;
		}
		else
		{
			TeamData.GetInstance().m_HaveList[(int)PLAYERTYPE.Batter].Sort(comparer);
			TeamData.GetInstance().m_HaveList[(int)PLAYERTYPE.Pitcher].Sort(comparer);
		}
	}
	
	public void CallBackShop()
	{
		// Leaves for the shop: shows the indicator, closes this popup and the one above it as the
		// close button does, clears the pending enchant pick and flags MenuDirector for the shop
		// page before the view changes.
		Indicator.GetInstance().Active();
		PopupBox.GetInstance().DeletePopup(int.Parse(name)+1);
		PopupBox.GetInstance().DeletePopup(int.Parse(name));
		m_Card_Util.m_stEnchantData.Clear();
		Director.MenuDirector.GetInstance().m_bShopPage = true;
		Director.MenuDirector.GetInstance().m_nShopStart[1] = 0;
		UIManager.ViewManager.GetInstance ().ChangeView (UIManager.eMANU.SHOP);
	}
}
