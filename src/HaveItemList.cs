/*
 * Shows one or two owned entries in a pair of popup slots, in one of two layouts. Panel 0 holds
 * reward cards for packs or items, built on demand from an asset bundle prefab. Panel 1 holds mix
 * results drawn as batter or pitcher player cards. m_nName records the identifier shown in each
 * slot, with -1 meaning empty, and SelectActive and GetGameObject find slots by that identifier,
 * so a DrawCard or Init call must come first. The panel that is active decides how SelectActive
 * highlights, and the card objects created here are kept and reused across calls by hiding them,
 * not destroying them.
 */
using System;
using Data_Base;
using UnityEngine;

public class HaveItemList : MonoBehaviour
{
	public GameObject[] m_Panel;

	public UITexture[] m_SlotBack;

	public GameObject[] m_Select;

	/// <summary>
	/// "select" children found inside each slot's drawn cards: index 0 comes from the batter card
	/// and index 1 from the pitcher card. m_MixSelect_0 serves slot 0 and m_MixSelect_1 serves slot
	/// 1. Each is looked up once and then cached.
	/// </summary>
	private GameObject[] m_MixSelect_0 = new GameObject[2];

	private GameObject[] m_MixSelect_1 = new GameObject[2];

	public UIButtonMessage[] m_MixButton;

	/// <summary>
	/// Identifier per slot, compared against the select and index arguments; -1 marks an empty
	/// slot.
	/// </summary>
	private int[] m_nName = new int[2];

	/// <summary>
	/// Only entries 0 and 1 are read or written in this class, one per slot; each is created
	/// lazily, so it can be null before the first DrawCard.
	/// </summary>
	private RewardCard[] m_RewardCard = new RewardCard[4];

	/// <summary>
	/// Batter and pitcher card objects per mix slot; the code hides the other kind whenever one
	/// kind is shown in a slot.
	/// </summary>
	private GameObject[] m_Bat = new GameObject[2];

	private GameObject[] m_Pit = new GameObject[2];

	public GameObject[] m_MixCard_0_BG;

	public GameObject[] m_MixCard_1_BG;

	/// <summary>
	/// Holds the info most recently looked up by InitMixCard, only to hand it to the card drawer.
	/// </summary>
	private BatterInfo bat;

	private PitcherInfo pit;

	private GameObject m_pReward;

	/// <summary>
	/// The prefab is loaded only when slot 0's card is first created, and slot 1's creation
	/// instantiates the same prefab. This works because DrawCard always builds slot 0 before slot
	/// 1. m_pReward just holds the latest instance.
	/// </summary>
	private GameObject m_pRewardCard;

	/// <summary>
	/// Fills panel 0: slot 0 always gets type1/index1/cnt1, and slot 1 is shown only when index2
	/// differs from index1. select 1 or 2 highlights that slot; the default -2 highlights neither.
	/// With bPack the buttons call "SelectHaveCard", names are hidden and blank pack backs are
	/// used; otherwise they call "SelectHaveItem". Example: index1 = 5 and index2 = 5 hides slot 1
	/// and sets m_nName[1] to -1.
	/// </summary>
	public void DrawCard(bool bPack, int type1, int index1, int cnt1, int nName1, int type2, int index2, int cnt2, int nName2, GameObject target, int select = -2)
	{
		this.m_Panel[0].SetActive(true);
		this.m_Panel[1].SetActive(false);
		if (this.m_RewardCard[0] != null)
		{
			this.m_RewardCard[0].gameObject.SetActive(true);
		}
		if (this.m_RewardCard[0] == null)
		{
			this.m_nName[0] = -1;
			this.m_pRewardCard = AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("c_popup/RewardCard", new object[0]));
			this.m_pReward = UnityEngine.Object.Instantiate(this.m_pRewardCard, this.m_Panel[0].transform.localPosition, this.m_Panel[0].transform.rotation);
			this.m_RewardCard[0] = this.m_pReward.GetComponent<RewardCard>();
			this.m_pReward.transform.parent = this.m_SlotBack[0].transform;
			// The card goes under the slot back only on creation; later redraws leave it where it is.
			this.m_RewardCard[0].DrawRewardCard(type1, index1, cnt1, 0L, null, null, false, false);
			// The button target is set only here, at creation; later calls keep the first target
			// even if a different one is passed.
			this.m_RewardCard[0].m_Button.target = target;
			// The non-pack branch leaves the slot textures and the card-name visibility as earlier
			// calls left them.
			if (bPack)
			{
				this.m_SlotBack[0].mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture("c_cardpack/card_pack_null");
				this.m_SlotBack[1].mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture("c_cardpack/card_pack_null");
				this.m_RewardCard[0].m_CardName.gameObject.SetActive(false);
				this.m_RewardCard[0].m_Button.functionName = "SelectHaveCard";
			}
			else
			{
				this.m_RewardCard[0].m_Button.functionName = "SelectHaveItem";
			}
			if (select == 1)
			{
				this.m_Select[0].gameObject.SetActive(true);
			}
			else
			{
				this.m_Select[0].gameObject.SetActive(false);
			}
		}
		else
		{
			this.m_RewardCard[0].DrawRewardCard(type1, index1, cnt1, 0L, null, null, false, false);
			if (bPack)
			{
				this.m_SlotBack[0].mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture("c_cardpack/card_pack_null");
				this.m_SlotBack[1].mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture("c_cardpack/card_pack_null");
				this.m_RewardCard[0].m_CardName.gameObject.SetActive(false);
				this.m_RewardCard[0].m_Button.functionName = "SelectHaveCard";
			}
			else
			{
				this.m_RewardCard[0].m_Button.functionName = "SelectHaveItem";
			}
			if (select == 1)
			{
				this.m_Select[0].gameObject.SetActive(true);
			}
			else
			{
				this.m_Select[0].gameObject.SetActive(false);
			}
		}
		// The object name carries nName1 as text, and m_nName keeps the number for later lookups
		// by SelectActive and GetGameObject.
		this.m_RewardCard[0].name = nName1.ToString();
		this.m_nName[0] = nName1;
		// In this branch m_Select[1] keeps whatever state it had before.
		if (index1 == index2)
		{
			if (this.m_RewardCard[1] != null)
			{
				this.m_RewardCard[1].gameObject.SetActive(false);
			}
			this.m_nName[1] = -1;
		}
		else
		{
			if (this.m_RewardCard[1] != null)
			{
				this.m_RewardCard[1].gameObject.SetActive(true);
			}
			if (this.m_RewardCard[1] == null)
			{
				// Reuses the prefab loaded when slot 0 was created.
				this.m_pReward = UnityEngine.Object.Instantiate(this.m_pRewardCard, this.m_Panel[1].transform.localPosition, this.m_Panel[1].transform.rotation);
				this.m_RewardCard[1] = this.m_pReward.GetComponent<RewardCard>();
				this.m_pReward.transform.parent = this.m_SlotBack[1].transform;
				this.m_RewardCard[1].DrawRewardCard(type2, index2, cnt2, 0L, null, null, false, false);
				this.m_RewardCard[1].m_Button.target = target;
				if (bPack)
				{
					this.m_RewardCard[1].m_Button.functionName = "SelectHaveCard";
					this.m_RewardCard[1].m_CardName.gameObject.SetActive(false);
				}
				else
				{
					this.m_RewardCard[1].m_Button.functionName = "SelectHaveItem";
				}
			}
			else
			{
				this.m_RewardCard[1].DrawRewardCard(type2, index2, cnt2, 0L, null, null, false, false);
				if (bPack)
				{
					this.m_RewardCard[1].m_Button.functionName = "SelectHaveCard";
					this.m_RewardCard[1].m_CardName.gameObject.SetActive(false);
				}
				else
				{
					this.m_RewardCard[1].m_Button.functionName = "SelectHaveItem";
				}
			}
			// Same naming rule as slot 0: the object name and m_nName[1] both take nName2.
			this.m_RewardCard[1].name = nName2.ToString();
			this.m_nName[1] = nName2;
			if (select == 2)
			{
				this.m_Select[1].gameObject.SetActive(true);
			}
			else
			{
				this.m_Select[1].gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Resets panel 0 to an empty pack view with blank pack backs. It hides the existing cards and
	/// clears both identifiers and highlights.
	/// </summary>
	public void InitEmptyHaveCard()
	{
		this.m_Panel[0].SetActive(true);
		this.HideRewardCards();
		this.m_Panel[1].SetActive(false);
		this.m_nName[0] = -1;
		this.m_nName[1] = -1;
		this.m_SlotBack[0].mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture("c_cardpack/card_pack_null");
		this.m_SlotBack[1].mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture("c_cardpack/card_pack_null");
		this.m_Select[0].SetActive(false);
		this.m_Select[1].SetActive(false);
	}

	/// <summary>
	/// The null checks are needed because the cards exist only after DrawCard has created them.
	/// </summary>
	private void HideRewardCards()
	{
		if (this.m_RewardCard[0] != null)
		{
			this.m_RewardCard[0].gameObject.SetActive(false);
		}
		if (this.m_RewardCard[1] != null)
		{
			this.m_RewardCard[1].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Same reset as InitEmptyHaveCard but with the common card background, for the item view.
	/// </summary>
	public void InitEmptyHaveItem()
	{
		this.m_Panel[0].SetActive(true);
		this.HideRewardCards();
		this.m_Panel[1].SetActive(false);
		this.m_nName[0] = -1;
		this.m_nName[1] = -1;
		this.m_Select[0].SetActive(false);
		this.m_Select[1].SetActive(false);
		this.m_SlotBack[0].mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture("c_cardpack/common_card_bg01");
		this.m_SlotBack[1].mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture("c_cardpack/common_card_bg01");
	}

	/// <summary>
	/// Highlights the slot whose identifier equals index. On panel 0 it clears both m_Select first.
	/// On panel 1 it clears the mix highlights, then turns on the matching slot's m_Select and its
	/// cached mix highlights; m_Select is only switched on there, not cleared. Example: with
	/// m_nName {7, -1}, index 7 lights slot 0. An index of -1 matches an empty slot, because empty
	/// slots hold -1.
	/// </summary>
	public void SelectActive(int index)
	{
		if (this.m_Panel[0].activeSelf)
		{
			this.m_Select[0].SetActive(false);
			this.m_Select[1].SetActive(false);
			if (this.m_nName[0] == index)
			{
				this.m_Select[0].SetActive(true);
			}
			else if (this.m_nName[1] == index)
			{
				this.m_Select[1].SetActive(true);
			}
		}
		else
		{
			int i = 0;
			// Both mix arrays have two entries, so one loop bound covers both.
			while (i < this.m_MixSelect_0.Length)
			{
				if (this.m_MixSelect_0[i] != null)
				{
					this.m_MixSelect_0[i].SetActive(false);
				}
				if (this.m_MixSelect_1[i] != null)
				{
					this.m_MixSelect_1[i].SetActive(false);
				}
				i++;
			}
			if (this.m_nName[0] == index)
			{
				this.m_Select[0].SetActive(true);
				i = 0;
				while (i < this.m_MixSelect_0.Length)
				{
					if (this.m_MixSelect_0[i] != null)
					{
						this.m_MixSelect_0[i].SetActive(true);
					}
					i++;
				}
			}
			else if (this.m_nName[1] == index)
			{
				this.m_Select[1].SetActive(true);
				i = 0;
				while (i < this.m_MixSelect_1.Length)
				{
					if (this.m_MixSelect_1[i] != null)
					{
						this.m_MixSelect_1[i].SetActive(true);
					}
					i++;
				}
			}
		}
	}

	/// <summary>
	/// Returns the reward card object, not a mix card, for the slot whose identifier matches, and
	/// null when neither matches.
	/// </summary>
	public GameObject GetGameObject(int index)
	{
		if (this.m_nName[0] == index)
		{
			return this.m_RewardCard[0].gameObject;
		}
		if (this.m_nName[1] == index)
		{
			return this.m_RewardCard[1].gameObject;
		}
		return null;
	}

	/// <summary>
	/// Switches to panel 1. _index[0] and _index[1] become the slot identifiers, and _index[1] ==
	/// -1 leaves the second slot empty. nResultType 0 draws a batter and 1 draws a pitcher; any
	/// other value draws nothing for that slot. A slot's highlight is turned on when select equals
	/// its identifier.
	/// </summary>
	public void InitMixCard(Database.ST_MIXITEM_INFO _struct, Database.ST_MIXITEM_INFO _struct2, int[] _index, int select, GameObject target)
	{
		this.m_Panel[0].SetActive(false);
		this.m_Panel[1].SetActive(true);
		this.m_nName[0] = _index[0];
		this.m_MixButton[0].name = string.Format("{0}", this.m_nName[0]);
		this.m_MixButton[0].target = target;
		this.m_MixButton[0].functionName = "SelectHaveMix";
		this.m_SlotBack[0].mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture("c_cardpack/common_card_bg01");
		this.m_SlotBack[1].mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture("c_cardpack/common_card_bg01");
		if (_struct.nResultType == 0)
		{
			this.bat = PlayerData.GetInstance().GetBatterByIndex(_struct.nResultCardIndex);
			if (this.m_Bat[0] == null)
			{
				// Creates the card on first use; later calls pass the existing object back and
				// store whatever the drawer returns.
				this.m_Bat[0] = DrawPlayerCard.GetInstance().DrawBatterCard(this.bat, this.m_MixButton[0].transform, null, 0, true, false, -1, false, true);
			}
			else
			{
				this.m_Bat[0] = DrawPlayerCard.GetInstance().DrawBatterCard(this.bat, this.m_MixButton[0].transform, this.m_Bat[0], 0, true, false, -1, false, true);
			}
			if (this.m_Pit[0] != null)
			{
				this.m_Pit[0].SetActive(false);
			}
			this.m_Bat[0].SetActive(true);
			// The "select" child is found once per kind and cached for later calls.
			if (this.m_MixSelect_0[0] == null)
			{
				this.m_MixSelect_0[0] = ObjectTools.findChild(this.m_Bat[0], "select", true);
			}
			if (select == this.m_nName[0])
			{
				this.m_MixSelect_0[0].SetActive(true);
			}
			else
			{
				this.m_MixSelect_0[0].SetActive(false);
			}
			// The tween components on the highlight are switched on every call, whether or not the
			// highlight is shown.
			this.m_MixSelect_0[0].GetComponent<TweenAlpha>().enabled = true;
			this.m_MixSelect_0[0].GetComponent<TweenScale>().enabled = true;
		}
		else if (_struct.nResultType == 1)
		{
			this.pit = PlayerData.GetInstance().GetPitcherByIndex(_struct.nResultCardIndex);
			if (this.m_Pit[0] == null)
			{
				this.m_Pit[0] = DrawPlayerCard.GetInstance().DrawPitcherCard(this.pit, this.m_MixButton[0].transform, null, 0, true, false, -1, false, true);
			}
			else
			{
				this.m_Pit[0] = DrawPlayerCard.GetInstance().DrawPitcherCard(this.pit, this.m_MixButton[0].transform, this.m_Pit[0], 0, true, false, -1, false, true);
			}
			if (this.m_Bat[0] != null)
			{
				this.m_Bat[0].SetActive(false);
			}
			this.m_Pit[0].SetActive(true);
			if (this.m_MixSelect_0[1] == null)
			{
				this.m_MixSelect_0[1] = ObjectTools.findChild(this.m_Pit[0], "select", true);
			}
			if (select == this.m_nName[0])
			{
				this.m_MixSelect_0[1].SetActive(true);
			}
			else
			{
				this.m_MixSelect_0[1].SetActive(false);
			}
			this.m_MixSelect_0[1].GetComponent<TweenAlpha>().enabled = true;
			this.m_MixSelect_0[1].GetComponent<TweenScale>().enabled = true;
		}
		// With no second mix entry, the button stays visible but its function name is cleared,
		// while its name and target keep their earlier values.
		if (_index[1] == -1)
		{
			this.m_nName[1] = -1;
			this.m_MixButton[1].gameObject.SetActive(true);
			if (this.m_Bat[1] != null)
			{
				this.m_Bat[1].SetActive(false);
			}
			if (this.m_Pit[1] != null)
			{
				this.m_Pit[1].SetActive(false);
			}
			this.m_MixButton[1].functionName = string.Empty;
		}
		else
		{
			this.m_MixButton[1].gameObject.SetActive(true);
			this.m_nName[1] = _index[1];
			this.m_MixButton[1].name = string.Format("{0}", this.m_nName[1]);
			this.m_MixButton[1].target = target;
			this.m_MixButton[1].functionName = "SelectHaveMix";
			if (_struct2.nResultType == 0)
			{
				this.bat = PlayerData.GetInstance().GetBatterByIndex(_struct2.nResultCardIndex);
				if (this.m_Bat[1] == null)
				{
					this.m_Bat[1] = DrawPlayerCard.GetInstance().DrawBatterCard(this.bat, this.m_MixButton[1].transform, null, 0, true, false, -1, false, true);
				}
				else
				{
					// Unlike slot 0, slot 1 activates the existing card before redrawing it.
					this.m_Bat[1].SetActive(true);
					this.m_Bat[1] = DrawPlayerCard.GetInstance().DrawBatterCard(this.bat, this.m_MixButton[1].transform, this.m_Bat[1], 0, true, false, -1, false, true);
				}
				if (this.m_Pit[1] != null)
				{
					this.m_Pit[1].SetActive(false);
				}
				if (this.m_MixSelect_1[0] == null)
				{
					this.m_MixSelect_1[0] = ObjectTools.findChild(this.m_Bat[1], "select", true);
				}
				if (select == this.m_nName[1])
				{
					this.m_MixSelect_1[0].SetActive(true);
				}
				else
				{
					this.m_MixSelect_1[0].SetActive(false);
				}
				this.m_MixSelect_1[0].GetComponent<TweenAlpha>().enabled = true;
				this.m_MixSelect_1[0].GetComponent<TweenScale>().enabled = true;
			}
			else if (_struct2.nResultType == 1)
			{
				this.pit = PlayerData.GetInstance().GetPitcherByIndex(_struct2.nResultCardIndex);
				if (this.m_Pit[1] == null)
				{
					this.m_Pit[1] = DrawPlayerCard.GetInstance().DrawPitcherCard(this.pit, this.m_MixButton[1].transform, null, 0, true, false, -1, false, true);
				}
				else
				{
					this.m_Pit[1].SetActive(true);
					this.m_Pit[1] = DrawPlayerCard.GetInstance().DrawPitcherCard(this.pit, this.m_MixButton[1].transform, this.m_Pit[1], 0, true, false, -1, false, true);
				}
				if (this.m_Bat[1] != null)
				{
					this.m_Bat[1].SetActive(false);
				}
				if (this.m_MixSelect_1[1] == null)
				{
					this.m_MixSelect_1[1] = ObjectTools.findChild(this.m_Pit[1], "select", true);
				}
				if (select == this.m_nName[1])
				{
					this.m_MixSelect_1[1].SetActive(true);
				}
				else
				{
					this.m_MixSelect_1[1].SetActive(false);
				}
				this.m_MixSelect_1[1].GetComponent<TweenAlpha>().enabled = true;
				this.m_MixSelect_1[1].GetComponent<TweenScale>().enabled = true;
			}
		}
	}

	/// <summary>
	/// Shows panel 1 with both buttons visible and every drawn card and highlight hidden. m_nName
	/// is not reset, so SelectActive still matches the previous identifiers.
	/// </summary>
	public void InitMixEmptyCard()
	{
		this.m_Panel[0].SetActive(false);
		this.m_Panel[1].SetActive(true);
		this.m_SlotBack[0].mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture("c_cardpack/common_card_bg01");
		this.m_SlotBack[1].mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture("c_cardpack/common_card_bg01");
		if (this.m_Bat[0] != null)
		{
			this.m_Bat[0].SetActive(false);
		}
		if (this.m_Pit[0] != null)
		{
			this.m_Pit[0].SetActive(false);
		}
		if (this.m_MixSelect_0[0] != null)
		{
			this.m_MixSelect_0[0].SetActive(false);
		}
		if (this.m_MixSelect_0[1] != null)
		{
			this.m_MixSelect_0[1].SetActive(false);
		}
		this.m_MixButton[0].gameObject.SetActive(true);
		this.m_MixButton[1].gameObject.SetActive(true);
		if (this.m_Bat[1] != null)
		{
			this.m_Bat[1].SetActive(false);
		}
		if (this.m_Pit[1] != null)
		{
			this.m_Pit[1].SetActive(false);
		}
		if (this.m_MixSelect_1[0] != null)
		{
			this.m_MixSelect_1[0].SetActive(false);
		}
		if (this.m_MixSelect_1[1] != null)
		{
			this.m_MixSelect_1[1].SetActive(false);
		}
	}

	/// <summary>
	/// Counts how many of the five required card indices in stData.nCardIndex[0..4] appear among
	/// the owned players' idx values. The break stops after the first owned match, so each required
	/// entry adds at most one; a repeated requirement counts again each time it is found. Example:
	/// requirements {3, 3, 8, 9, 12} with owned {3, 9} give 1 + 1 + 0 + 1 + 0 = 3. nCardIndex must
	/// have at least five entries.
	/// </summary>
	private int GetMixItemCheckPlayer(Database.ST_MIXITEM_INFO stData)
	{
		int nOwnedCount = 0;
		int i = 0;
		int j = 0;
		for (i = 0; i < 5; i++)
		{
			for (j = 0; j < PlayerData.GetInstance().m_stHavePlayer.count; j++)
			{
				if (PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[j].idx == stData.nCardIndex[i])
				{
					nOwnedCount++;
					break;
				}
			}
		}
		return nOwnedCount;
	}
}
