/*
 * Passes the number before the first underscore in this object's name onward.
 */
using UnityEngine;

public class ReAccept_Btn : MonoBehaviour {
	#region LifeCycle
	#endregion
	#region CallBack
	public void GetHoldPlayerBtn(){
		SevenDays.GetInstance().OnClickSelectHoldPlayer(int.Parse(gameObject.name.Split('_')[0]));
	}
	#endregion
}
