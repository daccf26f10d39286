/*
 * Receives the tournament page's button callbacks; only the previous button acts, showing the
 * indicator and then switching to the lobby view.
 */
using UnityEngine;

public class TournamentPage : MonoBehaviour
{
	public void  CallBackBeginnersBtn ()
	{

	}

	public void  CallBackAmateurBtn ()
	{

	}
	
	public void  CallBackProBtn ()
	{

	}

	public void  CallBackChampionsBtn ()
	{

	}

	public void  CallBackPrevBtn ()
	{
		Indicator.GetInstance ().Active ();
		UIManager.ViewManager.GetInstance ().ChangeView( UIManager.eMANU.LOBBY);
	}

	public void  CallBackNextBtn ()
	{
	}
}
