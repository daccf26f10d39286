/*
 * Shows and hides the batting controls by sliding them with the anchor offset and toggling them
 * active, and shows or hides the bunt panel along with them. When shown, the swing button's sprite
 * follows the batter's power flag, and the swing label text comes from the text resources.
 */
using UnityEngine;

public class BattingUIInfo : MonoBehaviour {
	public BuntUIInfo buntui;
	public GameObject easyTxt;
	private bool m_visible;
	
	void Start()
	{
		CB_Util.GetInstance().LabelManegement(gameObject, "ui_batting_label0", 2);
	}
	
	public void setVisible(bool flag)
	{
		buntui.setVisible(flag);
		m_visible = flag;
		
		if(m_visible){
			// An offset of -0.1 is the shown position and 0.2 is the hidden one.
			this.gameObject.GetComponent<UIAnchor>().relativeOffset.x = -0.1f;

			if(baseBallManager.CBATTER().m_bPower == true){
				ObjectTools.findChild<UIButton>(gameObject, "levelswing", true).normalSprite = "in_game_btn_swing_pow";
			}
			else{ 
				ObjectTools.findChild<UIButton>(gameObject, "levelswing", true).normalSprite = "in_game_btn_swing";
			}
		}
		else{
			this.gameObject.GetComponent<UIAnchor>().relativeOffset.x = 0.2f;
		}
		
		this.gameObject.SetActive(flag);

		UILabel JpText = ObjectTools.findChild<UILabel>(this.gameObject, "swingLabel");
		// The label lookup may return null, so the text is set only when the label exists.
		if(JpText != null)
		{
			JpText.text		= BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text105");
		}
	}

	/// <summary>
	/// Changes only the flag and the anchor offset. The active state and the bunt panel are left as
	/// they are.
	/// </summary>
	public void setVisible_HR(bool flag)
	{
		m_visible = flag;
		
		if(m_visible){
			this.gameObject.GetComponent<UIAnchor>().relativeOffset.x = -0.1f;
		}
		else{
			this.gameObject.GetComponent<UIAnchor>().relativeOffset.x = 0.2f;		
		}
	}
	
	public bool getVisible()
	{
		return m_visible;
	}

	public void SetEasySetting()
	{
		easyTxt.SetActive(true);
	}
}
