/*
 * Runs a three-reel animation that reveals a gold total split into three parts. InitRoulette
 * divides the total, writes decoy amounts and the real parts into the reels, and starts the spin.
 * FixedUpdate then steps each running reel; a reel slows as its loop count rises and stops once
 * slot 1 sits at y 0. Stopping the third reel lifts the close mask and schedules DrawEffect02,
 * which shows the total. A skip button stops the reels early, one per tick in order.
 */
using UnityEngine;

public class GoldRoulette : MonoBehaviour
{		
	public	GameObject[]	m_Btn_Mask_ok;
	public	GameObject[]	m_RouletteBox1;
	public	GameObject[]	m_RouletteBox2;
	public	GameObject[]	m_RouletteBox3;
	public	GameObject[]	m_Effect01;
	public	GameObject		m_Effect02;
	public	UILabel[]		m_RouletteGold1;
	public	UILabel[]		m_RouletteGold2;
	public	UILabel[]		m_RouletteGold3;
	public	UILabel[]		m_labelset;
	public	UIButtonMessage	FastButton;
	
	int[]			m_nGold;
	/// <summary>
	/// A loop index shared by InitRoulette and the three reel methods. Each loop resets it before
	/// use.
	/// </summary>
	int				i;
	float[]			m_fSpeed;
	int[]			m_nRoop;
	bool			m_bStart;
	bool[]			m_bRoulette;
	public UILabel	FastButtonLabel;
	
	/// <summary>
	/// Skip stage: 0 to 2 name the next reel to stop after skip is pressed, and 3 means all three
	/// have stopped.
	/// </summary>
	int				m_nSkip;
	bool			m_bSkip;
	public UIPanel 	m_panel;
	
	public GameObject[] m_GreatExcellent = null;
	public UILabel	m_BuyDesc;
    
    void Start()
	{
		m_labelset[0].text = BpTextResourceManager.GetInstance().GetStringWithKey( "GoldRoulettePopup_text0" );
		m_BuyDesc.text = BpTextResourceManager.GetInstance().GetStringWithKey( "GoldRoulettePopup_text1" );
		m_labelset[1].text = BpTextResourceManager.GetInstance().GetStringWithKey( "TutorialNoticePopup_label0" );
		Util.Utility.GetInstance().SetLabel(this.gameObject, "btn_ok_ok", "GiftEffectPopup_label2");
		Util.Utility.GetInstance().SetLabel(this.gameObject, "btn_ok_fast", "DirectEnd_titile");
	}
	
	public void InitRoulette(int nGold = 0)
	{
		Util.Utility.GetInstance().SetLabel(this.gameObject, "_btn_ok_fast", "DirectEnd_titile");
		FastButton.functionName	= "CallBack_SkipSend";
		m_bSkip		= false;
		m_nSkip		= 0;
		FastButton.gameObject.SetActive(true);
		// Mask 0 stays active while the reels spin and makes CallBackNo and CallBackYes return
		// early. Mask 1 is shown once skip is pressed.
		m_Btn_Mask_ok[0].gameObject.SetActive(true);
		m_Btn_Mask_ok[1].gameObject.SetActive(false);
		
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF13);
	
		m_nGold				= new int[4];
		m_bRoulette			= new bool[3];
		m_fSpeed			= new float[3];
		m_nRoop				= new int[3];
		
		m_nGold[0]			= nGold;
		// Random.Range with ints excludes the upper bound, and part 3 takes the remainder, so the
		// parts sum to the total. For example, with 10000, part 1 might be 4000 and part 2 (drawn
		// from 2 to 5999) 1500, leaving 4500 for part 3.
		m_nGold[1]			= Random.Range (2, m_nGold[0]);
		m_nGold[2]			= Random.Range (2, m_nGold[0]-m_nGold[1]);
		m_nGold[3]			= m_nGold[0] - (m_nGold[1] + m_nGold[2]);
		
		for(i=0;i<m_RouletteGold1.Length;i++)
		{
			// Every slot gets a decoy between 1000 and the total. Slot 1 is then overwritten with
			// the real part, and slot 1's position decides when each reel stops.
			m_RouletteGold1[i].text = Random.Range(1000, m_nGold[0]).ToString();
			m_RouletteGold2[i].text = Random.Range(1000, m_nGold[0]).ToString();
			m_RouletteGold3[i].text = Random.Range(1000, m_nGold[0]).ToString();
		}
		m_RouletteGold1[1].text = m_nGold[1].ToString();
		m_RouletteGold2[1].text = m_nGold[2].ToString();
		m_RouletteGold3[1].text = m_nGold[3].ToString();
		
		for(i=0;i<3;i++)
		{
			m_nRoop[i]		= 0;
			m_fSpeed[i]		= 30f;
			m_bRoulette[i]	= true;
		}
		
		m_bStart			= true;
		// The object name must parse as an integer; the panel draws one depth above that number.
		m_panel.depth		= int.Parse(this.name) + 1;
	}
	
	void Update()
	{

	}
	
	void FixedUpdate()
	{
		if(m_bStart == false)
			return;
		
		if(m_bRoulette[0])
			RouletteBox1();
		if(m_bRoulette[1])
			RouletteBox2();
		if(m_bRoulette[2])
			RouletteBox3();
		
		// The stop checks run from the third reel back to the first. This way each tick advances
		// m_nSkip by at most one stage, so each reel stops on its own later tick.
		if(m_bSkip)
		{
			if(m_RouletteBox3[1].transform.localPosition.y == 0f && m_nSkip == 2)
			{
				m_bRoulette[2] = false;
				m_Effect01[2].SetActive(true);
				
				m_Effect01[2].SetActive(true);
				m_Btn_Mask_ok[0].SetActive(false);
				Invoke("DrawEffect02", 0.3f);
				
				Sound_Control.GetInstance().Stop_Sound();
				Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_18);
				
				Frame_Top.GetInstance().CallBackAllReflash(false);
				m_nSkip = 3;
			}
			if(m_RouletteBox2[1].transform.localPosition.y == 0f && m_nSkip == 1)
			{
				m_bRoulette[1] = false;
				m_Effect01[1].SetActive(true);
				
				m_nSkip = 2;
			}
			if(m_RouletteBox1[1].transform.localPosition.y == 0f && m_nSkip == 0)
			{
				m_bRoulette[0] = false;
				m_Effect01[0].SetActive(true);
				
				m_nSkip = 1;
			}
		}
	}
	
	void RouletteBox1()
	{
		for(i=0;i<m_RouletteBox1.Length;i++)
		{
			// Each tick moves every box down by the reel's speed. A box at or below -270 wraps
			// back to 180, and only box 0's wrap counts as a loop.
			m_RouletteBox1[i].transform.localPosition = new Vector3(0f, m_RouletteBox1[i].transform.localPosition.y - m_fSpeed[0], 0f);
			
			if(m_RouletteBox1[i].transform.localPosition.y <= -270f)
			{
				m_RouletteBox1[i].transform.localPosition = new Vector3(0f, 180f, 0f);
				if(i == 0)
				{
					m_nRoop[0]++;
				}
			}
		}
		
		// Speed changes only on the tick box 0 has just wrapped to 180. Loops 3, 4, 5 and 6 drop
		// it from the starting 30 to 15, 10, 5 and 1 per tick.
		if(m_RouletteBox1[0].transform.localPosition.y == 180f)
		{
			if(m_nRoop[0] == 3)
			{
				m_fSpeed[0] = 15f;
			}
			else if(m_nRoop[0] == 4)
			{
				m_fSpeed[0] = 10f;
			}
			else if(m_nRoop[0] == 5)
			{
				m_fSpeed[0] = 5f;
			}
			else if(m_nRoop[0] == 6)
			{
				m_fSpeed[0] = 1f;
			}
		}
		
		// From the sixth loop on, this reel stops on the tick where slot 1's y equals 0 exactly.
		if(m_nRoop[0] == 6)
		{
			if(m_RouletteBox1[1].transform.localPosition.y == 0f)
			{
				m_bRoulette[0] = false;
				m_Effect01[0].SetActive(true);
				
				Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_18);
			}
		}
	}
	
	void RouletteBox2()
	{
		for(i=0;i<m_RouletteBox2.Length;i++)
		{
			m_RouletteBox2[i].transform.localPosition = new Vector3( 0f, m_RouletteBox2[i].transform.localPosition.y - m_fSpeed[1], 0f );
			
			if(m_RouletteBox2[i].transform.localPosition.y <= -270f)
			{
				m_RouletteBox2[i].transform.localPosition = new Vector3( 0f, 180f, 0f );
				
				if(i == 0)
				{
					m_nRoop[1]++;
				}
			}
		}
		
		if(m_RouletteBox2[0].transform.localPosition.y == 180f)
		{
			// This reel slows one loop later than the first, at loops 4 through 7.
			if(m_nRoop[1] == 4)
			{
				m_fSpeed[1] = 15f;
			}
			else if(m_nRoop[1] == 5)
			{
				m_fSpeed[1] = 10f;
			}
			else if(m_nRoop[1] == 6)
			{
				m_fSpeed[1] = 5f;
			}
			else if(m_nRoop[1] == 7)
			{
				m_fSpeed[1] = 1f;
			}
		}
		
		if(m_nRoop[1] == 7)
		{
			if(m_RouletteBox2[1].transform.localPosition.y == 0f)
			{
				m_bRoulette[1] = false;
				m_Effect01[1].SetActive(true);				
				Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_18);
			}
		}
	}
	
	void RouletteBox3()
	{
		for(i=0;i<m_RouletteBox3.Length;i++)
		{
			m_RouletteBox3[i].transform.localPosition = new Vector3( 0f, m_RouletteBox3[i].transform.localPosition.y - m_fSpeed[2], 0f );
			
			if(m_RouletteBox3[i].transform.localPosition.y <= -270f)
			{
				m_RouletteBox3[i].transform.localPosition = new Vector3( 0f, 180f, 0f );
				
				if(i == 0)
				{
					m_nRoop[2]++;
				}
			}
		}
		
		if(m_RouletteBox3[0].transform.localPosition.y == 180f)
		{
			// Loops 5 through 8 here, one loop later again. This reel's stop is the one that lifts
			// the close mask and shows the result.
			if(m_nRoop[2] == 5)
			{
				m_fSpeed[2] = 15f;
			}
			else if(m_nRoop[2] == 6)
			{
				m_fSpeed[2] = 10f;
			}
			else if(m_nRoop[2] == 7)
			{
				m_fSpeed[2] = 5f;
			}
			else if(m_nRoop[2] == 8)
			{
				m_fSpeed[2] = 1f;
			}
		}
		
		if(m_nRoop[2] == 8)
		{
			if(m_RouletteBox3[1].transform.localPosition.y == 0f)
			{
				m_bRoulette[2] = false;
				m_Btn_Mask_ok[0].SetActive(false);
				m_Effect01[2].SetActive(true);
				
				Invoke("DrawEffect02", 0.3f);
				
				Sound_Control.GetInstance().Stop_Sound();
				Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_18);
				
				Frame_Top.GetInstance().CallBackAllReflash(false);
			}
		}
	}

	void DrawEffect02()
	{
		// With roulette tickets left, the fast button is repurposed to call CallBackReStart, which
		// requests another roulette.
		if(Network_Web.Net_Data.GetInstance().m_nGoldRouletteTicket > 0)
		{
			m_Btn_Mask_ok[1].SetActive(false);

			FastButtonLabel.text	= BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text110");
			FastButton.functionName	= "CallBackReStart";
		}

		// Totals of 20000 or more show banner 0, and totals of 10000 or more show banner 1; both
		// delay the amount text by 2.5 seconds. For example, 15000 shows banner 1, while 8000
		// shows the text at once.
		if( m_nGold[0] >= 20000 )
		{
			m_BuyDesc.text = string.Empty;
			m_GreatExcellent[0].SetActive( true );
			Invoke( "FinishedEffect02", 2.5f );
		}
		else if ( m_nGold[0] >= 10000 )
		{
			m_BuyDesc.text = string.Empty;
			m_GreatExcellent[1].SetActive( true );
			Invoke( "FinishedEffect02", 2.5f );
		}
		else
		{
			m_BuyDesc.text = BpTextResourceManager.GetInstance().GetStringWithKey("GoldRoulette_text0", m_nGold[0]);
			m_Effect02.SetActive(true);
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF07);
		}
	}

	void FinishedEffect02()
	{
		m_GreatExcellent[0].SetActive( false );
		m_GreatExcellent[1].SetActive( false );
		m_BuyDesc.text = BpTextResourceManager.GetInstance().GetStringWithKey("GoldRoulette_text0", m_nGold[0]);
		m_Effect02.SetActive(true);
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF07);
	}
	
	public void CallBackNo()
	{
		if(m_Btn_Mask_ok[0].activeSelf == true ) 
		{
			return;
		}

		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_21);
		Util.PopupBox.GetInstance().DeletePopup(int.Parse(this.name));
		// In the shop view the web view is re-enabled only when the middle tab is not 0. In the
		// item view it is always re-enabled.
		if(UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.SHOP){
			if( NewShopPage.GetInstance().m_nMiddleTab != 0){
				NewShopPage.GetInstance().WebViewEnable(0);
			}
			
		} else if(UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.ITEM){
			HaveItemPage.GetInstance().WebEnableEvent(0);
		}
	}
	
	public void CallBackYes()
	{
		if(m_Btn_Mask_ok[0].activeSelf == true) 
		{
			return;
		}

		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
		Util.PopupBox.GetInstance().DeletePopup(int.Parse(this.name));
		if(UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.SHOP){
			if( NewShopPage.GetInstance().m_nMiddleTab != 0){
				NewShopPage.GetInstance().WebViewEnable(0);
			}
			
		} else if(UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.ITEM){
			HaveItemPage.GetInstance().WebEnableEvent(0);
			
			// Differs from CallBackNo only in its sound and in reselecting cover 2 when the item
			// view is on tab 2.
			if(HaveItemPage.GetInstance().m_nSelectTab == 2){
				HaveItemPage.GetInstance().Select_Cover(HaveItemPage.GetInstance().m_nCover[2]);
			}
		}
	}
	
	public void CallBack_SkipSend()
	{
		// Only the first press counts; later presses return early until InitRoulette clears
		// m_bSkip.
		if(m_bSkip == true)
			return;
		
		m_bSkip					= true;
		m_Btn_Mask_ok[1].SetActive(true);
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF09);
	}
	
	public void CallBackReStart()
	{
		Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_GOLDROULETTE);
	}
}
