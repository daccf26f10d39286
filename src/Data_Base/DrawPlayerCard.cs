/*
 * Builds and tracks the card GameObjects that show batters, pitchers, coaches and cheer groups.
 * All four Draw methods follow one path: MakeCard instantiates the prefab from the asset bundle or
 * reuses the card passed in, and SetCommon then fills its PlayerCard_Piece and flags. Lineup cards
 * are kept by serial, hidden under an inactive root until callers fetch them by serial, and
 * ChangeMyTeamObject redraws a card in place under a new serial. Other-team cards and the latest
 * purchase results are kept in separate collections, so each group can be destroyed in one call.
 */
using UnityEngine;
using System.Collections.Generic;

using Util;

namespace Data_Base
{
	/// <summary>
	/// 선수 카드 그리기. 카드 프리팹 "c_playercard/Batter_Card", "Pitcher_Card", "Coach_Card", "Cheer_Card" 를
	/// 만들어(또는 받은 카드를 다시 써서) PlayerCard_Piece 에 자료를 넣는다. 내 팀 카드는 시리얼로 모아 두고,
	/// 다른 팀 카드와 카드 구매 결과 카드는 한꺼번에 지울 수 있게 모아 둔다.
	/// </summary>
	public partial class DrawPlayerCard
	{
		private static DrawPlayerCard pInstance = null;

		public static DrawPlayerCard GetInstance()
		{
			if (pInstance == null)
				pInstance = new DrawPlayerCard();
			return pInstance;
		}

		/// <summary>
		/// Lineup cards keyed by serial_idx; Register keeps at most one live card per serial.
		/// </summary>
		private Dictionary<long, GameObject> m_dicMyTeam = new Dictionary<long, GameObject>();
		/// <summary>
		/// Filled only by batter and pitcher draws with _bOtherTeam set; emptied by
		/// RemoveOtherTeamList.
		/// </summary>
		private List<GameObject> m_listOtherTeam = new List<GameObject>();
		/// <summary>
		/// Purchase result cards, one slot per bought card; a slot stays null when the card type
		/// matches no case.
		/// </summary>
		public GameObject[] m_ShopBuyCard = new GameObject[0];
		private GameObject m_MyTeamRoot = null;		// 내 팀 카드를 화면에 놓기 전에 두는 곳

		/// <summary>
		/// A new card is parented first and then has its local position and scale reset, so it sits
		/// at the parent's origin. A reused card is only reparented when it has a different parent,
		/// and it keeps its own position and scale.
		/// </summary>
		private static GameObject MakeCard(string _prefab, Transform _parent, GameObject _card)
		{
			if (_card == null)
			{
				_card = Object.Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject("c_playercard/" + _prefab));
				if (_parent != null)
					_card.transform.parent = _parent;
				_card.transform.localPosition = Vector3.zero;
				_card.transform.localScale = Vector3.one;
			}
			else if (_parent != null && _card.transform.parent != _parent)
			{
				_card.transform.parent = _parent;
			}
			return _card;
		}

		/// <summary>
		/// 카드 표시를 넣는다. _nChecking 0 없음, 1 라인업, 2 재료로 고름. _bLevel 이면 레벨을 보이고, _bGray 면
		/// 회색으로 덮는다. _index 가 0 이상이면 카드 이름을 그 번호로 바꿔 눌린 카드를 알 수 있게 한다.
		/// _bLock 이면 잠금 표시, _bOtherTeam 이면 다른 팀 목록에 넣어 RemoveOtherTeamList 때 지운다.
		/// </summary>
		private void SetCommon(GameObject _card, int _grade, string _name, string _position, int _level, int _sidx, bool _lockCard,
			int _nChecking, bool _bLevel, bool _bGray, int _index, bool _bLock, bool _bOtherTeam)
		{
			PlayerCard_Piece piece = _card.GetComponent<PlayerCard_Piece>();
			if (piece != null)
			{
				// With _bLevel false the level is passed as 0 whatever the info holds.
				piece.SetCardData(_grade, _name, _position, _bLevel ? _level : 0, _sidx);
				piece.SetCheck(_nChecking);
				piece.GraySpriteVisible(_bGray);
				// The lock shows when either the caller asks for it or the card data is locked.
				piece.SetLock(_bLock || _lockCard);
			}
			if (_index >= 0)
				_card.name = _index.ToString();
			if (_bOtherTeam && !m_listOtherTeam.Contains(_card))
				m_listOtherTeam.Add(_card);
		}

		public GameObject DrawBatterCard(BatterInfo _info, Transform _parent = null, GameObject _card = null, int _nChecking = 0,
			bool _bLevel = true, bool _bGray = false, int _index = -1, bool _bLock = false, bool _bOtherTeam = false)
		{
			if (_info == null)
				return _card;
			// When _info is null the method has already returned the passed card untouched, so it
			// may return null.
			_card = MakeCard("Batter_Card", _parent, _card);
			SetCommon(_card, _info.grade, _info.getPlayerName(), _info.getPositionSS(), _info.getLevel(), _info.sidx, _info.bLockCard,
				_nChecking, _bLevel, _bGray, _index, _bLock, _bOtherTeam);
			return _card;
		}

		public GameObject DrawPitcherCard(PitcherInfo _info, Transform _parent = null, GameObject _card = null, int _nChecking = 0,
			bool _bLevel = true, bool _bGray = false, int _index = -1, bool _bLock = false, bool _bOtherTeam = false)
		{
			if (_info == null)
				return _card;
			_card = MakeCard("Pitcher_Card", _parent, _card);
			// The pitcher level comes from g_level through Utility.G_GetInt, not from a getter as
			// with batters.
			SetCommon(_card, _info.grade, _info.getPlayerName(), _info.getPositionSS(), Utility.G_GetInt(_info.g_level), _info.sidx, _info.bLockCard,
				_nChecking, _bLevel, _bGray, _index, _bLock, _bOtherTeam);
			return _card;
		}

		public GameObject DrawCoachCard(StaffInfo _info, Transform _parent = null, GameObject _card = null, int _nChecking = 0,
			bool _bLevel = true, bool _bGray = false)
		{
			if (_info == null)
				return _card;
			_card = MakeCard("Coach_Card", _parent, _card);
			// Coach and cheer cards never rename the object or join the other-team list; cheer
			// cards pass level 0.
			SetCommon(_card, _info.grade, _info.player.name, string.Empty, _info.level, _info.sidx, _info.bLockCard,
				_nChecking, _bLevel, _bGray, -1, false, false);
			return _card;
		}

		public GameObject DrawCheerCard(CheerInfo _info, Transform _parent = null, GameObject _card = null, int _nChecking = 0,
			bool _bLevel = true, bool _bGray = false)
		{
			if (_info == null)
				return _card;
			_card = MakeCard("Cheer_Card", _parent, _card);
			SetCommon(_card, _info.grade, _info.player.name, string.Empty, 0, _info.sidx, _info.bLockCard,
				_nChecking, _bLevel, _bGray, -1, false, false);
			return _card;
		}

		#region 내 팀 카드
		/// <summary>
		/// The root is inactive, so cards parented under it stay hidden until a caller moves them
		/// under an active parent.
		/// </summary>
		private Transform MyTeamRoot()
		{
			if (m_MyTeamRoot == null)
			{
				m_MyTeamRoot = new GameObject("MyTeamCard");
				m_MyTeamRoot.SetActive(false);
			}
			return m_MyTeamRoot.transform;
		}

		private void Register(long _serial, GameObject _card)
		{
			// Serial 0 marks an empty slot and is never stored.
			if (_serial == 0 || _card == null)
				return;
			GameObject old;
			// A different card already stored for this serial is destroyed, so re-registering
			// never leaves an orphan card.
			if (m_dicMyTeam.TryGetValue(_serial, out old) && old != null && old != _card)
				Object.Destroy(old);
			m_dicMyTeam[_serial] = _card;
		}

		/// <summary>
		/// 팀 라인업의 카드를 만들어 시리얼로 모아 둔다: 0 타자와 투수, 1 투수, 2 코치와 응원단.
		/// 이미 있는 카드는 다시 그린다.
		/// </summary>
		public void InitMyTeamList(TeamInfo _team, stHAVEPLAYER _have, int _type)
		{
			Transform root = MyTeamRoot();
			// Type 0 draws batters and pitchers, type 1 pitchers only, and type 2 coaches and
			// cheer groups. Each card gets check mark 1, the lineup mark.
			if (_type == 0)
			{
				for (int i = 0; i < _team.m_tblBI.Length; i++)
				{
					BatterInfo b = _team.m_tblBI[i];
					if (b == null || b.serial_idx == 0) continue;
					// Passing root moves a reused card back under the hidden root if a caller had
					// reparented it.
					Register(b.serial_idx, DrawBatterCard(b, root, GetMyTeamObject(b.serial_idx), 1));
				}
			}
			if (_type == 0 || _type == 1)
			{
				for (int i = 0; i < _team.m_tblPI.Length; i++)
				{
					PitcherInfo p = _team.m_tblPI[i];
					if (p == null || p.serial_idx == 0) continue;
					Register(p.serial_idx, DrawPitcherCard(p, root, GetMyTeamObject(p.serial_idx), 1));
				}
			}
			if (_type == 2)
			{
				for (int i = 0; i < _team.m_tblSI.Length; i++)
				{
					StaffInfo s = _team.m_tblSI[i];
					if (s == null || s.serial_idx == 0) continue;
					Register(s.serial_idx, DrawCoachCard(s, root, GetMyTeamObject(s.serial_idx), 1));
				}
				for (int i = 0; i < _team.m_tblCI.Length; i++)
				{
					CheerInfo c = _team.m_tblCI[i];
					if (c == null || c.serial_idx == 0) continue;
					Register(c.serial_idx, DrawCheerCard(c, root, GetMyTeamObject(c.serial_idx), 1));
				}
			}
		}

		public GameObject GetMyTeamObject(long _serial)
		{
			GameObject card;
			// A destroyed Unity object compares equal to null, so a destroyed card is reported as
			// missing.
			if (m_dicMyTeam.TryGetValue(_serial, out card) && card != null)
				return card;
			return null;
		}

		/// <summary>
		/// 라인업에서 시리얼 _old 카드 자리에 새 카드가 들어왔다: 같은 카드 오브젝트에 새 자료를 그리고 새 시리얼로 옮긴다.
		/// </summary>
		public void ChangeMyTeamObject(long _old, BatterInfo _info)
		{
			GameObject card = TakeMyTeamObject(_old);
			// When the old card exists, the parent is null, so MakeCard leaves it where it is;
			// otherwise a new card is made under the hidden root.
			Register(_info.serial_idx, DrawBatterCard(_info, card != null ? null : MyTeamRoot(), card, 1));
		}

		public void ChangeMyTeamObject(long _old, PitcherInfo _info)
		{
			GameObject card = TakeMyTeamObject(_old);
			Register(_info.serial_idx, DrawPitcherCard(_info, card != null ? null : MyTeamRoot(), card, 1));
		}

		public void ChangeMyTeamObject(long _old, StaffInfo _info)
		{
			GameObject card = TakeMyTeamObject(_old);
			Register(_info.serial_idx, DrawCoachCard(_info, card != null ? null : MyTeamRoot(), card, 1));
		}

		public void ChangeMyTeamObject(long _old, CheerInfo _info)
		{
			GameObject card = TakeMyTeamObject(_old);
			Register(_info.serial_idx, DrawCheerCard(_info, card != null ? null : MyTeamRoot(), card, 1));
		}

		// 빈 자리에 새 카드: _parent 아래에 그려 모아 둔다.
		public void ChangeMyTeamObject(StaffInfo _info, Transform _parent)
		{
			// These overloads always make a new card under _parent instead of reusing one.
			Register(_info.serial_idx, DrawCoachCard(_info, _parent, null, 1));
		}

		public void ChangeMyTeamObject(CheerInfo _info, Transform _parent)
		{
			Register(_info.serial_idx, DrawCheerCard(_info, _parent, null, 1));
		}

		/// <summary>
		/// Only removes the dictionary entry; the caller becomes responsible for the returned card.
		/// </summary>
		private GameObject TakeMyTeamObject(long _serial)
		{
			GameObject card = GetMyTeamObject(_serial);
			m_dicMyTeam.Remove(_serial);
			return card;
		}

		public void RemoveMyTeamList()
		{
			foreach (GameObject card in m_dicMyTeam.Values)
			{
				if (card != null)
					Object.Destroy(card);
			}
			m_dicMyTeam.Clear();
		}

		public void RemoveMyTeamList(long _serial)
		{
			GameObject card = TakeMyTeamObject(_serial);
			if (card != null)
				Object.Destroy(card);
		}
		#endregion

		public void RemoveOtherTeamList()
		{
			foreach (GameObject card in m_listOtherTeam)
			{
				if (card != null)
					Object.Destroy(card);
			}
			m_listOtherTeam.Clear();
		}

		#region 카드 구매 결과
		/// <summary>
		/// 방금 산 카드들(보유 목록 끝의 m_stRecv_cardBuy.nCntRecvCard 장)의 카드를 새로 만든다. 예전 것은 지운다.
		/// </summary>
		public void InitShopBuyList()
		{
			// The earlier results are destroyed before the new array replaces them.
			RemoveShopBuyList();
			PlayerData pd = PlayerData.GetInstance();
			// New cards are the last entries of the held list. For example, with 10 cards held and
			// 3 received, count is 3 and start is 7, so entries 7, 8 and 9 are drawn. The Min
			// keeps start from going negative.
			int count = Mathf.Min(Network_Web.Net_Data.GetInstance().m_stRecv_cardBuy.nCntRecvCard, pd.m_stHavePlayer.count);
			m_ShopBuyCard = new GameObject[count];
			int start = pd.m_stHavePlayer.count - count;
			for (int i = 0; i < count; i++)
			{
				HavePlayerInfo have = pd.m_stHavePlayer.m_HPInfo[start + i];
				switch ((EnumList.PLAYER_TYPE)have.type)
				{
				// No parent is passed, so these cards are created at the scene root.
				case EnumList.PLAYER_TYPE.BATTER: m_ShopBuyCard[i] = DrawBatterCard(pd.GetBatterByIndex(have.idx, have)); break;
				case EnumList.PLAYER_TYPE.PITCHER: m_ShopBuyCard[i] = DrawPitcherCard(pd.GetPitcherByIndex(have.idx, have)); break;
				case EnumList.PLAYER_TYPE.COACH: m_ShopBuyCard[i] = DrawCoachCard(pd.GetStaffByIndex(have.idx, have)); break;
				case EnumList.PLAYER_TYPE.CHEER: m_ShopBuyCard[i] = DrawCheerCard(pd.GetCheerByIndex(have.idx, have)); break;
				}
			}
		}

		public void RemoveShopBuyList()
		{
			for (int i = 0; i < m_ShopBuyCard.Length; i++)
			{
				if (m_ShopBuyCard[i] != null)
					Object.Destroy(m_ShopBuyCard[i]);
			}
			m_ShopBuyCard = new GameObject[0];
		}
		#endregion
	}
}
