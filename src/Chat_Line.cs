/*
 * Builds one row of a chat list from a csChatData entry held by Chat_Manager, choosing one of four
 * boxes by message type and filling it with a nickname, icon sprites and text. Initialize picks
 * and activates the box, then CreateName runs, then one of the type-specific Create* methods. A
 * running width, passed by ref, places each following widget just right of the previous one.
 * CreateNormalText2 splits chat text on "@" plus six-digit tokens into plain text pieces and
 * card-link buttons, instantiated from asset prefabs. ResetChatLine destroys those pieces and
 * hides the boxes so the row can be filled again.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;

/// <summary>
/// One chat message as stored in Chat_Manager's list; Chat_Line copies one of these into m_ChatData
/// and reads every field from that copy.
/// </summary>
public struct  csChatData
{
        public eCHAT_TYPE    m_eType;

	public       long               m_KakaoID;

	public       string       m_strNickName;
	public       string       m_strText;

	public     eCHAT_GAINPLACE   m_eGainGet;
	public   eCHAT_GETITEM			  m_eplayertype;  // 선수 타입
	public 	int        m_cardindex;	// 카드 타입 고유 RDT
	public 	int        m_ecardLevel; // 카드 레벨
       public    int                  m_nIndex;
       public     int                 m_UserGrade;
       public     int                 m_HonorGrade;

       /// <summary>
       /// Resets to defaults of NORMAL_CHAT, SHOOP gain place and BATTER item type, with empty
       /// strings and zeroed numbers.
       /// </summary>
       public  void  Clear()
       {
              m_eType   = eCHAT_TYPE.NORMAL_CHAT;

	m_KakaoID = 0;

	m_strNickName = string.Empty;
	m_strText = string.Empty;

	m_eGainGet  = eCHAT_GAINPLACE.SHOOP;
	m_eplayertype  = eCHAT_GETITEM.BATTER;

	m_cardindex = 0;

	m_ecardLevel = 0;
              m_nIndex   = 0;

              m_UserGrade = 0;
              m_HonorGrade = 0;
       }
}

/// <summary>
/// One piece of a split chat message: a plain text run, or a resolved card link whose type field
/// holds an eCHAT_GETITEM cast to int.
/// </summary>
public struct  csChatLineData
{
	public  string  text;
	public  string  data;
	public  int     type;
	public  int     grade;
	public  int     upgrade;
	/// <summary>
	/// Holds the card index for a card link; CreateNormalText2 treats value &gt; 0 as a link and
	/// anything else, including the default -1, as plain text.
	/// </summary>
	public  int     value;

	public  void  Clear()
	{
		text = string.Empty;
		data = string.Empty;
		type = -1;
		grade = -1;
		upgrade = 0;
		value = -1;
	}

	/// <summary>
	/// Only text is required; the other arguments default to the plain-text values, so Make(text)
	/// yields a non-link piece.
	/// </summary>
	public  static  csChatLineData  Make( string  text, string  data = null, int  type = -1, int  grade = -1, int  upgrade = 0, int  value = -1)
	{
		csChatLineData  line;

		line.text = text;
		line.data = data;
		line.type = type;
		line.grade = grade;
		line.upgrade = upgrade;
		line.value = value;

		return	line;
	}
}


/// <summary>
/// Component on a chat row prefab; Initialize(nIndex) fills it from entry nIndex of Chat_Manager's
/// list, and ResetChatLine clears it for reuse.
/// </summary>
public class Chat_Line : MonoBehaviour
{
       public GameObject        notify_box;
	public GameObject        talk_box;
	public GameObject			item_box;
	public GameObject			boast_box;

       public GameObject       club_notify_box;
       public GameObject       club_talk_box;

	/// <summary>
	/// Copy of the displayed entry; every Create* method and both click handlers read this copy.
	/// </summary>
	private csChatData   m_ChatData;

	public UITexture[] icon;

       /// <summary>
       /// Prefab instances created by CreateNormalText2; this row owns them and ResetChatLine
       /// destroys them.
       /// </summary>
       private List<GameObject> chat_obj = new List<GameObject>();
	/// <summary>
	/// Written as a side effect of GetCardString and read right after it by CreateViewCardText.
	/// </summary>
	private string btn_spritename;

	/// <summary>
	/// An out-of-range index leaves the row untouched; otherwise the box is chosen, the name drawn,
	/// then the body drawn by type.
	/// </summary>
	public  void  Initialize( int  nIndex)
	{
              List<csChatData>  listData = Chat_Manager.GetInstance().GetListData();

              if( nIndex >= listData.Count)
                     return;

              float      chat_width = 0f;

              m_ChatData.Clear();
              m_ChatData = listData[ nIndex];

              // GetActiveObject must run first because CreateName needs the box; CreateName must
              // run before the body so chat_width already includes the name width when the body is
              // placed.
              GameObject  activeobj = GetActiveObject( m_ChatData.m_eType);

              CreateName( activeobj, ref chat_width);

              switch( m_ChatData.m_eType)
              {
                     case eCHAT_TYPE.NORMAL_NOTICE:
                     case eCHAT_TYPE.SYSTEM_NOTICE:
                     case eCHAT_TYPE.TIP_NOTICE:
                     case eCHAT_TYPE.PVP_NOTICE:
                            CreateSysNoticeText( activeobj, m_ChatData.m_eType, ref chat_width);
                            break;

                     case eCHAT_TYPE.NORMAL_CHAT:
                     case eCHAT_TYPE.PVP_CHAT:
                            CreateNormalText2( activeobj, ref chat_width);
                            break;

                     case eCHAT_TYPE.GET_NOTICE:
                     case eCHAT_TYPE.BOAST_PLAYER:
                     case eCHAT_TYPE.BOAST_PLAYER_LVMAX:
                            CreateViewCardText( activeobj, ref chat_width, m_ChatData);
                            break;

                     case eCHAT_TYPE.BOAST_CHAT:
                            CreateBoastText( activeobj, ref chat_width, m_ChatData.m_eType);
                            break;
              }
	}

	/// <summary>
	/// Destroys every instance in chat_obj, skipping null entries, then empties the list and hides
	/// the four main boxes before the row is reused.
	/// </summary>
	public  void  ResetChatLine()
	{
              for( int i = 0; i < chat_obj.Count; ++i)
              {
                     if( chat_obj[i] != null)
                            GameObject.Destroy( chat_obj[i]);
              }

              chat_obj.Clear();

		notify_box.SetActive( false);
		talk_box.SetActive( false);
		item_box.SetActive( false);
		boast_box.SetActive( false);
	}

	/// <summary>
	/// Maps a chat type to its box and activates it; a type not listed here returns null, and
	/// Initialize's switch has no case for it either, so only CreateName runs, and it returns at
	/// once.
	/// </summary>
	private GameObject  GetActiveObject( eCHAT_TYPE  _type)
	{
		GameObject  actobj = null;

		switch( _type)
              {
                     case eCHAT_TYPE.NORMAL_NOTICE:
                     case eCHAT_TYPE.SYSTEM_NOTICE:
                     case eCHAT_TYPE.TIP_NOTICE:
                     case eCHAT_TYPE.PVP_NOTICE:
                            actobj = notify_box;
                            break;

                     case eCHAT_TYPE.NORMAL_CHAT:
                     case eCHAT_TYPE.PVP_CHAT:
                            actobj = talk_box;
                            break;

                     case eCHAT_TYPE.BOAST_CHAT:
                            actobj = boast_box;
                            break;

                     case eCHAT_TYPE.GET_NOTICE:
                     case eCHAT_TYPE.BOAST_PLAYER:
                     case eCHAT_TYPE.BOAST_PLAYER_LVMAX:
                            actobj = item_box;
                            break;
              }

		if( actobj != null)
			actobj.SetActive( true);

		return	actobj;
	}

	/// <summary>
	/// Draws the sender name and grade sprites; an empty nickname returns early, so chat_width
	/// stays 0 and the body starts at the box's left edge.
	/// </summary>
	private  void  CreateName( GameObject  activeobj, ref float  fChatWidth)
       {
              if( activeobj == null)
                     return;

              if( m_ChatData.m_strNickName == string.Empty)
                     return;

              string     name = m_ChatData.m_strNickName;

              bool       mine = IsMyName();
              string   color = "FFFFFF";

              // GET_NOTICE is checked first, so its name keeps the D2FF00 colour even when the
              // sender is the local player, and no suffix is added.
              if( m_ChatData.m_eType == eCHAT_TYPE.GET_NOTICE)
              {
                     color = "D2FF00";
              }
              else if( mine)
              {
                     color = "FEE06E";
                     name = m_ChatData.m_strNickName + BpTextResourceManager.GetInstance().GetStringWithKey( "Char_Line_text0");
              }

              // Wraps the name in NGUI colour markup: "abc" from the local player becomes
              // "[FEE06E]abc<suffix>[-]".
              name = string.Format( "[{0}]{1}[-]", color, name);

              UILabel          nick  = ObjectTools.findChild<UILabel>( activeobj, "00_nick_label", true);
              UIButton        button = ObjectTools.findChild<UIButton>( activeobj, "00_nick_btn", true);
              UISprite    nick_line  = ObjectTools.findChild<UISprite>( activeobj, "01_nick_line", true);
              UISprite        user     = ObjectTools.findChild<UISprite>( activeobj, "User", true);
              UISprite        honor   = ObjectTools.findChild<UISprite>( activeobj, "Honor", true);

              // For card and boast lines the coloured name is inserted into a localized template;
              // normal chats and notices show the name alone.
              if( m_ChatData.m_eType == eCHAT_TYPE.GET_NOTICE || m_ChatData.m_eType == eCHAT_TYPE.BOAST_PLAYER ||
                     m_ChatData.m_eType == eCHAT_TYPE.BOAST_CHAT || m_ChatData.m_eType == eCHAT_TYPE.BOAST_PLAYER_LVMAX)
              {
                     if( nick != null)
                            nick.text = BpTextResourceManager.GetInstance().GetStringWithKey( "Char_Line_text1", name);
              }
              else
              {
                     if( nick != null)
                            nick.text = name;
              }

              if( nick_line != null)
                     nick_line.width = nick.width;

              if( nick != null && button != null)
              {
                     NGUITools.AddWidgetCollider( button.gameObject);
	      
		// Width taken by the name is the label width plus the button's x offset plus a 2-unit gap;
		// a 100-wide label with the button at x 10 adds 112.
		float  width = nick.width + button.transform.localPosition.x + 2.0f;
		fChatWidth += width;
              }

              // Grades are 0-based in data and 1-based with two digits in sprite names: grade 0
              // becomes "PlayerGrade_01" and grade 9 becomes "HonorGrade_10".
              if( user != null)
			user.spriteName = string.Format( "PlayerGrade_{0:00}", m_ChatData.m_UserGrade+1);

              if( honor != null)
			honor.spriteName = string.Format( "HonorGrade_{0:00}", m_ChatData.m_HonorGrade+1);
	}

	/// <summary>
	/// Sets the icon from the notice type and shows the raw message text; the first UILabel and
	/// UISprite under the box are used.
	/// </summary>
	private  void	 CreateSysNoticeText( GameObject  obj, eCHAT_TYPE  _type, ref float  fChatWidth)
	{
		UILabel  label = obj.GetComponentInChildren<UILabel>();
		UISprite  msg = obj.GetComponentInChildren<UISprite>();

		msg.spriteName = Get_AlertSpriteName( _type);
		label.text = m_ChatData.m_strText;

              if( _type == eCHAT_TYPE.PVP_NOTICE)
              {
                     label.color = new Color( 1f, 1f, 1f);
              }
	}

	/// <summary>
	/// NORMAL_NOTICE, GET_NOTICE and BOAST_PLAYER_LVMAX share the info icon; any type not listed,
	/// such as NORMAL_CHAT, falls to "chat_icon".
	/// </summary>
	private	 string  Get_AlertSpriteName( eCHAT_TYPE  _type)
	{
		string	spritename = string.Empty;

              if( _type == eCHAT_TYPE.NORMAL_NOTICE || _type == eCHAT_TYPE.GET_NOTICE || _type == eCHAT_TYPE.BOAST_PLAYER_LVMAX)
			spritename = "chat_icon_info";
              else if( _type == eCHAT_TYPE.SYSTEM_NOTICE)
			spritename = "chat_icon_notice";
              else if( _type == eCHAT_TYPE.BOAST_CHAT || _type == eCHAT_TYPE.BOAST_PLAYER)
			spritename = "chat_icon_boast";
              else if( _type == eCHAT_TYPE.TIP_NOTICE)
			spritename = "chat_icon_tip";
		else
			spritename = "chat_icon";

		return	spritename;
	}

	/// <summary>
	/// Lays out, left to right from the name, a lead label, a card button and a trailing label,
	/// adding each width to fChatWidth.
	/// </summary>
	private  void	 CreateViewCardText( GameObject  obj, ref float  fChatWidth, csChatData  data)
	{
		UISprite	alert = ObjectTools.findChild( obj, "00_alert_sprite").GetComponent<UISprite>();
		alert.spriteName = Get_AlertSpriteName( data.m_eType);

		UILabel	label = ObjectTools.findChild( obj, "02_get_label").GetComponent<UILabel>();

		// The lead label starts where the name ended.
		label.transform.localPosition = new Vector3( fChatWidth, label.transform.localPosition.y, label.transform.localPosition.z);

              // 대만일때는 하드코딩
              if( Game_Setting.Get_Local() == "tw")
              {
                     // For the "tw" locale the two labels swap roles: the boast or max-level text
                     // goes first and the gain place goes after the card; other locales reverse
                     // this.
                     if( data.m_eType == eCHAT_TYPE.BOAST_PLAYER)
                            label.text = BpTextResourceManager.GetInstance().GetStringWithKey( "chat_cardboast_text1");
                     else if( data.m_eType == eCHAT_TYPE.BOAST_PLAYER_LVMAX)
                            label.text = BpTextResourceManager.GetInstance().GetStringWithKey( "chat_maxlevel_text1", data.m_ecardLevel);
                     else
                            label.text = BpTextResourceManager.GetInstance().GetStringWithKey( "Chat_Mini_label0");
              }
              else
              {
                     label.text = GetGainString( m_ChatData);
              }

		// The card button starts right after the lead label.
		fChatWidth += label.width;

		UIButton	image = ObjectTools.findChild( obj, "03_getitem_btn").GetComponent<UIButton>();
		image.transform.localPosition = new Vector3( fChatWidth, image.transform.localPosition.y, image.transform.localPosition.z);

		label = ObjectTools.findChild( obj, "00_item_name").GetComponent<UILabel>();
		label.transform.localPosition = new Vector3( label.transform.localPosition.x, label.transform.localPosition.y, label.transform.localPosition.z - 0.1f);
		// GetCardString sets btn_spritename as a side effect, so it must run before the button
		// sprite is assigned on the next line.
		label.text = GetCardString( m_ChatData);
		image.normalSprite = btn_spritename;

		// The card button's advance is the width of its BoxCollider, not of its label.
		fChatWidth += image.GetComponent<BoxCollider>().size.x;

		// The trailing label starts after the button.
		label = ObjectTools.findChild( obj, "04_sub_label").GetComponent<UILabel>();
		label.transform.localPosition = new Vector3( fChatWidth, label.transform.localPosition.y, label.transform.localPosition.z);

              // 대만일때는 하드코딩
              if( Game_Setting.Get_Local() == "tw")
              {
                     label.text = GetGainString( m_ChatData);
              }
              else
              {
                     // BOAST_PLAYER_LVMAX passes the card level into its template; GET_NOTICE and
                     // any other type use the generic key.
                     if( data.m_eType == eCHAT_TYPE.BOAST_PLAYER)
                            label.text = BpTextResourceManager.GetInstance().GetStringWithKey( "chat_cardboast_text1");
                     else if( data.m_eType == eCHAT_TYPE.BOAST_PLAYER_LVMAX)
                            label.text = BpTextResourceManager.GetInstance().GetStringWithKey( "chat_maxlevel_text1", data.m_ecardLevel);
                     else
                            label.text = BpTextResourceManager.GetInstance().GetStringWithKey( "Chat_Mini_label0");
              }
	}

	/// <summary>
	/// Boast lines show only the icon, resized to its native size, and the raw message text placed
	/// right after the name.
	/// </summary>
	private  void	 CreateBoastText( GameObject  obj, ref float  fChatWidth, eCHAT_TYPE  _type)
	{
		UISprite	alert = ObjectTools.findChild( obj, "00_alert_sprite").GetComponent<UISprite>();
		alert.spriteName = Get_AlertSpriteName( _type);
		alert.MakePixelPerfect();

		UILabel	label = ObjectTools.findChild( obj, "04_sub_label").GetComponent<UILabel>();
		label.transform.localPosition = new Vector3( fChatWidth, label.transform.localPosition.y, label.transform.localPosition.z);
		label.text = m_ChatData.m_strText;
	}

	/// <summary>
	/// Draws a chat message in which each "@" plus six-digit token may become a clickable card
	/// button, laying out pieces left to right.
	/// </summary>
	private  void	 CreateNormalText2( GameObject  obj, ref float  fChatWidth)
	{
		UILabel	label = ObjectTools.findChild( obj, "02_sub_label").GetComponent<UILabel>();

		label.transform.localPosition = new Vector3( fChatWidth, label.transform.localPosition.y, label.transform.localPosition.z);
		// A localized lead-in label is placed after the name, and its width pushes the first
		// message piece further right.
		label.text = BpTextResourceManager.GetInstance().GetStringWithKey( "Char_Line_text2", string.Empty);

		fChatWidth += label.width;

		// Leading and trailing whitespace is trimmed before matching, so match indices refer to
		// the trimmed text.
		string  text = string.Copy( m_ChatData.m_strText.Trim());

		int  startIndex	  = 0;
		int  valuecount = 0;

		List< csChatLineData >	 text_list = new List<csChatLineData>();

		// A token is "@" followed by exactly six digits; "@12345" (five digits) does not match and
		// stays plain text.
		string	pattern = @"@[0-9]{6}";
		MatchCollection  match = Regex.Matches( text, pattern);
		if( match.Count > 0)
		{
			// Text before the first token becomes its own plain piece; for "hi @201234 ok" the
			// piece "hi " is added and startIndex becomes 3.
			if( match[0].Index != 0)
			{
				text_list.Add( csChatLineData.Make( text.Substring( 0, match[0].Index)));
				startIndex += match[0].Index;
			}

			// Walks the text with startIndex, emitting either the next token or the plain run up
			// to it, until the text is consumed.
			while( startIndex < text.Length)
			{
				// Once all tokens are used, the rest becomes one plain piece; in the example,
				// after the token ends at 10, " ok" is added and the loop ends.
				if( valuecount >= match.Count)
				{
					int valuelength = text.Length - startIndex;

					text_list.Add( csChatLineData.Make( text.Substring( startIndex, valuelength)));
					startIndex += valuelength;
					break;
				}

				// At a token position the six digits are parsed and resolved; otherwise the else
				// branch emits the gap up to the next token.
				if( startIndex == match[valuecount].Index)
				{
					bool	bdatavalid = false;
					// Six digits always fit in int; "@201234" gives 201234.
					int		cardindex = int.Parse( match[valuecount].Value.Substring(1, 6));

					eCHAT_GETITEM	carddtype = eCHAT_GETITEM.EQUIP;
					string	cardname = string.Empty;
					int	cardgrade = 0;

					// The leading digit selects the table: 2 batter, 1 pitcher, 5 staff, 8 cheer.
					// 201234 / 100000 is 2, so the batter table is used; any other leading digit,
					// including 0, leaves the token unresolved.
					if( cardindex / 100000 == 2)
					{
						Data_Base.BatterInfo  batter = Data_Base.PlayerData.GetInstance().GetBatterByIndex( cardindex);
						// The batter only counts as found when its Index differs from this fixed
						// value; the pitcher check below works the same way with its own value.
						if( batter.Index != 207363)
						{
							bdatavalid = true;
							carddtype = eCHAT_GETITEM.BATTER;
							cardname = string.Copy( batter.getPlayerName());
							cardgrade = batter.grade;
						}
					}
					else if( cardindex / 100000 == 1)
					{
						Data_Base.PitcherInfo  pitcher = Data_Base.PlayerData.GetInstance().GetPitcherByIndex( cardindex);
						if( pitcher.Index != 106668)
						{
							bdatavalid = true;
							carddtype = eCHAT_GETITEM.PITCHER;
							cardname = string.Copy( pitcher.getPlayerName());
							cardgrade = pitcher.grade;
						}
					}
					else if( cardindex / 100000 == 5)
					{
						Data_Base.StaffInfo  coach = Data_Base.PlayerData.GetInstance().GetStaffByIndex( cardindex);
						if( coach.Index != 0)
						{
							bdatavalid = true;
							carddtype = eCHAT_GETITEM.COACH;
							cardname = string.Copy( coach.player.name);
							cardgrade = coach.grade;
						}
					}
					else if( cardindex / 100000 == 8)
					{
						Data_Base.CheerInfo  cheer = Data_Base.PlayerData.GetInstance().GetCheerByIndex( cardindex);
						if( cheer.Index != 0)
						{
							bdatavalid = true;
							carddtype = eCHAT_GETITEM.CHEER;
							cardname = string.Copy( cheer.player.name);
							cardgrade = cheer.grade;
						}
					}

					// A resolved token becomes a link piece with name, raw token, type, grade and
					// the card index in value; both branches advance past the 7-character token.
					if( bdatavalid)
					{
						text_list.Add( csChatLineData.Make( cardname, match[valuecount].Value, (int)carddtype, cardgrade, 0, cardindex));
						startIndex += match[valuecount++].Length;
					}
					else
					{
						// An unresolved token keeps its raw "@nnnnnn" text and stays a plain
						// piece.
						text_list.Add( csChatLineData.Make( match[valuecount].Value));
						startIndex += match[valuecount++].Length;
					}
				}
				else
				{
                                   int	  sublength = match[valuecount].Index - startIndex;
                                   text_list.Add( csChatLineData.Make( text.Substring( startIndex, sublength)));
                                   startIndex += sublength;
				}
			}
		}
		else
		{
			text_list.Add( csChatLineData.Make( text));
		}

		// Each piece is instantiated under the box at the current width, stored in chat_obj for
		// later destruction, and its width is then added.
		for( int i=0;i<text_list.Count;++i)
		{
			GameObject	chatobj = null;
			GameObject	newobj = null;

			csChatLineData	data = text_list[i];

			// Only link pieces carry a positive value; plain text and unresolved tokens keep -1.
			if( data.value > 0)
			{
				chatobj = AssetBundleManager.GetInstance().LoadAsset_GameObject( "c_popup/chat_itemlink");
				newobj = GameObject.Instantiate( chatobj);
				newobj.transform.parent = obj.transform;
				// Pieces share the lead label's y; the two-argument Vector3 sets z to 0.
				newobj.transform.localPosition = new Vector3( fChatWidth, label.transform.localPosition.y);
				newobj.transform.localScale = Vector3.one;

				chat_obj.Add( newobj);

				Chat_ItemLinkData  itemlink = newobj.GetComponent<Chat_ItemLinkData>();
				UIButton		button = itemlink.m_Button;
				UILabel			cardname = itemlink.m_NameLabel;

				cardname.text = text_list[i].text;

				UISprite		itembtn = itemlink.m_sprBG;

				// Grade values not listed here leave the prefab's own sprite in place.
				switch( text_list[i].grade)
				{
					case 11:
						button.normalSprite = string.Copy( "chat_btn_card_2");
						itembtn.spriteName = string.Copy( "chat_btn_card_2");
						break;
					case 4:
						button.normalSprite = string.Copy( "chat_btn_card_1");
						itembtn.spriteName = string.Copy( "chat_btn_card_1");
						break;
					case 12:
						button.normalSprite = string.Copy( "chat_btn_card_3");
						itembtn.spriteName = string.Copy( "chat_btn_card_3");
						break;
					case 3:
						button.normalSprite = string.Copy( "chat_btn_card_4");
						itembtn.spriteName = string.Copy( "chat_btn_card_4");
						break;
					case 2:
						button.normalSprite = string.Copy( "chat_btn_card_6");
						itembtn.spriteName = string.Copy( "chat_btn_card_6");
						break;
					case 1:
						button.normalSprite = string.Copy( "chat_btn_card_5");
						itembtn.spriteName = string.Copy( "chat_btn_card_5");
						break;
				}

				itemlink.m_ePlayerType = (eCHAT_GETITEM)(text_list[i].type);
				itemlink.m_nCardIndex = text_list[i].value;
				itemlink.m_ecardLevel = 0;

				// Advance by the link's background sprite width.
				fChatWidth = fChatWidth + newobj.GetComponent<Chat_ItemLinkData>().m_sprBG.width;
			}
			else
			{
				chatobj = AssetBundleManager.GetInstance().LoadAsset_GameObject( "c_popup/chat_textline");
				newobj = GameObject.Instantiate( chatobj);
				newobj.transform.parent = obj.transform;
				newobj.transform.localPosition = new Vector3( fChatWidth, label.transform.localPosition.y);
				newobj.transform.localScale = Vector3.one;

				chat_obj.Add( newobj);

				UILabel          label_text = newobj.GetComponent<UILabel>();
				label_text.text = text_list[i].text;

				switch( m_ChatData.m_eType)
				{
                            case eCHAT_TYPE.NORMAL_CHAT:
                                   label_text.color = new Color( 9, 9, 9);
                                   break;
                            case eCHAT_TYPE.PVP_CHAT:
                                   label_text.color = new Color( 1f, 0.45f, 0.97f);
                                   break;
				}
		
				// Advance by the label's width after its text is set.
				fChatWidth = fChatWidth + label_text.width;
			}
		}
	}

	/// <summary>
	/// Opens another user's info from the sender name; this does nothing outside the "Menu_Main"
	/// scene.
	/// </summary>
	public  void  ClickNameButton()
	{
              if( Application.loadedLevelName != "Menu_Main")
              {
                     return;
              }

              // Clicking one's own name does nothing; this compares with UserInfo's nickname,
              // while IsMyName compares with CNetworkManager's.
              if( m_ChatData.m_strNickName == Data_Base.UserInfo.GetInstance().m_stUserInfo.strNickName)
                     return;

              // The target nickname and page are stored in the network singletons before the
              // request is issued, and the SNS index is cleared.
              Network_Web.Net_Data.GetInstance().m_strSend_OtherSnsIdx = null;
              Network_Web.Net_Data.GetInstance().m_strSend_OtherNick = m_ChatData.m_strNickName;
              Network_Web.Net_Recv.GetInstance().m_nOtherPage = 6;
              Network_Web.Net_Mgr.GetInstance().Web_Request( EnumList.eWEBCOMM.LOGIN_OTHERACCOUNTINFO);

              // After the request, the chat is paused through Chat_Manager.
              Chat_Manager.GetInstance().Set_ChatPause( true, true);
	}

	/// <summary>
	/// Shows details for this line's card from m_ChatData, not from any per-token link in a normal
	/// chat.
	/// </summary>
	public  void  ClickImageButton()
	{
              Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF11);

              if( m_ChatData.m_eplayertype == eCHAT_GETITEM.EQUIP)
              {
                     Util.PopupBox.GetInstance().SetEquipmentBox( m_ChatData.m_cardindex, false);
              }
              else
              {
                     // Builds "type,index,level" from the int value of the item type, e.g.
                     // "<type>,201234,3" for a card with index 201234 at level 3.
                     string  cardstring = string.Format( "{0},{1},{2}", ((int)m_ChatData.m_eplayertype), m_ChatData.m_cardindex, m_ChatData.m_ecardLevel);
				Util.PopupBox.GetInstance().SetPopupCardBox( EnumList.ePOPUP.PLAYERINFO, 100, 100, cardstring, m_ChatData.m_ecardLevel, null, null, false);
			}
	}

	private  void	RequestFriend()
	{
	}

	/// <summary>
	/// True only when the sender nickname equals the nickname held by CNetworkManager.
	/// </summary>
	private  bool  IsMyName()
	{
		// 내 닉네임이랑 보낸사람 닉네임이 같은지 확인해준다.
              if( m_ChatData.m_strNickName != CNetworkManager.GetInstance().Get_nickname())
                     return	false;

		return	true;
	}

	/// <summary>
	/// Maps the gain place to a localized phrase and prefixes NGUI yellow markup; NONE or an
	/// unlisted place yields just "[FFFF00]".
	/// </summary>
	private	string  GetGainString( csChatData	_data)
	{
		string  gainstr = string.Empty;

		switch( _data.m_eGainGet)
		{
			case eCHAT_GAINPLACE.SHOOP:
				gainstr = BpTextResourceManager.GetInstance().GetStringWithKey( "Char_Line_text3");
				break;
			case eCHAT_GAINPLACE.COMPOUND:
				gainstr = BpTextResourceManager.GetInstance().GetStringWithKey( "Char_Line_text4");
				break;
			case eCHAT_GAINPLACE.ITEMCARD:
				gainstr = BpTextResourceManager.GetInstance().GetStringWithKey( "Char_Line_text5");
				break;
			case eCHAT_GAINPLACE.GRADEUP:
				gainstr = BpTextResourceManager.GetInstance().GetStringWithKey( "Char_Line_text6");
				break;
			case eCHAT_GAINPLACE.EVOLUTION:
				gainstr = BpTextResourceManager.GetInstance().GetStringWithKey( "Char_Line_text7");
				break;
			case eCHAT_GAINPLACE.CARDMIXITEM:
				gainstr = BpTextResourceManager.GetInstance().GetStringWithKey( "Char_Line_text8");
				break;
			case eCHAT_GAINPLACE.SHOPEQUIP:
				gainstr = BpTextResourceManager.GetInstance().GetStringWithKey( "Char_Line_text9");
				break;
			case eCHAT_GAINPLACE.OPENEQUIP:
				gainstr = BpTextResourceManager.GetInstance().GetStringWithKey( "Char_Line_text10");
				break;
			case eCHAT_GAINPLACE.MAIL:
				gainstr = BpTextResourceManager.GetInstance().GetStringWithKey( "Char_Line_text11");
				break;
			case eCHAT_GAINPLACE.NONE:
				gainstr = string.Empty;
				break;
		}

		return	string.Format( "[FFFF00]{0}", gainstr);
	}

	/// <summary>
	/// Looks up the card name and grade by item type, stores the grade's button sprite in
	/// btn_spritename and returns the name in square brackets.
	/// </summary>
	private	string  GetCardString( csChatData _data)
	{
		string	cardname = string.Empty;
		EnumList.eCARD_GRADE cardgrade = EnumList.eCARD_GRADE.NONE;

		switch( _data.m_eplayertype)
		{
			case eCHAT_GETITEM.BATTER:
				Data_Base.BatterInfo  batter = Data_Base.PlayerData.GetInstance().GetBatterByIndex( m_ChatData.m_cardindex);
				cardname = batter.getPlayerName();
				cardgrade = (EnumList.eCARD_GRADE)batter.grade;
				break;
			case eCHAT_GETITEM.PITCHER:
				Data_Base.PitcherInfo  pitcher = Data_Base.PlayerData.GetInstance().GetPitcherByIndex( m_ChatData.m_cardindex);
				cardname = pitcher.getPlayerName();
				cardgrade = (EnumList.eCARD_GRADE)pitcher.grade;
				break;
			case eCHAT_GETITEM.COACH:
				Data_Base.StaffInfo  coach = Data_Base.PlayerData.GetInstance().GetStaffByIndex( m_ChatData.m_cardindex);

				// Staff and cheer names get a two-digit year prefix: year 2015 with name "abc"
				// gives "15 abc".
				cardname = string.Format( "{0} {1}", coach.year % 100, coach.player.name);
				cardgrade = (EnumList.eCARD_GRADE)coach.grade;
				break;
			case eCHAT_GETITEM.CHEER:
				Data_Base.CheerInfo  cheer = Data_Base.PlayerData.GetInstance().GetCheerByIndex( m_ChatData.m_cardindex);

				cardname = string.Format( "{0} {1}", cheer.year % 100, cheer.player.name);
				cardgrade = (EnumList.eCARD_GRADE)cheer.grade;
				break;
			case eCHAT_GETITEM.EQUIP:
                            // When new_equip is 1 the equipment dictionary is keyed by card index;
                            // otherwise the list is indexed by it.
                            if( Data_Base.UserInfo.GetInstance().m_stUiConcept.new_equip == 1)
                            {
                                   cardname = Data_Base.PlayerData.GetInstance().m_dicEquipTable[ m_ChatData.m_cardindex].name;
                                   cardgrade = Util.Utility.GetGrade( Data_Base.PlayerData.GetInstance().m_dicEquipTable[ m_ChatData.m_cardindex].grade);
                            }
                            else
                            {
                                   // An index beyond the list leaves the name empty and the grade
                                   // NONE, so the sprite falls to "chat_btn_card_5".
                                   if( Data_Base.PlayerData.GetInstance().m_stAllEquipList.Count > m_ChatData.m_cardindex)
                                   {
                                          Data_Base.ST_EQUIP_LIST   equipdata = Data_Base.PlayerData.GetInstance().m_stAllEquipList[ m_ChatData.m_cardindex];

                                          cardname = equipdata.strName;
			             cardgrade = (EnumList.eCARD_GRADE)equipdata.nGrade;
                                   }
                            }

                            break;
		}

		switch( cardgrade)
		{
			case EnumList.eCARD_GRADE.ELITE:
				btn_spritename = "chat_btn_card_1";
				break;
			case EnumList.eCARD_GRADE.CHANGEABLE:
			case EnumList.eCARD_GRADE.PROMOTION:
				btn_spritename = "chat_btn_card_4";
				break;
			case EnumList.eCARD_GRADE.LEGEND:
				btn_spritename = "chat_btn_card_2";
				break;
			case EnumList.eCARD_GRADE.PLATINUM:
				btn_spritename = "chat_btn_card_3";
				break;
			case EnumList.eCARD_GRADE.NONE:
			case EnumList.eCARD_GRADE.NORMAL:
				btn_spritename = "chat_btn_card_5";
				break;
			case EnumList.eCARD_GRADE.SPEACIAL:
				btn_spritename = "chat_btn_card_6";
				break;
			// Any grade value not listed maps to "chat_btn_card_4", the same sprite as CHANGEABLE
			// and PROMOTION.
			default:
				btn_spritename = "chat_btn_card_4";
				break;
		}

		// An empty name still returns "[]".
		return	string.Format( "[{0}]", cardname);
	}
}
