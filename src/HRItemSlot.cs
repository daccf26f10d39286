/*
 * Manages the player's item slots and the opponent's item slots in versus homerun play. Items
 * arrive through SetItemSlotSprite or SetItemSlotSpriteNew. ClickItem uses an item, applying it
 * locally offline or sending it to the server otherwise, then locks every player slot for five
 * seconds. Offline, Update drives an opponent that counts down each held item once per second and
 * uses it when the countdown runs out. Initialize must run before offline play because it creates
 * that countdown array.
 */
using UnityEngine;
using System.Collections.Generic;
using Network;

public class HRItemSlot : MonoBehaviour
{
	/// <summary>
	/// One slot: index holds the item id, or -1 when empty, next to its item and background
	/// sprites.
	/// </summary>
	[System.Serializable]
	public sealed class HRItem
	{
		// PRIVATE
		private short	m_Index;
		[SerializeField]
		private UISprite	m_ItemSprite;	// 아이템 스프라이트
		[SerializeField]
		private	UISprite	m_SlotSprite;
		
		// PROPERTY
		public short		index
		{
			get { return m_Index; }
			set { m_Index = value; }
		}
		
		public UISprite		itemSprite { get { return m_ItemSprite; } }
		public UISprite		slotSprite { get { return m_SlotSprite; } }
	}
	
	private static	HRItemSlot					m_Instance;
	[SerializeField]
	private			List<HRItem>				m_Items;	// 자기가 들고 있는 아이템
	[SerializeField]
	private			List<HRItem>				m_OtherItems;	// 상대방이 들고 있는 아이템
	[SerializeField]
	private			GameObject[]				m_FxGetItems;
	[SerializeField]
	private			GameObject[]				m_FxUseItem;
	[SerializeField]
	private			UILabel[]					m_ItemNames;
	[SerializeField]
	private			TweenScale[]				m_Scales;
	/// <summary>
	/// Per opponent slot, the checks left before the offline opponent uses its item; created with
	/// two entries in Initialize.
	/// </summary>
	private			byte[]						m_OtherItemUseTime;
	/// <summary>
	/// Time.time after which the next once-per-second opponent check may run.
	/// </summary>
	private			float						m_fOtherUseItemTime;
	
	public				HRItemBuff					m_Buff;
	
	private			byte						m_UseSlotIdx;
	private			byte						m_LockedItem;	// 예약 중인 슬롯 번호
	private			bool						m_bIsLock;		// 슬롯 예약 중인가
	private			float						m_fLockTime;	// 슬롯 예약된 시간
	
	/// <summary>
	/// Every access searches the scene with FindObjectOfType and falls back to the object named
	/// HRItemSlot; m_Instance is overwritten each time, so the result is not cached.
	/// </summary>
	public			static	HRItemSlot	instance
	{
		get {
			m_Instance = FindObjectOfType(typeof(HRItemSlot)) as HRItemSlot;
			
			if (m_Instance == null)
				m_Instance = GameObject.Find("HRItemSlot").GetComponent<HRItemSlot>();
			
			return m_Instance;
		}
	}
	
	// PROPERTY
	public			byte		useSlotIdx
	{ get { return m_UseSlotIdx; } }
	
	public			byte		lockedItem
	{
		get { return m_LockedItem; }
		set { m_LockedItem = value; }
	}
	
	public			List<HRItem>	items
	{
		get { return m_Items; }
		set { m_Items = value; }
	}
	
	public			List<HRItem>	otherItems
	{
		get { return m_OtherItems; }
		set { m_OtherItems = value; }
	}

	// Update is called once per frame
	void Update ()
	{
		if(GameManager.HRBattleManager.GetInstance().Get_MainState() == EnumList.HR_STATE.HR_STATE_PLAY				
			&& Director.MenuDirector.GetInstance().m_networkGame == EnumList.HR_ONLINEGAME.OFFLINE)
		{
			CheckOtherItemUseOffLine();		// 상대가 매 초마다 사용할 지 체크
		}
		
		// While locked, the slots reopen once more than five seconds have passed since LockSlots.
		if(!m_bIsLock) return;
		
		if(Time.time - m_fLockTime > 5.0f)
		{
			UnLockSlots();
		}
	}
	
	private void CheckOtherItemUseOffLine()
	{
		// 상대가 아이템을 매 초마다 사용할 지 체크
		
		if(Time.time > m_fOtherUseItemTime)
		{
			// Pushing the next check one second ahead makes each occupied slot count down once per
			// second.
			m_fOtherUseItemTime = Time.time + 1.0f;
			
			for(byte i=0; i<m_OtherItems.Count; ++i)
			{
				if(m_OtherItems[i].index <= -1) continue;
				
				// A countdown of 0 triggers the use; e.g. a countdown of 3 is spent on the fourth
				// check.
				if(m_OtherItemUseTime[i] > 0)
				{
					--m_OtherItemUseTime[i];
				}
				else
				{
					HRBattleOnline_Game.GetInstance().Use_HBItemOffLine(1, m_OtherItems[i].index);
					DeleteOtherItemOffLine(i);
				}
			}
		}
	}
	
	/// <summary>
	/// Called by name through Invoke one second after a pickup; it resets every pickup effect and
	/// scale tween, not only the slot that changed.
	/// </summary>
	private void FinishGetItem()
	{
		for(byte i=0; i<m_FxGetItems.Length; ++i)
		{
			m_FxGetItems[i].SetActive(false);
			m_Scales[i].enabled = false;
			m_Scales[i].ResetToBeginning();
		}
	}
	
	// 아이템 슬롯 잠기도록
	private void LockSlots()
	{
		// Grays each icon and disables the BoxCollider on its parent so no slot takes clicks; each
		// icon's parent must carry a BoxCollider.
		for(byte i=0; i<items.Count; ++i)
		{
			items[i].itemSprite.GrayScale(true);
			items[i].itemSprite.transform.parent.GetComponent<BoxCollider>().enabled = false;
		}
		
		m_bIsLock = true;
		m_fLockTime = Time.time;
	}
	
	/// <summary>
	/// Must run before offline play or SetOtherItemOffLine, since it creates m_OtherItemUseTime;
	/// later calls keep the existing array.
	/// </summary>
	public void Initialize()
	{
		// 슬롯들 초기화
		
		foreach(HRItem slot in m_Items)
		{
			slot.index = -1;
			slot.itemSprite.spriteName = string.Empty;
			slot.slotSprite.spriteName = "homerun_battle_item_btn_dis";
		}
		
		foreach(HRItem item in m_OtherItems)
		{
			item.index = -1;
		}
		
		// 다른 사람이 어느 슬롯에서 아이템을 사용했는지 몰라서
		// 슬롯별로 상대방 아이템 사용체크
		if(m_OtherItemUseTime == null)
		{
			// With two entries, the offline countdown covers at most two opponent slots.
			m_OtherItemUseTime = new byte[2];
		}
		
		m_UseSlotIdx = 0;
	}
	
	// 아이템 슬롯에 아이템 달기
	public void SetItemSlotSprite(int itemIdx, bool bStealItem = false)
	{
		// Returns without change when the battle manager or its hrHitDirection is missing.
		GameManager.HRBattleManager manager = GameManager.HRBattleManager.GetInstance();
		if(manager == null) return;
		
		HRHitDirection hit = manager.hrHitDirection;
		if(hit == null) return;
		
		// A slot counts as free when its item sprite name equals string.Empty, which Initialize
		// and DeleteItem set; the first free slot wins, and nothing happens when all slots are
		// full.
		for(byte i=0; i<m_Items.Count; ++i)
		{
			if(!m_Items[i].itemSprite.spriteName.Equals(string.Empty))
				continue;
			
			m_Items[i].index = (short)itemIdx;
			m_Items[i].itemSprite.spriteName = hit.Get_SlotItemSpriteName(itemIdx);	
			m_Items[i].slotSprite.spriteName = "homerun_battle_item_btn";	
			
			m_ItemNames[i].text = hit.Get_ItemTextSub(itemIdx);
			
			// A stolen item restarts the pickup effect, switching it off first if it is still
			// showing, and FinishGetItem clears it one second later.
			if(bStealItem)
			{
				if(m_FxGetItems[i].activeSelf)
				{
					m_FxGetItems[i].SetActive(false);
					m_Scales[i].enabled = false;
				}
				
				m_FxGetItems[i].SetActive(true);
				
				Invoke("FinishGetItem", 1);
			}
			
			m_Scales[i].ResetToBeginning();
			m_Scales[i].enabled = true;
			
			HRBattleOnline_Game.GetInstance().Plus_NowItemNScoreOnline(0, 0, itemIdx);
			break;
		}
	}
	
	/// <summary>
	/// Writes the item into the given slot whatever it holds and always plays the pickup effect.
	/// </summary>
	public void SetItemSlotSpriteNew(byte slot, int itemIdx)
	{
		GameManager.HRBattleManager manager = GameManager.HRBattleManager.GetInstance();
		if(manager == null) return;
		
		HRHitDirection hit = manager.hrHitDirection;
		if(hit == null) return;
		
		m_Items[slot].index = (short)itemIdx;
		m_Items[slot].itemSprite.spriteName = hit.Get_SlotItemSpriteName(itemIdx);	
		m_Items[slot].slotSprite.spriteName = "homerun_battle_item_btn";		
		
		m_ItemNames[slot].text = hit.Get_ItemTextSub(itemIdx);
		
		if(m_FxGetItems[slot].activeSelf)
		{
			m_FxGetItems[slot].SetActive(false);
			m_Scales[slot].enabled = false;
		}
		
		m_FxGetItems[slot].SetActive(true);
		
		m_Scales[slot].ResetToBeginning();
		m_Scales[slot].enabled = true;
		
		Invoke("FinishGetItem", 1);
	}
	
	// 상대 아이템 슬롯에 달기
	public void SetOtherItemOffLine(int itemIdx)
	{
		GameManager.HRBattleManager manager = GameManager.HRBattleManager.GetInstance();
		if(manager == null) return;
		
		// Fills the first empty opponent slot; when every slot is taken, the item is dropped.
		for(byte i=0; i<m_OtherItems.Count; ++i)
		{
			if(m_OtherItems[i].index > -1)
				continue;
			
			m_OtherItems[i].index = (short)itemIdx;
			
			// Random.Range with int bounds excludes the upper bound, so the countdown is 1 to 4
			// checks.
			m_OtherItemUseTime[i] = (byte)Random.Range(1, 5);
			break;
		}
	}
	
	// 아이템 사용하면 사용한 아이템 슬롯 나가도록
	public void DeleteItem(byte slotIdx)
	{
		m_Items[slotIdx].index = -1;			
		m_Items[slotIdx].itemSprite.spriteName = string.Empty;			
		m_Items[slotIdx].slotSprite.spriteName = "homerun_battle_item_btn_dis";
		
		m_ItemNames[slotIdx].text = string.Empty;
	}
	
	// 상대 아이템 사용하면 사용한 아이템 슬롯 나가도록
	public void DeleteOtherItemOffLine(byte slotIdx)
	{
		m_OtherItems[slotIdx].index = -1;
	}
	
	/// <summary>
	/// Clears only the first opponent slot whose stored item index equals the argument.
	/// </summary>
	public void DeleteOtherItemOnline(byte slotIdx)
	{
		for(byte i=0; i<m_OtherItems.Count; ++i)
		{
			if(m_OtherItems[i].index != slotIdx)
				continue;
			
			m_OtherItems[i].index = -1;
			break;
		}
	}
	
	// 아이템 쓸 슬롯 고르기
	public void ClickItem(GameObject obj)
	{
		// Any object name containing 1 selects slot 1; every other name selects slot 0.
		if(obj.name.Contains("1"))
		{
			m_UseSlotIdx = 1;
		}
		else
		{
			m_UseSlotIdx = 0;
		}
		
		// An empty slot only plays a sound and neither locks the slots nor sends anything.
		if(m_Items[m_UseSlotIdx].index < 0)
		{
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF20);
			return;
		}		
		
		// Stored so DefenceMyAttack can replay this item if the opponent reflects it.
		m_LockedItem = (byte)m_Items[m_UseSlotIdx].index;
		
		// Offline play applies the item and clears the slot here; otherwise the use goes to the
		// server and the slot is left as it is.
		if(GameManager.HRBattleManager.GetInstance().Get_MainState() == EnumList.HR_STATE.HR_STATE_PLAY
			&& Director.MenuDirector.GetInstance().m_networkGame == EnumList.HR_ONLINEGAME.OFFLINE)
		{
			HRBattleOnline_Game.GetInstance().Use_HBItemOffLine(0, m_Items[m_UseSlotIdx].index);
			
			ShowFxAndDeleteItem(m_UseSlotIdx);
			
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_17);
		}
		else
		{
			int itemIdx = m_Items[m_UseSlotIdx].index;
			CNetworkManager.GetInstance().m_netsend.Send_BattleUseItem(0, itemIdx);
		}
		
		CheckUseItemHomerunMode();	// 미션 업데이트 
		
		// Locking after every use blocks further clicks until Update unlocks the slots after five
		// seconds.
		LockSlots();
	}
	
	/// <summary>
	/// Restarts the use effect of the slot in m_UseSlotIdx and empties that slot.
	/// </summary>
	public void ShowFxAndDeleteItem(byte index)
	{
		if(m_FxUseItem[m_UseSlotIdx].activeSelf)
		{
			m_FxUseItem[m_UseSlotIdx].SetActive(false);
		}
		
		m_FxUseItem[m_UseSlotIdx].SetActive(true);
		
		DeleteItem(m_UseSlotIdx);
	}
	
	/// <summary>
	/// True when no slot has an empty item sprite name, including when the list is empty.
	/// </summary>
	public bool HaveAFullCount()
	{
		for(int i=0; i<m_Items.Count; ++i)
		{
			if(m_Items[i].itemSprite.spriteName.Equals(string.Empty))
				return false;
		}
		
		return true;
	}
	
	// 아이템 슬롯 잠금 풀기
	public void UnLockSlots()
	{
		for(byte i=0; i<items.Count; ++i)
		{
			items[i].itemSprite.GrayScale(false);
			items[i].itemSprite.transform.parent.GetComponent<BoxCollider>().enabled = true;
		}
		
		m_bIsLock = false;
	}
	
	/// <summary>
	/// Online games also count a generic item-use mission. The item id in the selected slot then
	/// picks one achievement or mission counter, and ids without a case add nothing more.
	/// </summary>
	public void CheckUseItemHomerunMode()
	{
		if (Director.MenuDirector.GetInstance().m_networkGame != EnumList.HR_ONLINEGAME.OFFLINE)
		{
			AchieveManager.instance.AddInGameHR_Mission(EnumList.eHR_INGAME_MISSION_BYTE.ITEM_USE);
		}
		
		switch((HR_DIRECTION_ITEMKIND_ONLINE_TABLE)m_Items[m_UseSlotIdx].index)
		{
		case HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_PLSCORE_TABLE:			// 1000점 획득
			AchieveManager.instance.UpdateProgress(EnumList.eACHIEVE.VSHOMERUN_USE_PLUSSCORE,1);
			break;
		case HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_STEAL_SCORE:			// 긁어모은 점수
			AchieveManager.instance.UpdateProgress(EnumList.eACHIEVE.VSHOMERUN_USE_STEALSCORE,1);
			break;
		case HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_STEAL_ITEM:				// 상대방 아이템 가져오기
			AchieveManager.instance.UpdateProgress(EnumList.eACHIEVE.VSHOMERUN_USE_STEALITEM,1);
			break;
		case HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_HIDDEN_BALL:				// 서클 공 숨기기
			AchieveManager.instance.UpdateProgress(EnumList.eACHIEVE.VSHOMERUN_USE_HIDDENBALL,1);
			break;
		case HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_DEFENCE_ATTACK:			// 다른 사람의 아이템 막기
			AchieveManager.instance.UpdateProgress(EnumList.eACHIEVE.VSHOMERUN_USE_DEFENCE,1);
			break;
		case HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_RETURN_ATTACK:			// 다른 사람의 아이템 반사하기
			AchieveManager.instance.UpdateProgress(EnumList.eACHIEVE.VSHOMERUN_USE_RETURNATTACK,1);
			break;
		case HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_MSCORE_TABLE:			// 상대 점수 획득
 			AchieveManager.instance.AddInGameHR_Mission(EnumList.eHR_INGAME_MISSION_BYTE.ITEM_USE_HALFSCORE);
			break;
		case HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_COMBOFIVER_TABLE:		// 콤보 유지하기
			AchieveManager.instance.AddInGameHR_Mission(EnumList.eHR_INGAME_MISSION_BYTE.ITEM_USE_RESETFIVER);
			break;
		case HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_SHAKE_TABLE:			// 지진
			AchieveManager.instance.AddInGameHR_Mission(EnumList.eHR_INGAME_MISSION_BYTE.ITEM_USE_EARTHQUAKE);
			break;
		case HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_BLIND_TABLE:			// 암점
			AchieveManager.instance.AddInGameHR_Mission(EnumList.eHR_INGAME_MISSION_BYTE.ITEM_USE_BLINDSCREEN);
			break;
		case HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_BSPEED_TABLE:			// 속도
			AchieveManager.instance.AddInGameHR_Mission(EnumList.eHR_INGAME_MISSION_BYTE.ITEM_USE_SPEEDBALL);
			break;
		case HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_CAMERA_TABLE:			// 카메라
			AchieveManager.instance.AddInGameHR_Mission(EnumList.eHR_INGAME_MISSION_BYTE.ITEM_USE_CHANGECAMERA);
			break;
		}
	}
}
