/*
 * Fills one row of a grade reward list. Each Set_ method spawns a RewardCard from the c_popup
 * asset path under m_Parent, writes a colored grade title plus the card's name, and sets the
 * background, effect, plus and lock from its flags. Set_Item serves user-level and challenge-star
 * lists, Set_HonorItem serves honor levels, and Set_ClubItem serves club grades, taking its text
 * from Get_ClubGradeText. A masked row gets the disabled background and the lock; an unmasked row
 * gets a background tier per three levels and shows the effect only when bThis is set.
 */
using UnityEngine;
using Data_Base;
using Util;

public class User_GradeRewardItem : MonoBehaviour {
	/// <summary>
	/// Shown exactly when the row is masked (bMask).
	/// </summary>
	public GameObject		m_Lock;
	public GameObject		m_Parent;
	public GameObject		m_Effect;
	/// <summary>
	/// Shown when bLast is passed as true.
	/// </summary>
	public GameObject		m_Plus;
	public UISprite			m_GradeIcon;
	public UILabel[]		m_TitleText;		
	public UILabel[]		m_TitleTextCenterAlign;		
	public UISprite			m_BackGround;


	/// <summary>
	/// Sets the item.
	/// </summary>
	/// <param name="bMask">If set to <c>true</c> b mask.</param>
	/// <param name="bThis">If set to <c>true</c> b this.</param>
	/// <param name="bLast">If set to <c>true</c> b last.</param>
	/// <param name="type">Type.</param>
	/// <param name="index">Index.</param>
	/// <param name="count">Count.</param>
	/// <param name="level">Level.</param>
	/// <param name="listType">List type.</param>
	public void Set_Item( bool bMask, bool bThis, bool bLast, int type, int index, int count,int level, EnumList.eREWARD_LIST_TYPE listType ){
		GameObject	basicObject = AssetBundleManager.GetInstance().LoadAsset_GameObject( string.Format("c_popup/RewardCard") );
		GameObject	instObject  = null;
		
		// The card is created at m_Parent's local position and rotation, then m_Parent is handed
		// to DrawRewardCard.
		instObject = Instantiate( basicObject, m_Parent.transform.localPosition, m_Parent.transform.rotation );
		instObject.GetComponent<RewardCard>().DrawRewardCard( type, index, count, 0, m_Parent );

		// For a reward index that is a card or equipment item, the card's own name label is
		// hidden. Its text is still copied into the row title below.
		if( Utility.GetInstance().DB_Use_CardItemCheck(index, false) || Utility.GetInstance().DB_Use_EquipItemCheck(index, false) ) 
		    instObject.GetComponent<RewardCard>().m_CardName.gameObject.SetActive(false);

		string desc = string.Empty;		
		// Clears both label pairs so that only the pair chosen by listType shows text. A listType
		// outside the two cases leaves all four labels empty.
		m_TitleText [0].text = m_TitleText [1].text = m_TitleTextCenterAlign [0].text = m_TitleTextCenterAlign [1].text = string.Empty;

		switch( listType ) {
		case EnumList.eREWARD_LIST_TYPE.USER_LEVEL:
			desc = BpTextResourceManager.GetInstance ().GetStringIndexWithKey ("EQUIP_BUY_LIMIT_0", level);
			// [a0ff00] … [-] is an NGUI color tag that wraps the grade name ahead of the reward
			// text.
			desc = string.Format ("[a0ff00]{0}[-] {1}", desc, BpTextResourceManager.GetInstance ().GetStringWithKey ("grade_rewardtext1"));
			m_GradeIcon.spriteName = string.Format ("PlayerGrade_{0:00}", level + 1);			
			m_TitleText[0].text = desc;
			m_TitleText [1].text = instObject.GetComponent<RewardCard> ().m_CardName.text;

			if( bMask ) {
				m_BackGround.spriteName = string.Format ("grade_box_bg_disable");
			} else {
				// The background tier is the level divided by 3, rounded up. Levels 1–3 give 1,
				// level 4 gives 2, level 19 gives 7, and level 0 gives 0.
				int remain = level % 3;
				int nDat = level / 3;++nDat;
				if (remain == 0) --nDat;				
				m_BackGround.spriteName = string.Format ("grade_box_bg_{0}", nDat);				
				// Masked rows never touch m_Effect, so it keeps whatever active state it already
				// had.
				m_Effect.SetActive (bThis);
			}
			break;
		case EnumList.eREWARD_LIST_TYPE.CHALLENGE_STAR:
			// The localized text is used as a format string, with the level filling {0}.
			desc = string.Format (BpTextResourceManager.GetInstance().GetStringWithKey ("CHALLENGE_STAR_REWARD_DESC1"), level);
			desc = desc + " " + BpTextResourceManager.GetInstance().GetStringWithKey ("CHALLENGE_STAR_REWARD_DESC2");
		    m_GradeIcon.spriteName = string.Empty;
			m_TitleTextCenterAlign[0].text = desc;
			m_TitleTextCenterAlign [1].text = instObject.GetComponent<RewardCard> ().m_CardName.text;
			
			if( bMask ) {
				m_BackGround.spriteName = string.Format ("grade_box_bg_disable");
			} else {
				// Challenge-star rows use the tier-1 background whatever the level.
				m_BackGround.spriteName = string.Format ("grade_box_bg_{0}", 1);				
				m_Effect.SetActive (bThis);
			}
			break;
		}

		m_Plus.SetActive (bLast);
		m_Lock.SetActive (bMask);
	}
	
	public void Set_HonorItem( bool bMask, bool bThis, bool bLast, int type, int index, int count,int level ){
		// Only the center-aligned labels are cleared here; the left-aligned ones are overwritten
		// below.
		m_TitleTextCenterAlign [0].text = m_TitleTextCenterAlign [1].text = string.Empty;

		GameObject	basicObject = AssetBundleManager.GetInstance().LoadAsset_GameObject( string.Format("c_popup/RewardCard") );
		GameObject	instObject  = null;
		
		instObject = Instantiate( basicObject, m_Parent.transform.localPosition, m_Parent.transform.rotation );
		instObject.GetComponent<RewardCard>().DrawRewardCard( type, index, count, 0, m_Parent );

		if( Utility.GetInstance().DB_Use_CardItemCheck(index, false) || Utility.GetInstance().DB_Use_EquipItemCheck(index, false) ) 
			instObject.GetComponent<RewardCard>().m_CardName.gameObject.SetActive(false);

		string sName = BpTextResourceManager.GetInstance().GetStringIndexWithKey("usergrade_text1",level);
		sName = string.Format ("[a0ff00]{0}[-] {1}", sName, BpTextResourceManager.GetInstance ().GetStringWithKey ("grade_rewardtext1"));
		
		m_TitleText[0].text = sName;
		m_TitleText [1].text = instObject.GetComponent<RewardCard> ().m_CardName.text;
		
		
		if( bMask ) {
			m_BackGround.spriteName = string.Format ("grade_box_bg_disable");
		}
		else {
			int remain = level % 3;
			int nDat = level / 3;++nDat;
			if(remain == 0) --nDat;				
			m_BackGround.spriteName = string.Format ("grade_box_bg_{0}", nDat);			
			m_Effect.SetActive(bThis);
		}	
		
		// The honor icon index is one above the level, so level 2 shows "HonorGrade_03".
		m_GradeIcon.spriteName = string.Format("HonorGrade_{0:00}", level + 1);
		m_Plus.SetActive (bLast);
		m_Lock.SetActive (bMask);
	}
    
    /// <summary>
    /// Works like Set_HonorItem, but takes its title from Get_ClubGradeText and neither sets a
    /// grade icon nor clears the center labels.
    /// </summary>
    public void Set_ClubItem(bool bMask, bool bThis, bool bLast, int type, int index, int count,int level) {
        GameObject basicObject = AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("c_popup/RewardCard"));
        GameObject instObject = null;

        instObject = Instantiate(basicObject, m_Parent.transform.localPosition, m_Parent.transform.rotation);
        instObject.GetComponent<RewardCard>().DrawRewardCard(type, index, count, 0, m_Parent);

        if (Utility.GetInstance().DB_Use_CardItemCheck(index, false) || Utility.GetInstance().DB_Use_EquipItemCheck(index, false))
            instObject.GetComponent<RewardCard>().m_CardName.gameObject.SetActive(false);

        string sName = Get_ClubGradeText(level);
        sName = string.Format("[a0ff00]{0}[-] {1}", sName, BpTextResourceManager.GetInstance().GetStringWithKey("grade_rewardtext1"));
        m_TitleText[0].text = sName;
        m_TitleText[1].text = instObject.GetComponent<RewardCard>().m_CardName.text;

        if (bMask) {
            m_BackGround.spriteName = string.Format("grade_box_bg_disable");
        }
        else {
            int remain = level % 3;
            int nDat = level / 3; ++nDat;
            if (remain == 0) --nDat;
            m_BackGround.spriteName = string.Format("grade_box_bg_{0}", nDat);
            m_Effect.SetActive(bThis);
        }
        m_Plus.SetActive(bLast);
        m_Lock.SetActive(bMask);
    }

    /// <summary>
    /// Maps 1 to D, 2 to C, 3 to B, 4 to A, and both 5 and 6 to S. Any other index yields only the
    /// suffix, and the same fixed suffix is appended in every case.
    /// </summary>
    private string Get_ClubGradeText(int index) {
        string rt = string.Empty;
        switch (index) {
            case 1:
                rt = string.Format("D");
                break;
            case 2:
                rt = string.Format("C");
                break;
            case 3:
                rt = string.Format("B");
                break;
            case 4:
                rt = string.Format("A");
                break;
            case 5:
                rt = string.Format("S");
                break;
            case 6:
                rt = string.Format("S");
                break;
        }
        return rt + "등급";
    }
}
