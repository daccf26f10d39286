/*
 * Shows or hides the bunt controls, filling the right and left bunt labels from the text resources
 * and sliding the panel with its anchor offset.
 */
using UnityEngine;

public class BuntUIInfo : MonoBehaviour {

	private bool m_visible;
	
	void Start()
	{
	}
	void Update()
	{
	
	}
	public void setVisible(bool flag)
	{
		m_visible = flag;
		// When showing, the labels are filled before activation and the offset is set to 0.07.
		// When hiding, the offset is set to -0.2 before deactivating.
		if(m_visible){
			UILabel RbuntlabelObj = ObjectTools.findChild<UILabel>(this.gameObject , "RBuntLabel");
			if(RbuntlabelObj != null)
			{
				RbuntlabelObj.text		= BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text104");
			}
			UILabel LbuntlabelObj = ObjectTools.findChild<UILabel>(this.gameObject , "LBuntLabel");
			if(LbuntlabelObj != null)
			{
				LbuntlabelObj.text		= BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text103");
			}
			
			this.gameObject.SetActive(flag);
			this.gameObject.GetComponent<UIAnchor>().relativeOffset.x = 0.07f;
		}
		else{
			this.gameObject.GetComponent<UIAnchor>().relativeOffset.x = -0.2f;
			this.gameObject.SetActive(flag);
		}
	}	


	public bool getVisible()
	{
		return m_visible;
	}
}
