/*
 * Holds the consumable item buttons and an effect label; both item callbacks do nothing.
 */
using UnityEngine;

public class ui_consumeItems : MonoBehaviour {
	public GameObject[] btn_items;
	public UILabel labelEffect;
	public void callbackRosin()
	{
	}
	public void callbackSpray()
	{
	}
}
