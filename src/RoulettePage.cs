/*
 * Button callbacks for this page: the back, shop and team handlers each activate the Indicator
 * singleton first and then ask ViewManager to switch to the lobby, shop or team view.
 */
using UnityEngine;
using UIManager;
using Director;

public class RoulettePage : MonoBehaviour {
#region LifeCycle
#endregion
#region CallBackFunction
	public void CallBackPrevBtn(){
		Indicator.GetInstance().Active();
		ViewManager.GetInstance().ChangeView(eMANU.LOBBY);
	}
	public void CallBackShopBtn(){
		Indicator.GetInstance().Active();
		// Writes -1 into slot 1 of MenuDirector's shop start array before the shop view opens.
		MenuDirector.GetInstance().m_nShopStart[1] = -1;
		ViewManager.GetInstance().ChangeView(eMANU.SHOP);
	}
	public void CallBackTeamBtn(){
		Indicator.GetInstance().Active();
		ViewManager.GetInstance().ChangeView(eMANU.TEAM);
	}
	public void CallBackTurnBtn(){
	}
	public void CallBackTurn14btn(){
	}
#endregion
}
