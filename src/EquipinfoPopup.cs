/*
 * Destroys its own game object when Exit is invoked.
 */
using UnityEngine;

public class EquipinfoPopup : MonoBehaviour {

	void Exit()
	{
		Destroy(this.gameObject);
	}
}
