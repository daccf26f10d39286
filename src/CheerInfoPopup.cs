/*
 * Fills a popup for one cheer item looked up by index. It draws the card under `card`, shows the
 * description and player name, and destroys the popup on close.
 */
using UnityEngine;

public class CheerInfoPopup : MonoBehaviour {
	public GameObject card;
	public UILabel title;
	public UILabel itemName;
	public UILabel itemDesc;
	public UILabel itemGet;
	
	public void initItemInfo(int itemIndex)
	{
		Data_Base.CheerInfo cheer	= Data_Base.PlayerData.GetInstance().GetCheerByIndex(itemIndex);
		
		Data_Base.DrawPlayerCard dpcInstance = Data_Base.DrawPlayerCard.GetInstance();
		dpcInstance.DrawCheerCard(cheer, card.transform, null, 0, true, false);
		// Converts a literal backslash-n into a real newline so stored text can break lines.
		itemDesc.text = cheer.desc.Replace("\\n","\n");
		title.text = cheer.player.name;
		
	}
	
	public void callbackClose()
	{
		Destroy(gameObject);
	}
}
