/*
 * Switches back to the lobby view from its return button callback.
 */
using UIManager;
using UnityEngine;

public class SingleManager : MonoBehaviour
{
    public void CallBackReturnBtn()
    {
        ViewManager.GetInstance().ChangeView(eMANU.LOBBY);
    }
}
