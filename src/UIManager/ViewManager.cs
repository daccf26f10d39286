using UnityEngine;

namespace UIManager
{
	/// <summary>
	/// Switches the pages of scene Menu_Main. Each view is a page prefab from the asset bundles
	/// ("m_popup/" + the page's name) created under the scene's "Panel" when the view opens and
	/// destroyed when another view replaces it; the page's own OnEnable/Start set it up. The view
	/// state lives in a plain singleton, so it carries over scene loads (the title and the matches
	/// set it before Menu_Main reads it).
	/// </summary>
	public class ViewManager
	{
		/// <summary>The normal view: the lobby, where the return-user mission shows on the top frame.</summary>
		public static class E_VIEWMODE { public const eMANU NORMAL = eMANU.LOBBY; }

		private static ViewManager pInstance = null;

		public static ViewManager GetInstance()
		{
			if (pInstance == null)
			{
				pInstance = new ViewManager();
			}
			return pInstance;
		}

		/// <summary>The view shown now.</summary>
		public eMANU m_eViewMode = eMANU.LOGIN;
		/// <summary>The main page SetPrevView returns to; the main pages set it when they open.</summary>
		public eMANU m_nMainPrevView = eMANU.LOGIN;
		/// <summary>The sub page a page came from (the item page sets ITEM for the equipment page).</summary>
		public eMANU m_nSubPrevView = eMANU.LOBBY;
		/// <summary>The mode the last match result belongs to.</summary>
		public eMANU m_nInGameResult = eMANU.LOBBY;
		/// <summary>A view kept for a later ChangeView.</summary>
		public eMANU m_eViewModeNext = eMANU.LOBBY;
		/// <summary>The view an open full-screen popup (the options) stands for.</summary>
		public eMANU m_ePopupViewMode = eMANU.LOBBY;
		/// <summary>The single-mode page while view SINGLE is shown, otherwise null.</summary>
		public GameObject m_SingleMode = null;

		private GameObject m_ViewObject = null;

		/// <summary>
		/// The page prefab of each view, named after the page it runs. A view without one here is
		/// not a page of its own (it is a popup or is built by its own class).
		/// </summary>
		private static string GetViewPrefab(eMANU eView)
		{
			switch (eView)
			{
			case eMANU.LOBBY:				return "MainLobbyPage";
			case eMANU.SINGLE:				return "SingleModePage";
			case eMANU.HOMERUN:				return "HomerunPage";
			case eMANU.BATTLE:				return "Menu_Battle";
			case eMANU.TEAM:				return "TeamManagerment";
			case eMANU.SHOP:				return "NewShopPage";
			case eMANU.RECORDRANK:			return "RecordRank";
			case eMANU.CARDMIX:				return "CardMixPage";
			case eMANU.MIXFOMULA:			return "Mix_formula";
			case eMANU.ITEM:				return "HaveItemPage";
			case eMANU.FRIENDMANAGE:		return "FriendManagePage";
			case eMANU.MiSSION:				return "MissionPage";
			case eMANU.BOOKPAGE:			return "BookPage";
			case eMANU.EQUIT:				return "EquipPage";
			case eMANU.CHALLENGE:			return "Challenge_Mode";
			case eMANU.MODESELECT1:
			case eMANU.MODESELECT2:			return "ModeSelectPage";
			case eMANU.NEW_HOMERUN_BATTLE:	return "HomerunBattleModePage";
			case eMANU.NEW_SEASON_BATTLE:	return "SeasonBattleModePage";
			case eMANU.CLUBSYSTEM_:			return "CreateClubPage";
			case eMANU.CLUBHOUSE:			return "ClubHouse";
			}
			return null;
		}

		/// <summary>
		/// Closes the page shown now and opens the page of eView, even when eView is the view shown
		/// now (the page is rebuilt). MODESELECT1 and MODESELECT2 share the mode-select page; the
		/// callers set MenuDirector.m_nModeSelectPage first.
		/// </summary>
		public void ChangeView(eMANU eView)
		{
			// The mail opens as a popup over the page shown now, which stays the view (the mail's
			// return reads it).
			if (eView == eMANU.MAIL)
			{
				Util.PopupBox.GetInstance().SetMailBox();
				return;
			}
			if (m_ViewObject != null)
			{
				Object.Destroy(m_ViewObject);
				m_ViewObject = null;
			}
			m_SingleMode = null;

			m_eViewMode = eView;

			string strPrefab = GetViewPrefab(eView);
			if (strPrefab == null)
			{
				return;
			}

			GameObject prefab = AssetBundleManager.GetInstance().LoadAsset_GameObject("m_popup/" + strPrefab);
			if (prefab == null)
			{
				return;
			}

			m_ViewObject = Object.Instantiate(prefab);
			GameObject panel = GameObject.Find("Panel");
			if (panel != null)
			{
				m_ViewObject.transform.SetParent(panel.transform, false);
			}

			if (eView == eMANU.SINGLE)
			{
				m_SingleMode = m_ViewObject;
			}
			// The mode-select page picks the single modes (MODESELECT1) or the battle modes (MODESELECT2).
			if (eView == eMANU.MODESELECT1 || eView == eMANU.MODESELECT2)
			{
				m_ViewObject.GetComponent<ModeSelectPage>().SetModeType(eView == eMANU.MODESELECT1 ? 0 : 1);
			}
		}

		/// <summary>
		/// Goes back to the main page recorded in m_nMainPrevView.
		/// </summary>
		public void SetPrevView()
		{
			ChangeView(m_nMainPrevView);
		}
	}

	/// <summary>Views the pages compare m_eViewMode and m_nMainPrevView with, under their own names.</summary>
	public static class eSTATE { public const eMANU ICON = eMANU.LOBBY; }
	public static class VIEW_TYPE { public const eMANU MAIN_VIEW = eMANU.LOBBY; }
	public static class EVIEW_MODE { public const eMANU MODE_DEFAULT = eMANU.TEAM; }
}
