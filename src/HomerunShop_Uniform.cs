/*
 * Drives the uniform tab of the home-run shop: it fills a scrolling list with the shown uniforms,
 * tracks which one is selected, and drives the buy, wear and take-off buttons. Positions into
 * `Net_Data`'s `m_stHomerunUniform`, `m_stHomerunEquipmentinfo` and `m_bUniformLock` are used as
 * parallel indices, so one selection index reads all three. Selecting a slot updates the labels,
 * buttons and `MenuDirector.m_nHomerunUniform`, then asks the owner to redraw the batter through a
 * delegate. Purchases and equip toggles go out as web requests, and `UniformReflash` applies their
 * outcome to the cached equipment data and the slot icons.
 */
using Network_Web;
using System;
using UnityEngine;
using Util;

public class HomerunShop_Uniform : MonoBehaviour
{
	/// <summary>
	/// Invoked by `SetUniformSelect` and by the take-off branch of `UniformReflash`, always with
	/// `HB_MODE_PLAYER_.ME`.
	/// </summary>
	public delegate void Reflash_Batter(HB_MODE_PLAYER_ eIndex);

	/// <summary>
	/// Invoked with false after a slot is picked by hand and with true after a purchase completes.
	/// </summary>
	public delegate void Reflash_PowCon(bool bCardChange);

	public GameObject m_PreviewEquip;

	public UILabel m_UniformTitle;

	public UILabel m_UniformExplain;

	public UILabel m_UniformLock;

	/// <summary>
	/// Pool of five slot objects that the list callback fills in turn, wrapping from index 4 back
	/// to 0. Slots stay null until that many items have been bound.
	/// </summary>
	private GameObject[] m_UniformObj = new GameObject[5];

	/// <summary>
	/// Lock flag per shown uniform, sized by how many entries have `nShowValue` above zero. Only
	/// slots the player does not own get their flag written, so owned entries keep false.
	/// </summary>
	private bool[] m_bUniformLock;

	public UIDraggablePanel2 m_ScrollUniform;

	public GameObject m_BtnBuy;

	public GameObject m_BtnHave;

	public GameObject m_LockCover;

	/// <summary>
	/// Set at the start of `InitUniform` so `Start` and `SetTepInit` build the list only once.
	/// </summary>
	private bool m_bInitialize;

	/// <summary>
	/// Two button captions: entry 0 is shown for an owned uniform that is not worn, and entry 1 for
	/// the worn one.
	/// </summary>
	private string[] m_strUniform = BpTextResourceManager.GetInstance().GetStringArrayWithKey("ui_itemTab_text1_1", 2);

	/// <summary>
	/// Selection position captured when a buy or equip request is sent; `UniformReflash` applies
	/// the server result to this position.
	/// </summary>
	private int m_nBuyUniformIndex;

	/// <summary>
	/// Off-screen clone of the chosen slot; its "card" child is handed to the purchase popups as
	/// the icon. It is destroyed on replacement and in `OnDestroy`.
	/// </summary>
	private GameObject m_pSelectUniform;

	/// <summary>
	/// Last position picked through `SetUniformSelect`; both wear/buy handlers act on it.
	/// </summary>
	private int m_nSelect;

	private HomerunShop_Uniform.Reflash_Batter m_ReflashBatter;

	private HomerunShop_Uniform.Reflash_PowCon m_ReflashPowCon;

	public void SetReflashBatter_Delegate(HomerunShop_Uniform.Reflash_Batter _delegate)
	{
		this.m_ReflashBatter = _delegate;
	}

	public void SetReflashPowCon_Delegate(HomerunShop_Uniform.Reflash_PowCon _delegate)
	{
		this.m_ReflashPowCon = _delegate;
	}

	/// <summary>
	/// Skips building when `SetTepInit` has already built the list before this component started.
	/// </summary>
	private void Start()
	{
		if (!this.m_bInitialize)
		{
			this.InitUniform();
		}
	}

	private void OnDestroy()
	{
		if (this.m_pSelectUniform != null)
		{
			UnityEngine.Object.Destroy(this.m_pSelectUniform);
		}
	}

	private void Update()
	{
	}

	/// <summary>
	/// Hides the equip preview.
	/// </summary>
	public void Initialize()
	{
		this.SetPreviewFlag(false);
	}

	public void ReInit()
	{
	}

	/// <summary>
	/// Builds the list once. The delegate set through `SetReflashBatter_Delegate` must already be
	/// assigned, because selecting an installed uniform here invokes it without a null check.
	/// </summary>
	private void InitUniform()
	{
		this.m_bInitialize = true;
		int idx = 0;
		int nCount = 0;
		int nWearIdx = 0;
		int nShowCount = 0;
		// Counts the entries flagged for display; this count becomes both the lock array size and
		// the number of rows in the list.
		for (idx = 0; idx < Net_Data.GetInstance().m_stHomerunUniform.Count; idx++)
		{
			if (Net_Data.GetInstance().m_stHomerunUniform[idx].nShowValue > 0)
			{
				nShowCount++;
			}
		}
		this.m_bUniformLock = new bool[nShowCount];
		for (idx = 0; idx < 5; idx++)
		{
			this.m_UniformObj[idx] = null;
		}
		// Finds the first installed entry in the equipment info and selects it with no slot
		// object, so no highlight or clone is made yet.
		for (idx = 0; idx < Net_Data.GetInstance().m_UniformCount; idx++)
		{
			if (Net_Data.GetInstance().m_stHomerunEquipmentinfo[idx].iInstall == 1)
			{
				this.SetUniformSelect(idx, null);
				break;
			}
		}
		if (this.m_ScrollUniform.TemplatePrefab == null)
		{
			this.m_ScrollUniform.TemplatePrefab = AssetBundleManager.GetInstance().LoadAsset_GameObject("m_popup/UniformSlot_Battle");
		}
		// The grid is shifted and its cell width reduced to 90 percent. This runs only once per
		// component, so the shrink does not compound.
		this.m_ScrollUniform.GetComponentInChildren<UIGrid>().transform.localPosition = new Vector3(-60f, 8f, 0f);
		this.m_ScrollUniform.GetComponentInChildren<UIGrid>().cellWidth = this.m_ScrollUniform.GetComponentInChildren<UIGrid>().cellWidth * 0.9f;
		// The callback runs for each row the panel binds. The row index is used directly as a
		// position in `m_stHomerunUniform` and as the lock-array index.
		this.m_ScrollUniform.Init(nShowCount, delegate(UIListItem item, int index)
		{
			GameObject target = item.Target;
			// The four-digit name is how clicks map back to a position, for example index 7
			// becomes "clip_0007", and `Substring(5, 4)` recovers "0007".
			target.transform.name = string.Format("clip_{0:D4}", index);
			target.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
			target.transform.localPosition = new Vector3(0f, 0f, 0f);
			int nItemIdx = index;
			this.m_UniformObj[nCount] = target;
			// IDs are compared after subtracting 30000. For example, an `nIndex` of 30012 matches
			// a current uniform value of 12 and also selects the sprite "dress_12".
			if (Director.MenuDirector.GetInstance().m_nHomerunUniform == Net_Data.GetInstance().m_stHomerunUniform[index].nIndex - 30000)
			{
				ObjectTools.findChild(target, "uniform_cover1", true).SetActive(true);
			}
			else
			{
				ObjectTools.findChild(target, "uniform_cover1", true).SetActive(false);
			}
			// Routes the card button's messages to this component.
			ObjectTools.findChild<UIButtonMessage>(target, "card", true).target = base.gameObject;
			ObjectTools.findChild<UISprite>(target, "card_s", true).spriteName = string.Format("dress_{0:D2}", Net_Data.GetInstance().m_stHomerunUniform[index].nIndex - 30000);
			ObjectTools.findChild<UILabel>(target, "card_t", true).text = Net_Data.GetInstance().m_stHomerunUniform[nItemIdx].strName;
			// Looks for an equipment record with the same item ID; a match means the player owns
			// this uniform.
			nWearIdx = -1;
			for (int i = 0; i < Net_Data.GetInstance().m_UniformCount; i++)
			{
				if (Net_Data.GetInstance().m_stHomerunEquipmentinfo[i].iIndex == Net_Data.GetInstance().m_stHomerunUniform[nItemIdx].nIndex)
				{
					nWearIdx = i;
					break;
				}
			}
			// Owned uniforms hide the lock sprite and show the check mark only when installed.
			// Unowned ones show the lock sprite according to the unlock condition.
			if (nWearIdx >= 0 && Net_Data.GetInstance().m_stHomerunEquipmentinfo != null)
			{
				ObjectTools.findChild(target, "Sprite", true).SetActive(false);
				if (Net_Data.GetInstance().m_stHomerunEquipmentinfo[nWearIdx].iInstall == 1)
				{
					ObjectTools.findChild(target, "check", true).SetActive(true);
				}
				else
				{
					ObjectTools.findChild(target, "check", true).SetActive(false);
				}
			}
			else
			{
				bool bLocked = this.IsUniformLockCheck(index);
				ObjectTools.findChild(target, "Sprite", true).SetActive(bLocked);
				this.m_bUniformLock[index] = bLocked;
				ObjectTools.findChild(target, "check", true).SetActive(false);
			}
			nCount++;
			if (nCount > 4)
			{
				nCount = 0;
			}
		}, 1f);
	}

	/// <summary>
	/// Refreshes the detail panel for list position `nSel`, or clears it when `nSel` is -1. It then
	/// updates the buttons, stores the chosen uniform in `MenuDirector`, and fires the batter
	/// refresh delegate.
	/// </summary>
	public void SetUniformSelect(int nSel, GameObject obj)
	{
		if (nSel == -1)
		{
			this.m_UniformTitle.text = string.Empty;
			this.m_UniformExplain.text = string.Empty;
			this.m_UniformLock.text = string.Empty;
			if (obj != null)
			{
				ObjectTools.findChild(obj, "uniform_cover1", true).SetActive(false);
			}
		}
		else
		{
			string[] szValueText = BpTextResourceManager.GetInstance().GetStringArrayWithKey("ui_itemTab_text2_1", 10);
			string szColor = string.Empty;
			// Clears the highlight on every pooled slot before marking the new one, so at most one
			// shown slot is highlighted.
			for (int i = 0; i < 5; i++)
			{
				if (this.m_UniformObj[i] != null)
				{
					ObjectTools.findChild(this.m_UniformObj[i], "uniform_cover1", true).SetActive(false);
				}
			}
			if (obj != null)
			{
				ObjectTools.findChild(obj, "uniform_cover1", true).SetActive(true);
				this.SetSelectUniform(obj);
			}
			// The title and description come from the uniform whose ID matches the equipment
			// record at `nSel`. When none matches, the uniform at the same position is used
			// instead.
			bool bFound = false;
			for (int j = 0; j < Net_Data.GetInstance().m_stHomerunUniform.Count; j++)
			{
				if (Net_Data.GetInstance().m_stHomerunEquipmentinfo[nSel].iIndex == Net_Data.GetInstance().m_stHomerunUniform[j].nIndex)
				{
					this.m_UniformTitle.text = Net_Data.GetInstance().m_stHomerunUniform[j].strName;
					this.m_UniformExplain.text = Net_Data.GetInstance().m_stHomerunUniform[j].strDesc;
					bFound = true;
					break;
				}
			}
			if (!bFound)
			{
				this.m_UniformTitle.text = Net_Data.GetInstance().m_stHomerunUniform[nSel].strName;
				this.m_UniformExplain.text = Net_Data.GetInstance().m_stHomerunUniform[nSel].strDesc;
			}
			// The lock line is colored red for a locked uniform and green otherwise.
			if (this.m_bUniformLock[nSel])
			{
				szColor = "[ff0000]";
			}
			else
			{
				szColor = "[00ff00]";
			}
			this.m_UniformLock.text = this.getUniformLockText(nSel, szColor, szValueText);
		}
		// A positive `iIndex` in the equipment record means the uniform is owned, so the Have
		// button replaces Buy. An installed one hides the preview and shows the worn caption.
		if (nSel >= 0 && nSel < Net_Data.GetInstance().m_stHomerunEquipmentinfo.Length && Net_Data.GetInstance().m_stHomerunEquipmentinfo[nSel].iIndex > 0)
		{
			this.m_BtnHave.SetActive(true);
			this.m_BtnBuy.SetActive(false);
			if (Net_Data.GetInstance().m_stHomerunEquipmentinfo[nSel].iInstall == 1)
			{
				this.m_PreviewEquip.SetActive(false);
				ObjectTools.findChild<UISprite>(this.m_BtnHave, "have", true).spriteName = "common_jam_btn6";
				ObjectTools.findChild<UISprite>(this.m_BtnHave, "have", true).MakePixelPerfect();
				ObjectTools.findChild<UILabel>(this.m_BtnHave, "wear", true).text = this.m_strUniform[1];
			}
			else
			{
				this.m_PreviewEquip.SetActive(true);
				ObjectTools.findChild<UISprite>(this.m_BtnHave, "have", true).spriteName = "common_jam_btn6";
				ObjectTools.findChild<UISprite>(this.m_BtnHave, "have", true).MakePixelPerfect();
				ObjectTools.findChild<UILabel>(this.m_BtnHave, "wear", true).text = this.m_strUniform[0];
			}
		}
		else if (nSel >= 0 && nSel < Net_Data.GetInstance().m_stHomerunEquipmentinfo.Length)
		{
			// Not owned: the preview and Buy button are shown with the first price type and price,
			// and the price is comma-formatted.
			this.m_PreviewEquip.SetActive(true);
			this.m_BtnHave.SetActive(false);
			this.m_BtnBuy.SetActive(true);
			if (this.m_bUniformLock[nSel])
			{
				UISprite spritePriceType = ObjectTools.findChild<UISprite>(this.m_BtnBuy, "priceType", true);
				UILabel labelPrice = ObjectTools.findChild<UILabel>(this.m_BtnBuy, "price", true);
				spritePriceType.spriteName = CB_Util.GetInstance().Get_PriceType(Net_Data.GetInstance().m_stHomerunUniform[nSel].nPriceType1);
				Net_Data.stHOMERUN_ITEM stItem = Net_Data.GetInstance().m_stHomerunUniform[nSel];
				labelPrice.text = Utility.ChangeStringCommaFormat(stItem.nPrice1.ToString());
			}
			else
			{
				UISprite spritePriceType2 = ObjectTools.findChild<UISprite>(this.m_BtnBuy, "priceType", true);
				UILabel labelPrice2 = ObjectTools.findChild<UILabel>(this.m_BtnBuy, "price", true);
				spritePriceType2.spriteName = CB_Util.GetInstance().Get_PriceType(Net_Data.GetInstance().m_stHomerunUniform[nSel].nPriceType1);
				Net_Data.stHOMERUN_ITEM stItem = Net_Data.GetInstance().m_stHomerunUniform[nSel];
				labelPrice2.text = Utility.ChangeStringCommaFormat(stItem.nPrice1.ToString());
			}
		}
		// Storing 0 for no selection; otherwise the ID minus 30000, for example 30012 gives 12.
		if (nSel == -1)
		{
			Director.MenuDirector.GetInstance().m_nHomerunUniform = 0;
		}
		else
		{
			Director.MenuDirector.GetInstance().m_nHomerunUniform = Net_Data.GetInstance().m_stHomerunUniform[nSel].nIndex - 30000;
			this.m_nSelect = nSel;
		}
		this.m_ReflashBatter(HB_MODE_PLAYER_.ME);
	}

	/// <summary>
	/// Reports a uniform as locked while its `nBuyCount` threshold exceeds the player's current
	/// value for the condition chosen by `nBuyType`. For example, type 8 with a count of 10 and a
	/// level of 7 is locked. Type 0 and unlisted types return false.
	/// </summary>
	private bool IsUniformLockCheck(int nIndex)
	{
		bool result = false;
		Net_Data.stHOMERUN_ITEM stItem = Net_Data.GetInstance().m_stHomerunUniform[nIndex];
		switch (stItem.nBuyType)
		{
		case 0:
			result = false;
			break;
		case 1:
			result = (stItem.nBuyCount > Data_Base.UserInfo.GetInstance().m_stUserInfo.nSingleCount);
			break;
		case 2:
			result = (stItem.nBuyCount > Data_Base.PennantData.GetInstance().m_stSchedule.myYear);
			break;
		case 3:
			result = (stItem.nBuyCount > Data_Base.UserInfo.GetInstance().m_stUserInfo.nSingleWin);
			break;
		case 4:
			result = (stItem.nBuyCount > Data_Base.UserInfo.GetInstance().m_stUserInfo.nBattleCount);
			break;
		case 5:
			result = (stItem.nBuyCount > Net_Data.GetInstance().m_stHomerunGameInfo.battleScore);
			break;
		case 6:
			result = (stItem.nBuyCount > Data_Base.UserInfo.GetInstance().m_stUserInfo.nHomerunCount);
			break;
		case 7:
			result = (stItem.nBuyCount > Net_Data.GetInstance().stGetUseGameModeInfo.hr_single_score);
			break;
		case 8:
			result = (stItem.nBuyCount > Data_Base.UserInfo.GetInstance().m_stUserInfo.nLevel);
			break;
		case 9:
			result = (stItem.nBuyCount > Data_Base.Database.GetInstance().DB_Update_LineUp_TotalRating(Data_Base.PlayerData.GetInstance().GetMyLeagueTeam()));
			break;
		}
		return result;
	}

	/// <summary>
	/// Builds the colored unlock-condition line for the popup and detail label. It returns an empty
	/// string when `nBuyType` is zero or negative.
	/// </summary>
	private string getUniformLockText(int nSel, string szColor, string[] szText)
	{
		if (Net_Data.GetInstance().m_stHomerunUniform[nSel].nBuyType > 0)
		{
			string szLockText = string.Empty;
			switch (Net_Data.GetInstance().m_stHomerunUniform[nSel].nBuyType)
			{
			case 0:
				szLockText = string.Empty;
				break;
			case 1:
				szLockText = BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text3", new object[]
				{
					Net_Data.GetInstance().m_stHomerunUniform[nSel].nBuyCount
				});
				break;
			case 2:
				szLockText = BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text4", new object[]
				{
					Net_Data.GetInstance().m_stHomerunUniform[nSel].nBuyCount
				});
				break;
			case 3:
				szLockText = BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text3", new object[]
				{
					Net_Data.GetInstance().m_stHomerunUniform[nSel].nBuyCount
				});
				break;
			case 4:
				szLockText = BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text3", new object[]
				{
					Net_Data.GetInstance().m_stHomerunUniform[nSel].nBuyCount
				});
				break;
			case 5:
				szLockText = BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text5", new object[]
				{
					Net_Data.GetInstance().m_stHomerunUniform[nSel].nBuyCount
				});
				break;
			case 6:
				szLockText = BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text3", new object[]
				{
					Net_Data.GetInstance().m_stHomerunUniform[nSel].nBuyCount
				});
				break;
			case 7:
				szLockText = BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text5", new object[]
				{
					Net_Data.GetInstance().m_stHomerunUniform[nSel].nBuyCount
				});
				break;
			case 8:
				szLockText = BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text6", new object[]
				{
					BpTextResourceManager.GetInstance().GetStringIndexWithKey("EQUIP_BUY_LIMIT_0", Net_Data.GetInstance().m_stHomerunUniform[nSel].nBuyCount)
				});
				break;
			case 9:
				szLockText = BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text7", new object[]
				{
					Net_Data.GetInstance().m_stHomerunUniform[nSel].nBuyCount
				});
				break;
			}
			// `szText` is indexed by the buy type itself, so types 1 through 9 fall inside the ten
			// strings the callers load.
			return BpTextResourceManager.GetInstance().GetStringWithKey("HomerunPage_text25", new object[]
			{
				szColor,
				szText[Net_Data.GetInstance().m_stHomerunUniform[nSel].nBuyType],
				szLockText
			});
		}
		return string.Empty;
	}

	/// <summary>
	/// Returns the score of the league entry whose `nIndex` equals the user's sequence number. It
	/// returns 0 when the list is null or no entry matches.
	/// </summary>
	private int GetRaderScore()
	{
		int result = 0;
		if (Net_Data.GetInstance().m_stLeagueInfo.stLeagueList != null)
		{
			for (int i = 0; i < Net_Data.GetInstance().m_stLeagueInfo.stLeagueList.Count; i++)
			{
				if (Net_Data.GetInstance().m_stLeagueInfo.stLeagueList[i].nIndex == Data_Base.UserInfo.GetInstance().m_stUserInfo.nUserSeq)
				{
					result = Net_Data.GetInstance().m_stLeagueInfo.stLeagueList[i].nScore;
					break;
				}
			}
		}
		return result;
	}

	public void SetPreviewFlag(bool bFlag)
	{
		this.m_PreviewEquip.SetActive(bFlag);
	}

	/// <summary>
	/// When no uniform is installed, it makes sure the list exists and then selects position 0 with
	/// pool slot 0.
	/// </summary>
	public void SetTepInit()
	{
		bool bInstalled = false;
		for (int i = 0; i < Net_Data.GetInstance().m_UniformCount; i++)
		{
			if (Net_Data.GetInstance().m_stHomerunEquipmentinfo[i].iInstall == 1)
			{
				bInstalled = true;
				break;
			}
		}
		if (!bInstalled)
		{
			if (!this.m_bInitialize)
			{
				this.InitUniform();
			}
			this.SetUniformSelect(0, this.m_UniformObj[0]);
		}
	}

	/// <summary>
	/// Replaces the earlier clone with a copy of `obj`, parented here at local y -5000 with unit
	/// scale. The copy serves as the popup icon source.
	/// </summary>
	private void SetSelectUniform(GameObject obj)
	{
		if (this.m_pSelectUniform != null)
		{
			UnityEngine.Object.Destroy(this.m_pSelectUniform);
		}
		Vector3 localPosition = new Vector3(0f, -5000f);
		this.m_pSelectUniform = UnityEngine.Object.Instantiate(obj);
		this.m_pSelectUniform.transform.parent = base.transform;
		this.m_pSelectUniform.transform.localPosition = localPosition;
		this.m_pSelectUniform.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// `obj` is the clicked "card" child; its parent is the "clip_NNNN" slot, whose name gives the
	/// position. Clicks are ignored while the lock cover is active.
	/// </summary>
	public void CallBackUniformSelect(GameObject obj)
	{
		if (this.m_LockCover.activeSelf)
		{
			return;
		}
		GameObject parent = obj.transform.parent.gameObject;
		int nSel = int.Parse(parent.name.Substring(5, 4));
		this.SetUniformSelect(nSel, parent);
		this.m_ReflashPowCon(false);
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_20);
	}

	/// <summary>
	/// Starts a purchase of the current selection. Index 0 of `m_nHomerunEquipBuy` receives the
	/// item ID and index 1 receives 1 when the uniform is still locked.
	/// </summary>
	public void CallBackWearAndBuy1(GameObject obj)
	{
		if (this.m_LockCover.activeSelf)
		{
			return;
		}
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
		string[] szValueText = BpTextResourceManager.GetInstance().GetStringArrayWithKey("ui_itemTab_text2_1", 10);
		string[] szPriceText = BpTextResourceManager.GetInstance().GetStringArrayWithKey("ui_itemTab_text11_1", 11);
		int nSel = this.m_nSelect;
		int[] valueTypes = new int[2];
		valueTypes[0] = Net_Data.GetInstance().m_stHomerunUniform[nSel].nValueType1;
		valueTypes[1] = Net_Data.GetInstance().m_stHomerunUniform[nSel].nValueType2;
		this.m_nBuyUniformIndex = nSel;
		Net_Data.GetInstance().m_nHomerunEquipBuy[0] = Net_Data.GetInstance().m_stHomerunUniform[nSel].nIndex;
		Net_Data.GetInstance().m_nHomerunEquipBuy[1] = (this.m_bUniformLock[nSel] ? 1 : 0);
		// Suffix listing the second stat bonus. A second value type of 0 means no such bonus, so
		// the suffix is empty.
		string item = string.Format(", {0} +{1}", szPriceText[valueTypes[1]], Net_Data.GetInstance().m_stHomerunUniform[nSel].nValue2);
		if (valueTypes[1] == 0)
		{
			item = string.Empty;
		}
		if (!this.m_bUniformLock[nSel])
		{
			// Balance minus pending virtual spending must be strictly greater than the price. For
			// example, 1000 minus 200 against a price of 800 is refused and handled by
			// `PriceChecking`. Price types other than 0, 1 and 4 skip this check.
			switch (Net_Data.GetInstance().m_stHomerunUniform[nSel].nPriceType1)
			{
			case 0:
				if (Data_Base.UserInfo.GetInstance().m_stUserInfo.nGuny - Data_Base.UserInfo.GetInstance().m_stUserInfo.nVirtualUseGuny <= Net_Data.GetInstance().m_stHomerunUniform[nSel].nPrice1)
				{
					Utility.GetInstance().PriceChecking(0);
					return;
				}
				break;
			case 1:
				if (Data_Base.UserInfo.GetInstance().m_stUserInfo.nCash - Data_Base.UserInfo.GetInstance().m_stUserInfo.nVirtualUseMagu <= Net_Data.GetInstance().m_stHomerunUniform[nSel].nPrice1)
				{
					Utility.GetInstance().PriceChecking(1);
					return;
				}
				break;
			case 4:
				if (Data_Base.UserInfo.GetInstance().m_stUserInfo.nSocialPoint - Data_Base.UserInfo.GetInstance().m_stUserInfo.nVirtualUseSocial <= Net_Data.GetInstance().m_stHomerunUniform[nSel].nPrice1)
				{
					Utility.GetInstance().PriceChecking(4);
					return;
				}
				break;
			}
			string text = BpTextResourceManager.GetInstance().GetStringWithKey("HomerunPage_text27", new object[]
			{
				Net_Data.GetInstance().m_stHomerunUniform[nSel].strName
			});
			string message = BpTextResourceManager.GetInstance().GetStringWithKey("HomerunPage_text28", new object[]
			{
				Net_Data.GetInstance().m_stHomerunUniform[nSel].strDesc,
				string.Empty,
				item
			});
			string egg = string.Empty;
			// Confirming this popup calls `UniformPopup`, which sends the purchase request.
			PopupBox.GetInstance().SetPopupBox_TypeD(BpTextResourceManager.GetInstance().GetStringWithKey("HomerunPage_text29", new object[0]), message, text, string.Empty, string.Empty, Net_Data.GetInstance().m_stHomerunUniform[nSel].nPriceType1, Net_Data.GetInstance().m_stHomerunUniform[nSel].nPrice1, egg, new PopupCtrl.SelectIconDelegate(this.UniformPopup), ObjectTools.findChild(this.m_pSelectUniform, "card", true), 0);
		}
		else
		{
			// The locked case lists the condition text, the player's current value and the
			// threshold so the buyer sees the remaining gap.
			string buyLockText = this.getUniformLockText(nSel, "[ff0000]", szValueText);
			string text = BpTextResourceManager.GetInstance().GetStringWithKey("HomerunPage_text30", new object[0]);
			string message = BpTextResourceManager.GetInstance().GetStringWithKey("HomerunPage_text31", new object[]
			{
				Net_Data.GetInstance().m_stHomerunUniform[nSel].strDesc,
				string.Empty,
				item,
				buyLockText,
				this.GetBuyLockCurrentValue(nSel),
				Net_Data.GetInstance().m_stHomerunUniform[nSel].nBuyCount.ToString()
			});
			string egg2 = string.Empty;
			// Locked uniforms are offered with the second price and type, with the current progress
			// and threshold shown in the message.
			PopupBox.GetInstance().SetPopupBox_TypeF(BpTextResourceManager.GetInstance().GetStringWithKey("HomerunPage_text32", new object[0]), message, text, string.Empty, string.Empty, Net_Data.GetInstance().m_stHomerunUniform[nSel].nPriceType2, Net_Data.GetInstance().m_stHomerunUniform[nSel].nPrice2, egg2, new PopupCtrl.SelectIconDelegate(this.UniformPopup), ObjectTools.findChild(this.m_pSelectUniform, "card", true), -1);
		}
	}

	/// <summary>
	/// Returns the player's current value for the same condition `IsUniformLockCheck` compares, as
	/// a string. It returns empty for types it does not handle.
	/// </summary>
	public string GetBuyLockCurrentValue(int nIndex)
	{
		string result = string.Empty;
		switch (Net_Data.GetInstance().m_stHomerunUniform[nIndex].nBuyType)
		{
		case 1:
			result = Data_Base.UserInfo.GetInstance().m_stUserInfo.nSingleCount.ToString();
			break;
		case 2:
			result = Data_Base.PennantData.GetInstance().m_stSchedule.myYear.ToString();
			break;
		case 3:
			result = Data_Base.UserInfo.GetInstance().m_stUserInfo.nSingleWin.ToString();
			break;
		case 4:
			result = Data_Base.UserInfo.GetInstance().m_stUserInfo.nBattleCount.ToString();
			break;
		case 5:
			result = Net_Data.GetInstance().m_stHomerunGameInfo.battleScore.ToString();
			break;
		case 6:
			result = Data_Base.UserInfo.GetInstance().m_stUserInfo.nHomerunCount.ToString();
			break;
		case 7:
			result = Net_Data.GetInstance().stGetUseGameModeInfo.hr_single_score.ToString();
			break;
		case 8:
			result = Data_Base.UserInfo.GetInstance().m_stUserInfo.nLevel.ToString();
			break;
		case 9:
			result = Data_Base.Database.GetInstance().DB_Update_LineUp_TotalRating(Data_Base.PlayerData.GetInstance().GetMyLeagueTeam()).ToString();
			break;
		}
		return result;
	}

	/// <summary>
	/// Sends an equip toggle for the current selection. `UniformReflash` later uses the stored
	/// position to decide between wearing and taking off.
	/// </summary>
	public void CallBackWearAndBuy2(GameObject obj)
	{
		if (this.m_LockCover.activeSelf)
		{
			return;
		}
		int nSel = this.m_nSelect;
		this.m_nBuyUniformIndex = nSel;
		Net_Data.GetInstance().m_nHomerunEquipBuy[0] = Net_Data.GetInstance().m_stHomerunUniform[nSel].nIndex;
		Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_HOMERUN_EQUIP);
	}

	/// <summary>
	/// Returns the pooled slot whose "clip_NNNN" name matches `nNumber`, or null when that row is
	/// not currently held in the pool.
	/// </summary>
	private GameObject GetSelectObject(int nNumber)
	{
		for (int i = 0; i < this.m_UniformObj.Length; i++)
		{
			// A slot stays null when fewer than five uniforms are shown; every made one carries a
			// "clip_NNNN" name.
			if (this.m_UniformObj[i] != null && int.Parse(this.m_UniformObj[i].transform.name.Substring(5, 4)) == nNumber)
			{
				return this.m_UniformObj[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Only result 1 from the popup triggers the purchase request.
	/// </summary>
	private void UniformPopup(int _value)
	{
		if (_value == 1)
		{
			Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_HOMERUN_EQUIPMENTBUY);
		}
	}

	/// <summary>
	/// Applies a completed buy or equip response. With a live game socket and `bNetworkCheck` true,
	/// it only relays the uniform to the battle page and returns without touching local state.
	/// </summary>
	public void UniformReflash(bool bBuy, bool bNetworkCheck = true)
	{
		if (bNetworkCheck && CNetworkManager.GetInstance().IsConnect(Network.E_SOCKETTYPE.GAME))
		{
			HomerunBattleModePage.GetInstance().SendRelayData_Uniform(bBuy, Director.MenuDirector.GetInstance().m_nHomerunUniform);
			return;
		}
		GameObject selectObject = this.GetSelectObject(this.m_nBuyUniformIndex);
		// After a purchase, the bought uniform becomes the only installed one. Its equipment
		// record is filled with the uniform's ID, type 3 and installed, and then it is reselected.
		if (bBuy)
		{
			for (int i = 0; i < Net_Data.GetInstance().m_UniformCount; i++)
			{
				if (i != this.m_nBuyUniformIndex)
				{
					Net_Data.GetInstance().m_stHomerunEquipmentinfo[i].iInstall = 0;
				}
			}
			for (int j = 0; j < this.m_UniformObj.Length; j++)
			{
				if (this.m_UniformObj[j] != null)
				{
					ObjectTools.findChild(this.m_UniformObj[j], "check", true).SetActive(false);
				}
			}
			if (selectObject != null)
			{
				ObjectTools.findChild(selectObject, "check", true).SetActive(true);
				ObjectTools.findChild(selectObject, "Sprite", true).SetActive(false);
			}
			this.m_BtnHave.GetComponent<UISprite>().spriteName = "common_jam_btn6";
			this.m_BtnHave.GetComponent<UISprite>().MakePixelPerfect();
			ObjectTools.findChild<UILabel>(this.m_BtnHave, "wear", true).text = this.m_strUniform[1];
			Net_Data.GetInstance().m_stHomerunEquipmentinfo[this.m_nBuyUniformIndex].iIndex = Net_Data.GetInstance().m_stHomerunUniform[this.m_nBuyUniformIndex].nIndex;
			Net_Data.GetInstance().m_stHomerunEquipmentinfo[this.m_nBuyUniformIndex].iType = 3;
			Net_Data.GetInstance().m_stHomerunEquipmentinfo[this.m_nBuyUniformIndex].iInstall = 1;
			// The list index is the bought index, which is also what a pooled slot's
			// "clip_NNNN" object name holds.
			this.SetUniformSelect(this.m_nBuyUniformIndex, selectObject);
			this.m_ReflashPowCon(true);
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_26);
		}
		else if (Net_Data.GetInstance().m_stHomerunEquipmentinfo[this.m_nBuyUniformIndex].iInstall == 0)
		{
			// When the target is owned but not worn, the call equips it: every other entry is
			// uninstalled and the check mark moves to this slot.
			for (int k = 0; k < Net_Data.GetInstance().m_UniformCount; k++)
			{
				if (k != this.m_nBuyUniformIndex)
				{
					Net_Data.GetInstance().m_stHomerunEquipmentinfo[k].iInstall = 0;
				}
			}
			for (int l = 0; l < this.m_UniformObj.Length; l++)
			{
				if (this.m_UniformObj[l] != null)
				{
					ObjectTools.findChild(this.m_UniformObj[l], "check", true).SetActive(false);
				}
			}
			if (selectObject != null)
			{
				ObjectTools.findChild(selectObject, "check", true).SetActive(true);
			}
			this.m_BtnHave.GetComponent<UISprite>().spriteName = "common_jam_btn6";
			this.m_BtnHave.GetComponent<UISprite>().MakePixelPerfect();
			ObjectTools.findChild<UILabel>(this.m_BtnHave, "wear", true).text = this.m_strUniform[1];
			Net_Data.GetInstance().m_stHomerunEquipmentinfo[this.m_nBuyUniformIndex].iInstall = 1;
			if (this.m_PreviewEquip.activeSelf)
			{
				this.m_PreviewEquip.SetActive(false);
			}
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_26);
		}
		else
		{
			// When the target is already worn, the call takes it off: its install flag is cleared,
			// the caption reverts, the batter is redrawn and the preview returns.
			if (selectObject != null)
			{
				ObjectTools.findChild(selectObject, "check", true).SetActive(false);
			}
			this.m_BtnHave.GetComponent<UISprite>().spriteName = "common_jam_btn6";
			this.m_BtnHave.GetComponent<UISprite>().MakePixelPerfect();
			ObjectTools.findChild<UILabel>(this.m_BtnHave, "wear", true).text = this.m_strUniform[0];
			Net_Data.GetInstance().m_stHomerunEquipmentinfo[this.m_nBuyUniformIndex].iInstall = 0;
			this.m_ReflashBatter(HB_MODE_PLAYER_.ME);
			if (!this.m_PreviewEquip.activeSelf)
			{
				this.m_PreviewEquip.SetActive(true);
			}
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_27);
		}
	}

	/// <summary>
	/// Returns the power bonus when `_pow` is true, or the contact bonus otherwise, for the uniform
	/// stored in `MenuDirector`. Stat slot 1 is checked before slot 2, and it returns 0 when
	/// neither slot has that type.
	/// </summary>
	private int GetBatterUniformValue(bool _pow)
	{
		int result = 0;
		// If no uniform ID matches, `nFind` stays 0 and the first entry is read.
		int nFind = 0;
		for (int i = 0; i < Net_Data.GetInstance().m_stHomerunUniform.Count; i++)
		{
			if (Net_Data.GetInstance().m_stHomerunUniform[i].nIndex - 30000 == Director.MenuDirector.GetInstance().m_nHomerunUniform)
			{
				nFind = i;
				break;
			}
		}
		// For example, if slot 1 is contact-up and slot 2 is power-up with a value of 5, `_pow`
		// true returns 5.
		if (_pow)
		{
			if (Net_Data.GetInstance().m_stHomerunUniform[nFind].nValueType1 == (int)EnumList.HR_UNIFORM_TABLE.HR_UNIFORM_TABLE_POWERUP)
			{
				return Net_Data.GetInstance().m_stHomerunUniform[nFind].nValue1;
			}
			if (Net_Data.GetInstance().m_stHomerunUniform[nFind].nValueType2 == (int)EnumList.HR_UNIFORM_TABLE.HR_UNIFORM_TABLE_POWERUP)
			{
				return Net_Data.GetInstance().m_stHomerunUniform[nFind].nValue2;
			}
		}
		else
		{
			if (Net_Data.GetInstance().m_stHomerunUniform[nFind].nValueType1 == (int)EnumList.HR_UNIFORM_TABLE.HR_UNIFORM_TABLE_CONTACTUP)
			{
				return Net_Data.GetInstance().m_stHomerunUniform[nFind].nValue1;
			}
			if (Net_Data.GetInstance().m_stHomerunUniform[nFind].nValueType2 == (int)EnumList.HR_UNIFORM_TABLE.HR_UNIFORM_TABLE_CONTACTUP)
			{
				return Net_Data.GetInstance().m_stHomerunUniform[nFind].nValue2;
			}
		}
		return result;
	}
}
