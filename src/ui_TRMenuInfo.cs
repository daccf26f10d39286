/*
 * Runs the in-game menu bar of a match. It shows, hides, enables and greys out the buttons in
 * `menu` by index, and it drives auto-play and its speed badge. Index 1 is gated by
 * `MatchManager.chaeckChange_play` and paired with the `EffChange` effect, 2 carries the
 * camera-view label, 5 is the auto-play button, and 6 and 7 show priced direct-end and auto-play
 * offers. `SaveGameSpeed` applies `m_eGameSpeed` by updating the badge, swapping the speed bonus
 * in `Time.timeScale` against the value kept in `MatchManager.m_BasicGameSpeed`, and persisting
 * the choice outside challenge mode. Cost displays read a row per inning from `PlayerData` tables,
 * shifted by 12 in full-count mode.
 */
using System;
using Util;
using Data_Base;
using GameManager;
using Network_Web;
using UnityEngine;

public class ui_TRMenuInfo : MonoBehaviour {
	public enum eGameSpeed : byte
	{
		eSLOW = 1,
		eNORMAL = 2,
		eFAST = 3
	}
	/// <summary>
	/// Starts at x3. The enum's byte values 1–3 feed both the badge text and the `timeScale`
	/// arithmetic in `SaveGameSpeed`.
	/// </summary>
	private ui_TRMenuInfo.eGameSpeed m_eGameSpeed = ui_TRMenuInfo.eGameSpeed.eFAST;
	public UIButton[] menu;
	public UILabel ViewBtnIndex;
	public UILabel autoplayTxt;
	public UILabel debugLabel;
	public GameObject AutoInfo;
	public GameObject AutoAni;
	public GameObject EffChange;
	public GameObject EffChange1;
	public GameObject CheatObj;
	public UILabel DirectEnd_Title;
	public UILabel DirectEnd_Maguball;
	public GameObject EndDesc;
	public GameObject EndDesc1;
	public UISprite DirectEnd_maguSpr;
	public UILabel AutoPlay_Title;
	public UILabel AutoPlay_Maguball;
	public GameObject AutoPlayDesc1;
	public UISprite AutoPlay_maguSpr;
	public UILabel[] m_ImageLebal;
	public GameObject m_EmoticonPanel;
	private bool m_IsActiveEmoticonPanel;
	public GameObject[] m_RealTimeSinglePvpBtns;
	/// <summary>
	/// Records what `SetVisible` last set per index. As initialised here it has 10 slots, so
	/// `SetVisible(-1, …)` stays in range only while `menu` has at most 10 entries.
	/// </summary>
	public bool[] m_bVisible = new bool[10];
	/// <summary>
	/// Selects one of two auto-button layouts. With it set, a speed badge is used and the button
	/// narrows to 92 while auto-play is on. Without it, the badge is made transparent and the
	/// background stays 120 wide. Every speed method except `SetMinGameSpeed` does nothing else
	/// when it is false.
	/// </summary>
	public bool m_bUseSpeedButton;
	/// <summary>
	/// Without the speed button, the badge's sprite and label are faded to alpha 0 rather than
	/// deactivated. With it, the collider and background are matched to the current auto-play
	/// state: 92 wide when on, 120 when off.
	/// </summary>
	private void Start()
	{
		// Only the two `m_ImageLebal` slots are null-checked; the `DirectEnd` and `AutoPlay` title
		// labels are assumed to be assigned.
		if (this.m_ImageLebal[0] != null)
		{
			this.m_ImageLebal[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("Popup_BattleJoin_label0", new object[0]);
		}
		if (this.m_ImageLebal[1] != null)
		{
			this.m_ImageLebal[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("PitcherChangePop_label3", new object[0]);
		}
		this.DirectEnd_Title.text = BpTextResourceManager.GetInstance().GetStringWithKey("DirectEnd_titile", new object[0]);
		this.AutoPlay_Title.text = BpTextResourceManager.GetInstance().GetStringWithKey("autoplay_text3", new object[0]);
		this.m_IsActiveEmoticonPanel = false;
		if (!this.m_bUseSpeedButton)
		{
			GameObject speedBadge = ObjectTools.findChild(this.menu[5].gameObject, "speed");
			ObjectTools.findChild(speedBadge, "Background").GetComponent<UISprite>().alpha = 0f;
			ObjectTools.findChild(speedBadge, "Label").GetComponent<UILabel>().alpha = 0f;
		}
		else
		{
			UISprite autoBackground = ObjectTools.findChild(this.menu[5].gameObject, "Background").GetComponent<UISprite>();
			BoxCollider autoCollider = this.menu[5].GetComponent<BoxCollider>();
			if (MatchManager.GetInstance().matchInfo.m_bAutoPlay)
			{
				autoCollider.center = new Vector3(-45f, -22.4f, 0f);
				autoCollider.size = new Vector3(-90f, 51.2f, 0f);
				autoBackground.width = 92;
			}
			else
			{
				autoCollider.center = new Vector3(-60.36f, -22.4f, 0f);
				autoCollider.size = new Vector3(-124.55f, 51.2f, 0f);
				autoBackground.width = 120;
			}
		}
	}
	/// <summary>
	/// Forces x3, applies it, then puts back the label text and position used while auto-play is
	/// on. That is x = -60 with the speed button and -74 without, the same pair
	/// `CallBack_AutoPlayBtn` uses when switching auto-play on.
	/// </summary>
	public void SetMaxGameSpeed()
	{
		this.m_eGameSpeed = ui_TRMenuInfo.eGameSpeed.eFAST;
		this.SaveGameSpeed();
		if (this.m_bUseSpeedButton)
		{
			this.m_ImageLebal[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("Single_New_Auto1", new object[0]);
			this.m_ImageLebal[0].transform.localPosition = new Vector3(-60f, -20f, 0f);
		}
		else
		{
			this.m_ImageLebal[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("Popup_BattleJoin_label0", new object[0]);
			this.m_ImageLebal[0].transform.localPosition = new Vector3(-74f, -20f, 0f);
		}
	}
	/// <summary>
	/// Forces x1. When the speed button is off, `SaveGameSpeed` returns at once, so only the field
	/// changes.
	/// </summary>
	public void SetMinGameSpeed()
	{
		this.m_eGameSpeed = ui_TRMenuInfo.eGameSpeed.eSLOW;
		this.SaveGameSpeed();
	}
	/// <summary>
	/// Outside challenge mode this loads the saved single-game speed from `PlayerPrefabsDada`. In
	/// challenge mode the current value is kept. Either way it is then applied, which also resets
	/// the auto button to its 92-wide layout.
	/// </summary>
	public void InitGameSpeed()
	{
		if (!this.m_bUseSpeedButton)
		{
			return;
		}
		if (!Director.MenuDirector.GetInstance().m_bChallengeMode)
		{
			this.m_eGameSpeed = PlayerPrefabsDada.GetInstance().Get_SingleGameSpeed();
		}
		this.SaveGameSpeed();
	}
	/// <summary>
	/// Sets the current sprite and all three state sprites, so hover and press keep the pause
	/// image. Both branches assign the same names.
	/// </summary>
	public void changeBtnImage()
	{
		if (baseBallManager.BBMANAGER.m_Single_Pvp_Mode)
		{
			this.menu[0].gameObject.GetComponent<UISprite>().spriteName = "common_pause_btn1";
			this.menu[0].normalSprite = "common_pause_btn1";
			this.menu[0].hoverSprite = "common_pause_btn1";
			this.menu[0].pressedSprite = "common_pause_btn1";
		}
		else
		{
			this.menu[0].gameObject.GetComponent<UISprite>().spriteName = "common_pause_btn1";
			this.menu[0].normalSprite = "common_pause_btn1";
			this.menu[0].hoverSprite = "common_pause_btn1";
			this.menu[0].pressedSprite = "common_pause_btn1";
		}
	}
	/// <summary>
	/// Acts only in single-PvP mode with `BBMANAGER` present, and toggles whole GameObjects, not
	/// button enablement.
	/// </summary>
	public void SetVisibleSinglePvp(bool visible)
	{
		if (baseBallManager.BBMANAGER == null || !baseBallManager.BBMANAGER.m_Single_Pvp_Mode)
		{
			return;
		}
		int btnCount = this.m_RealTimeSinglePvpBtns.Length;
		for (int i = 0; i < btnCount; i++)
		{
			this.m_RealTimeSinglePvpBtns[i].SetActive(visible);
		}
	}
	/// <summary>
	/// Index -1 applies to every button and also to the PvP buttons. Hidden buttons are parked at y
	/// = 110 instead of deactivated. Shown buttons get a per-index row: 1 goes to -22, 6 to -46
	/// only in team-league matches, and every other index to -3. In the -1 loop, 7 goes to -140
	/// only in regular team league, while a single call for 7 falls to -3. In the -1 path, a 6 or 7
	/// outside those match types keeps its old y, e.g. still 110 after an earlier hide.
	/// </summary>
	public void SetVisible(int index, bool visible)
	{
		if (index == -1)
		{
			this.SetVisibleSinglePvp(visible);
			int menuCount = this.menu.Length;
			for (int i = 0; i < menuCount; i++)
			{
				this.m_bVisible[i] = visible;
				if (!visible)
				{
					this.menu[i].transform.localPosition = new Vector3(this.menu[i].transform.localPosition.x, 110f, 0f);
				}
				else if (i == 1)
				{
					if (!MatchManager.GetInstance().chaeckChange_play())
					{
						// During a tutorial, `SetEnable` ignores the index and disables every
						// button, not only this one.
						this.SetEnable(i, false);
					}
					this.menu[i].transform.localPosition = new Vector3(this.menu[i].transform.localPosition.x, -22f, 0f);
				}
				else if (i == 6)
				{
					if (MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.TEAMLEAGUE || MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.TEAMLEAGUE_POSTSEASON)
					{
						this.menu[i].transform.localPosition = new Vector3(this.menu[i].transform.localPosition.x, -46f, 0f);
					}
				}
				else if (i == 7)
				{
					if (MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.TEAMLEAGUE)
					{
						this.menu[i].transform.localPosition = new Vector3(this.menu[i].transform.localPosition.x, -140f, 0f);
					}
				}
				else
				{
					this.menu[i].transform.localPosition = new Vector3(this.menu[i].transform.localPosition.x, -3f, 0f);
				}
			}
		}
		else
		{
			this.m_bVisible[index] = visible;
			if (!visible)
			{
				this.menu[index].transform.localPosition = new Vector3(this.menu[index].transform.localPosition.x, 110f, 0f);
			}
			else if (index == 1)
			{
				if (!MatchManager.GetInstance().chaeckChange_play())
				{
					this.SetEnable(index, false);
				}
				this.menu[index].transform.localPosition = new Vector3(this.menu[index].transform.localPosition.x, -22f, 0f);
			}
			else if (index == 6)
			{
				if (MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.TEAMLEAGUE || MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.TEAMLEAGUE_POSTSEASON)
				{
					this.menu[index].transform.localPosition = new Vector3(this.menu[index].transform.localPosition.x, -46f, 0f);
				}
			}
			else
			{
				this.menu[index].transform.localPosition = new Vector3(this.menu[index].transform.localPosition.x, -3f, 0f);
			}
		}
	}
	/// <summary>
	/// Only 0–9 are valid here. Unlike `SetVisible`, -1 is not a wildcard.
	/// </summary>
	public bool GetVisible(int index)
	{
		return this.m_bVisible[index];
	}
	/// <summary>
	/// In a tutorial, index and enable are ignored. Everything is disabled, except auto-play in the
	/// auto tutorial step when the item is owned.
	/// </summary>
	public void SetEnable(int index, bool enable)
	{
		if (Director.MenuDirector.GetInstance().m_bTutorial)
		{
			int menuCount = this.menu.Length;
			for (int i = 0; i < menuCount; i++)
			{
				this.menu[i].isEnabled = false;
			}
			// Applies the same dimmed colours the disabled branches use below, so the labels match
			// the locked buttons.
			this.ViewBtnIndex.color = new Color32(64, 64, 0, 255);
			this.autoplayTxt.color = new Color32(64, 64, 64, 255);
			if (MatchManager.GetInstance().matchInfo.m_bAutoPlayItem && TutorialMgr.GetInstance().IsTutorial(EnumList.eTUTORIAL.GAME_SINGLE_AUTO_3))
			{
				this.menu[5].isEnabled = true;
			}
		}
		else if (index == -1)
		{
			// Enabling or disabling everything gives extra visual handling to indexes 1, 2 and 5
			// only. The colours for 6 and 7 change only through single-index calls.
			int menuCount = this.menu.Length;
			for (int i = 0; i < menuCount; i++)
			{
				// For index 1 this value can be overridden just below. If `chaeckChange_play` is
				// false, enabling all still leaves button 1 disabled and `EffChange` hidden.
				this.menu[i].isEnabled = enable;
				if (i == 1)
				{
					if (enable)
					{
						if (MatchManager.GetInstance().chaeckChange_play())
						{
							this.EffChange.SetActive(true);
						}
						else
						{
							this.EffChange.SetActive(false);
							this.menu[i].isEnabled = false;
						}
					}
					else
					{
						this.EffChange.SetActive(false);
					}
				}
				else if (i == 2)
				{
					if (enable)
					{
						// Bright yellow marks enabled and (64,64,0) disabled. The same pair is
						// used for the index 6 and 7 offers below.
						this.ViewBtnIndex.color = new Color32(255, 255, 0, 255);
					}
					else
					{
						this.ViewBtnIndex.color = new Color32(64, 64, 0, 255);
					}
				}
				else if (i == 5)
				{
					if (enable)
					{
						this.autoplayTxt.color = new Color32(255, 255, 255, 255);
					}
					else
					{
						this.autoplayTxt.color = new Color32(64, 64, 64, 255);
					}
				}
			}
		}
		else
		{
			// The same per-index rules as the loop above, plus colouring for 6 and 7.
			this.menu[index].isEnabled = enable;
			if (index == 1)
			{
				if (enable)
				{
					if (MatchManager.GetInstance().chaeckChange_play())
					{
						this.EffChange.SetActive(enable);
					}
					else
					{
						this.EffChange.SetActive(false);
						this.menu[index].isEnabled = false;
					}
				}
				else
				{
					this.EffChange.SetActive(enable);
				}
			}
			else if (index == 2)
			{
				if (enable)
				{
					this.ViewBtnIndex.color = new Color32(255, 255, 0, 255);
				}
				else
				{
					this.ViewBtnIndex.color = new Color32(64, 64, 0, 255);
				}
			}
			else if (index == 5)
			{
				if (enable)
				{
					this.autoplayTxt.color = new Color32(255, 255, 255, 255);
				}
				else
				{
					this.autoplayTxt.color = new Color32(64, 64, 64, 255);
				}
			}
			else if (index == 6)
			{
				if (enable)
				{
					this.DirectEnd_Title.color = new Color32(255, 255, 0, 255);
					this.DirectEnd_Maguball.color = new Color32(255, 255, 0, 255);
					this.DirectEnd_maguSpr.color = new Color32(255, 255, 0, 255);
				}
				else
				{
					this.DirectEnd_Title.color = new Color32(64, 64, 0, 255);
					this.DirectEnd_Maguball.color = new Color32(64, 64, 0, 255);
					this.DirectEnd_maguSpr.color = new Color32(64, 64, 0, 255);
				}
			}
			else if (index == 7)
			{
				if (enable)
				{
					this.AutoPlay_Title.color = new Color32(255, 255, 0, 255);
					this.AutoPlay_Maguball.color = new Color32(255, 255, 0, 255);
					this.AutoPlay_maguSpr.color = new Color32(255, 255, 0, 255);
				}
				else
				{
					this.AutoPlay_Title.color = new Color32(64, 64, 0, 255);
					this.AutoPlay_Maguball.color = new Color32(64, 64, 0, 255);
					this.AutoPlay_maguSpr.color = new Color32(64, 64, 0, 255);
				}
			}
		}
	}
	/// <summary>
	/// `EffChange1` is separate from `EffChange`; `SetEnable` never touches it.
	/// </summary>
	public void setChangeEff(bool _flag)
	{
		this.EffChange1.SetActive(_flag);
	}
	/// <summary>
	/// Shows the zero-based camera index as one-based (index 2 displays "3"). It stores the index
	/// under the attack or defence key depending on whose turn it is. `PlayerPrefs.Save` writes it
	/// to disk at once.
	/// </summary>
	public void setViewLabel(int index)
	{
		this.ViewBtnIndex.text = string.Format("{0}", index + 1);
		if (MatchManager.GetInstance().Match_isMyAttack())
		{
			PlayerPrefs.SetInt("Single_Carmera_Att", index);
		}
		else
		{
			PlayerPrefs.SetInt("Single_Carmera_Def", index);
		}
		PlayerPrefs.Save();
	}
	public void setDebugLabel(string _str)
	{
		this.debugLabel.gameObject.SetActive(true);
		this.debugLabel.text = string.Format("{0}", _str);
	}
	public void addDebugLabel(string _str)
	{
		this.debugLabel.gameObject.SetActive(true);
		// Appends with no separator, so callers must include their own spacing or newlines.
		this.debugLabel.text += string.Format("{0}", _str);
	}
	/// <summary>
	/// Forces auto-play off with the same visuals as the off half of `CallBack_AutoPlayBtn`. It
	/// does not touch `timeScale`, the stored speed or the collider.
	/// </summary>
	public void InitAutoPlay()
	{
		ObjectTools.findChild(this.menu[5].gameObject, "Background").GetComponent<UISprite>().width = 120;
		MatchManager.GetInstance().matchInfo.m_bAutoPlay = false;
		this.menu[5].GetComponent<UIButton>().normalSprite = "in_game_auto_btn_1";
		this.m_ImageLebal[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("imagelabel_text24", new object[0]);
		this.m_ImageLebal[0].transform.localPosition = new Vector3(-74f, -20f, 0f);
		this.AutoAni.SetActive(false);
		ChallengeData.GetInstance().SetChallengeMission(EnumList.eCHALLENGE_TYPE.SINGLE_JOIN, 0);
		ObjectTools.findChild(this.menu[5].gameObject, "speed").SetActive(false);
	}
	/// <summary>
	/// The layout block reads `m_bAutoPlay` before the toggle below, so it sizes for the new state.
	/// If auto-play is currently on, it gets the 120-wide off look; if off, the 92-wide on look.
	/// </summary>
	public void CallBack_AutoPlayBtn()
	{
		UISprite autoBackground = ObjectTools.findChild(this.menu[5].gameObject, "Background").GetComponent<UISprite>();
		BoxCollider autoCollider = this.menu[5].GetComponent<BoxCollider>();
		if (this.m_bUseSpeedButton)
		{
			if (MatchManager.GetInstance().matchInfo.m_bAutoPlay)
			{
				autoCollider.center = new Vector3(-60.36f, -22.4f, 0f);
				autoCollider.size = new Vector3(-124.55f, 51.2f, 0f);
				autoBackground.width = 120;
			}
			else
			{
				autoCollider.center = new Vector3(-45f, -22.4f, 0f);
				autoCollider.size = new Vector3(-90f, 51.2f, 0f);
				autoBackground.width = 92;
			}
		}
		else
		{
			autoBackground.width = 120;
		}
		if (MatchManager.GetInstance().matchInfo.m_bAutoPlay)
		{
			if (this.m_bUseSpeedButton)
			{
				// Turning off strips the bonus: it subtracts the stored speed, adds 1 and stores
				// eSLOW (1). Example: stored 3 and `timeScale` t give t - 2, and the next
				// `SaveGameSpeed` subtracts 1.
				Time.timeScale = Time.timeScale - Utility.G_GetFloat(MatchManager.GetInstance().m_BasicGameSpeed) + 1f;
				this.m_eGameSpeed = ui_TRMenuInfo.eGameSpeed.eSLOW;
				Utility.G_SetFloat(MatchManager.GetInstance().m_BasicGameSpeed, (byte)this.m_eGameSpeed);
			}
			MatchManager.GetInstance().matchInfo.m_bAutoPlay = false;
			this.menu[5].GetComponent<UIButton>().normalSprite = "in_game_auto_btn_1";
			this.m_ImageLebal[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("imagelabel_text24", new object[0]);
			this.m_ImageLebal[0].transform.localPosition = new Vector3(-74f, -20f, 0f);
			this.AutoAni.SetActive(false);
			ChallengeData.GetInstance().SetChallengeMission(EnumList.eCHALLENGE_TYPE.SINGLE_JOIN, 0);
			ObjectTools.findChild(this.menu[5].gameObject, "speed").SetActive(false);
		}
		else
		{
			// Turning on also disables screen touch and hides the power zone and batting UI. If
			// the pitcher is in the `LOCATION` or `CHOOSE` state, it hides the pitching UI and
			// moves `TootaManager` to `PITCHING_THROW`.
			MatchManager.GetInstance().ScreenTouch_Enable(false, false);
			MatchManager.GetInstance().matchInfo.m_bAutoPlay = true;
			MatchManager.GetInstance().s_strikezone.PowerZone_Visible(false);
			baseBallManager.CBATTER().ui_BattingInfo.setVisible(false);
			if (baseBallManager.CPITCHER().m_nState == EnumList.PITCHING_STATE.LOCATION || baseBallManager.CPITCHER().m_nState == EnumList.PITCHING_STATE.CHOOSE)
			{
				baseBallManager.CPITCHER().ui_pitchingPoint.setVisible(false);
				baseBallManager.CPITCHER().ui_pitchingArsenal.setVisible(false);
				TootaManager.GetInstance().Change_State(EnumList.TOOTA_STATE.PITCHING_THROW, true);
			}
			this.menu[5].GetComponent<UIButton>().normalSprite = "in_game_auto_btn_2";
			if (this.m_bUseSpeedButton)
			{
				this.m_ImageLebal[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("Single_New_Auto1", new object[0]);
				this.m_ImageLebal[0].transform.localPosition = new Vector3(-60f, -20f, 0f);
			}
			else
			{
				this.m_ImageLebal[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("Popup_BattleJoin_label0", new object[0]);
				this.m_ImageLebal[0].transform.localPosition = new Vector3(-74f, -20f, 0f);
			}
			this.AutoAni.SetActive(true);
			TweenAlpha autoInfoTween = this.AutoInfo.GetComponent<TweenAlpha>();
			autoInfoTween.ResetToBeginning();
			autoInfoTween.PlayForward();
			ObjectTools.findChild(this.menu[5].gameObject, "speed", true).SetActive(true);
			if (this.m_bUseSpeedButton)
			{
				// Restores the saved speed, which re-applies `timeScale` after the off path left
				// the stored value at 1.
				this.InitGameSpeed();
			}
		}
	}
	/// <summary>
	/// Returns true when the auto-play item is owned. Otherwise it fires
	/// `GUIManager.CallBackAutoPlay_Dir` and returns false, which blocks the speed increase.
	/// </summary>
	private bool IsSpeedUpChargedComplete()
	{
		if (MatchManager.GetInstance().matchInfo.m_bAutoPlayItem)
		{
			return true;
		}
		GUIManager.Instance.CallBackAutoPlay_Dir();
		return false;
	}
	/// <summary>
	/// Cycles x3 → x1 → x2 → x3. Dropping from x3 is always allowed, but each step up needs
	/// `m_bAutoPlayItem`. Example: at x1 without the item, the callback fires and the speed stays
	/// x1.
	/// </summary>
	public void ChangeGameSpeed()
	{
		if (!this.m_bUseSpeedButton)
		{
			return;
		}
		if (this.m_eGameSpeed.Equals(ui_TRMenuInfo.eGameSpeed.eFAST))
		{
			this.m_eGameSpeed = ui_TRMenuInfo.eGameSpeed.eSLOW;
		}
		else
		{
			if (!this.IsSpeedUpChargedComplete())
			{
				return;
			}
			// Reached only when the speed is not eFAST. From eSLOW or eNORMAL it moves one step
			// up.
			this.m_eGameSpeed += 1;
		}
		this.SaveGameSpeed();
	}
	/// <summary>
	/// Returns without any change, including to `timeScale`, when the speed button is off or
	/// `menu[5]` has no "speed" child.
	/// </summary>
	private void SaveGameSpeed()
	{
		if (!this.m_bUseSpeedButton)
		{
			return;
		}
		GameObject speedBadge = ObjectTools.findChild(this.menu[5].gameObject, "speed");
		if (speedBadge == null)
		{
			return;
		}
		UILabel speedLabel = ObjectTools.findChild(speedBadge, "Label").GetComponent<UILabel>();
		// A value outside 1–3 leaves the badge text unchanged but is still applied to `timeScale`
		// below.
		switch (this.m_eGameSpeed)
		{
		case ui_TRMenuInfo.eGameSpeed.eSLOW:
			speedLabel.text = "x1";
			break;
		case ui_TRMenuInfo.eGameSpeed.eNORMAL:
			speedLabel.text = "x2";
			break;
		case ui_TRMenuInfo.eGameSpeed.eFAST:
			speedLabel.text = "x3";
			break;
		}
		// Swaps the stored speed's bonus in timeScale for (speed - 1), e.g. x3 adds 2 over the
		// base.
		Time.timeScale = Time.timeScale - Utility.G_GetFloat(MatchManager.GetInstance().m_BasicGameSpeed) + (byte)this.m_eGameSpeed;
		// The stored value must follow every `timeScale` change, because the next adjustment
		// subtracts it. Skipping this would stack the bonuses.
		Utility.G_SetFloat(MatchManager.GetInstance().m_BasicGameSpeed, (byte)this.m_eGameSpeed);
		if (!Director.MenuDirector.GetInstance().m_bChallengeMode)
		{
			PlayerPrefabsDada.GetInstance().Set_SingleGameSpeed(this.m_eGameSpeed);
		}
		// Always ends in the 92-wide layout, even when reached from `SetMinGameSpeed` while
		// auto-play is off.
		UISprite autoBackground = ObjectTools.findChild(this.menu[5].gameObject, "Background").GetComponent<UISprite>();
		BoxCollider autoCollider = this.menu[5].GetComponent<BoxCollider>();
		autoCollider.center = new Vector3(-45f, -22.4f, 0f);
		autoCollider.size = new Vector3(-90f, 51.2f, 0f);
		autoBackground.width = 92;
	}
	/// <summary>
	/// Index 0 shows the first description and starts the skip. It sets the skip flag, sets
	/// `m_skip_inning` to the current inning + 1 (inning 4 gives 5), and turns auto-play on without
	/// the UI changes `CallBack_AutoPlayBtn` makes. Index 1 only swaps in the second description.
	/// Any other index does nothing.
	/// </summary>
	public void DirectEnd_desc_Active(int index)
	{
		if (index == 0)
		{
			this.EndDesc.GetComponent<UILabel>().text = BpTextResourceManager.GetInstance().GetStringIndexWithKey("DirectEnd_text1", index);
			this.EndDesc1.SetActive(false);
			this.EndDesc.SetActive(true);
			TweenAlpha endDescTween = this.EndDesc.GetComponent<TweenAlpha>();
			endDescTween.ResetToBeginning();
			endDescTween.PlayForward();
			baseBallManager.BBMANAGER.m_debug_skip_Ingame = true;
			int inning = Utility.G_GetInt(MatchManager.GetInstance().matchInfo.stInfo.inning);
			baseBallManager.BBMANAGER.m_skip_inning = inning + 1;
			MatchManager.GetInstance().matchInfo.m_bAutoPlay = true;
		}
		else if (index == 1)
		{
			this.EndDesc1.GetComponent<UILabel>().text = BpTextResourceManager.GetInstance().GetStringIndexWithKey("DirectEnd_text1", index);
			this.EndDesc.SetActive(false);
			this.EndDesc1.SetActive(true);
			TweenAlpha endDesc1Tween = this.EndDesc1.GetComponent<TweenAlpha>();
			endDesc1Tween.ResetToBeginning();
			endDesc1Tween.PlayForward();
		}
	}
	/// <summary>
	/// The row is the inning, plus 12 in full-count mode; inning 3 in full count reads row 15.
	/// Column 1 is the price, and column 0 picks the icon: 8 gives the magu-ball sprite at native
	/// size, 0 the gold icon at 25×25. Any other value keeps the previous sprite.
	/// </summary>
	public void DirectEnd_MaguBall()
	{
		int inning = Utility.G_GetInt(MatchManager.GetInstance().matchInfo.stInfo.inning);
		int rowOffset = (!MatchManager.GetInstance().matchInfo.bFullCountMode) ? 0 : 12;
		// The price is kept on `Net_Data`, not only displayed.
		Net_Data.GetInstance().m_nSkipPrice = PlayerData.GetInstance().m_nSingleSkipCash[inning + rowOffset, 1];
		this.DirectEnd_Maguball.text = string.Format("{0}", Net_Data.GetInstance().m_nSkipPrice);
		if (PlayerData.GetInstance().m_nSingleSkipCash[inning + rowOffset, 0] == 8)
		{
			this.DirectEnd_maguSpr.spriteName = "ui_ingame_maguball";
			this.DirectEnd_maguSpr.MakePixelPerfect();
		}
		else if (PlayerData.GetInstance().m_nSingleSkipCash[inning + rowOffset, 0] == 0)
		{
			this.DirectEnd_maguSpr.spriteName = "ingame_icon_gold";
			this.DirectEnd_maguSpr.width = 25;
			this.DirectEnd_maguSpr.height = 25;
		}
	}
	/// <summary>
	/// Always releases the pause popup first. Index 0 grants the auto-play item, saves it outside
	/// challenge mode, and resets to x3 when the speed button is used. Index 1 picks the text from
	/// the same column-0 value as the cost icon. If that value is neither 8 nor 0, the label keeps
	/// its old text but is still shown.
	/// </summary>
	public void DirectAutoPlay_desc_Active(int index)
	{
		GUIManager.Instance.popupGamePauseRelease();
		if (index == 0)
		{
			MatchManager.GetInstance().matchInfo.m_bAutoPlayItem = true;
			if (!Director.MenuDirector.GetInstance().m_bChallengeMode)
			{
				MatchManager.GetInstance().autoplay_Save();
			}
			if (this.m_bUseSpeedButton)
			{
				this.m_eGameSpeed = ui_TRMenuInfo.eGameSpeed.eFAST;
				this.SaveGameSpeed();
			}
		}
		else if (index == 1)
		{
			int inning = Utility.G_GetInt(MatchManager.GetInstance().matchInfo.stInfo.inning);
			int rowOffset = (!MatchManager.GetInstance().matchInfo.bFullCountMode) ? 0 : 12;
			if (PlayerData.GetInstance().m_nSingleAutoCash[inning + rowOffset, 0] == 8)
			{
				this.AutoPlayDesc1.GetComponent<UILabel>().text = BpTextResourceManager.GetInstance().GetStringWithKey("DirectEnd_text2", new object[0]);
			}
			else if (PlayerData.GetInstance().m_nSingleAutoCash[inning + rowOffset, 0] == 0)
			{
				this.AutoPlayDesc1.GetComponent<UILabel>().text = BpTextResourceManager.GetInstance().GetStringWithKey("autoplay_text4", new object[0]);
			}
			this.AutoPlayDesc1.SetActive(true);
			TweenAlpha autoPlayDescTween = this.AutoPlayDesc1.GetComponent<TweenAlpha>();
			autoPlayDescTween.ResetToBeginning();
			autoPlayDescTween.PlayForward();
		}
	}
	/// <summary>
	/// Uses the same row rule as `DirectEnd_MaguBall` on `m_nSingleAutoCash`. Here the price is
	/// only displayed, not stored.
	/// </summary>
	public void DirectAutoPlay_MaguBall()
	{
		int inning = Utility.G_GetInt(MatchManager.GetInstance().matchInfo.stInfo.inning);
		int rowOffset = (!MatchManager.GetInstance().matchInfo.bFullCountMode) ? 0 : 12;
		this.AutoPlay_Maguball.text = string.Format("{0}", PlayerData.GetInstance().m_nSingleAutoCash[inning + rowOffset, 1]);
		if (PlayerData.GetInstance().m_nSingleAutoCash[inning + rowOffset, 0] == 8)
		{
			this.AutoPlay_maguSpr.spriteName = "ui_ingame_maguball";
			this.AutoPlay_maguSpr.MakePixelPerfect();
		}
		else if (PlayerData.GetInstance().m_nSingleAutoCash[inning + rowOffset, 0] == 0)
		{
			this.AutoPlay_maguSpr.spriteName = "ingame_icon_gold";
			this.AutoPlay_maguSpr.width = 25;
			this.AutoPlay_maguSpr.height = 25;
		}
	}
	/// <summary>
	/// The next state comes from `m_IsActiveEmoticonPanel`, not from the panel's active flag. Both
	/// this method and `Hide_Emoticon` keep the two in step.
	/// </summary>
	public void Show_Emoticon()
	{
		this.m_IsActiveEmoticonPanel = !this.m_IsActiveEmoticonPanel;
		this.m_EmoticonPanel.SetActive(this.m_IsActiveEmoticonPanel);
		Sound_Control.GetInstance().Play_OneShot(CM_SOUND.emoticonPanel01);
	}
	/// <summary>
	/// Always closes the panel and plays the closing sound, even if it is already closed.
	/// </summary>
	public void Hide_Emoticon()
	{
		this.m_IsActiveEmoticonPanel = false;
		this.m_EmoticonPanel.SetActive(false);
		Sound_Control.GetInstance().Play_OneShot(CM_SOUND.emoticonPanel02);
	}
}
