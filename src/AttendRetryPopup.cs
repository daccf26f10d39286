/*
 * Runs an attendance-retry popup shaped as three slot-machine reels, each built from four strips
 * of seven card slots. Start finds the slots, fills them with reward cards, then sets m_bStart so
 * FixedUpdate scrolls every reel until it slows and halts. Strip 1 of each reel shows the user's
 * real retry rewards from UserInfo, while the other strips show random entries from PlayerData's
 * attendance list. Reels 00, 01 and 02 halt after 4, 5 and 6 loops, and the button callbacks wait
 * for m_bStart and for reel 02 to halt. The GameObject's name must parse as an integer: it sets
 * panel depth and is the popup key for deletion and for the retry request.
 */
using UnityEngine;
using Network_Web;
using EnumList;
using Util;

public class AttendRetryPopup : MonoBehaviour {
	public	UILabel[]		m_Title;
	public	UILabel[]		m_Text;
	public	UILabel			m_Price;
	public	UISprite		m_PriceType;
	public	UIPanel[]		m_Panel;
	public	GameObject[]	m_Roulette_00;
	public	GameObject[]	m_Roulette_01;
	public	GameObject[]	m_Roulette_02;
	public	UISprite[]		m_Check;
	public	UISpriteAnimation[] m_SelectRollAnim;

	/// <summary>
	/// Indexed [strip, column]: four strips per reel and seven slots per strip, matching the fixed
	/// 4 by 7 loops in Set_Roulette and Set_Reward.
	/// </summary>
	private GameObject[,]	m_RouletteCard_00 = new GameObject[4, 7];
	private GameObject[,]	m_RouletteCard_01 = new GameObject[4, 7];
	private GameObject[,]	m_RouletteCard_02 = new GameObject[4, 7];
	private GameObject[,]	m_RouletteBox_00 = new GameObject[4, 7];
	private GameObject[,]	m_RouletteBox_01 = new GameObject[4, 7];
	private GameObject[,]	m_RouletteBox_02 = new GameObject[4, 7];
	/// <summary>
	/// Per reel, how many times strip 0 has wrapped from the bottom back to the top; this count
	/// drives both slowing and stopping.
	/// </summary>
	private int[]			m_nRoop = new int[3]; 
	/// <summary>
	/// Per reel, how far each strip moves down in one FixedUpdate step; Set_Roulette sets it to 15
	/// at the start.
	/// </summary>
	private float[]			m_fSpeed = new float[3]; 
	/// <summary>
	/// Index of the checked choice, parsed from the clicked button's name; -1 means nothing is
	/// picked yet, and CallBack_Yes refuses to send until it changes.
	/// </summary>
	public	int				nSelect = -1;
	/// <summary>
	/// Each reel flag stays true while that reel is spinning; its Move method clears it once the
	/// reel halts.
	/// </summary>
	private bool			m_bRoulette_00;
	private bool			m_bRoulette_01;
	private bool			m_bRoulette_02;
	/// <summary>
	/// Set only at the end of Start, so FixedUpdate and the button callbacks do nothing until slots
	/// and cards exist.
	/// </summary>
	private bool			m_bStart;

	void Start () {
		// Both panels draw one depth above the popup's own key. int.Parse throws a FormatException
		// if the object's name is not an integer.
		m_Panel[0].depth = int.Parse(this.name) + 1;
		m_Panel[1].depth = int.Parse(this.name) + 1;
		Set_Title ();
		Set_Roulette ();
		Set_Reward ();
		
		// The order matters: Set_Reward needs the boxes that Set_Roulette finds, and the reels
		// must not move before their cards exist.
		m_bStart = true;

		m_bRoulette_00 = true;
		m_bRoulette_01 = true;
		m_bRoulette_02 = true;

		Sound_Control.GetInstance ().Play_MultySound (CM_SOUND.MEFF13);
	}

	void FixedUpdate () {
		if( !m_bStart ) return;

		if (m_bRoulette_00)	Move_Roulette_00 ();
		if (m_bRoulette_01)	Move_Roulette_01 ();
		if (m_bRoulette_02)	Move_Roulette_02 ();
	}

	//================================================
	///         Set_Title
	//================================================
	private	void Set_Title() {
		m_Title [0].text = BpTextResourceManager.GetInstance ().GetStringWithKey ("attend_text4");
		m_Title [1].text = BpTextResourceManager.GetInstance ().GetStringWithKey ("attend_text1");
	}

	//================================================
	///         Set_Roulette
	//================================================
	private void Set_Roulette() {
		// Finds slot boxes by name under each strip, e.g. k = 3 formats as "03_RouletteBox". Slots
		// that are already found are kept.
		for (int i = 0; i < 4; i++) {
			for (int k = 0; k < 7; k++) {
				if( m_RouletteBox_00[i, k] == null )		m_RouletteBox_00[i, k] = ObjectTools.findChild( m_Roulette_00[i], string.Format ("{0:00}_RouletteBox", k));
				if( m_RouletteBox_01[i, k] == null )		m_RouletteBox_01[i, k] = ObjectTools.findChild( m_Roulette_01[i], string.Format ("{0:00}_RouletteBox", k));
				if( m_RouletteBox_02[i, k] == null )		m_RouletteBox_02[i, k] = ObjectTools.findChild( m_Roulette_02[i], string.Format ("{0:00}_RouletteBox", k));
			}
		}		
		
		// Every reel starts at zero loops and speed 15.
		for( int i = 0 ; i < m_nRoop.Length ; i++ )	{	m_nRoop[i] = 0;		m_fSpeed[i] = 15;	}
	}

	//================================================
	///         Set_Reward
	//================================================
	private	void Set_Reward() {
		// Holds the real retry rewards, stored as [reel, column] in nRetry_type, nRetry_idx and
		// strRetryName, plus the retry price.
		Data_Base.UserInfo.ST_ATTEND_DATA tmpAttendData = Data_Base.UserInfo.GetInstance ().m_stUserInfo.stUseAttendData;

		m_Text [0].text = BpTextResourceManager.GetInstance ().GetStringWithKey ("attend_text5");
		m_Text [1].text = BpTextResourceManager.GetInstance ().GetStringWithKey ("ui_single_rewardOK_label7");

		m_Price.text = string.Format ("{0}", tmpAttendData.nRetry_price);
		m_PriceType.spriteName = CB_Util.GetInstance ().Get_PriceType (tmpAttendData.nRetry_priceType);

		GameObject	objCardPrefab = AssetBundleManager.GetInstance ().LoadAsset_GameObject (string.Format ("c_popup/RewardCard"));
		// If the first load returns null, the same asset is requested once more; a second null
		// still reaches Instantiate.
		if( objCardPrefab == null)		objCardPrefab = AssetBundleManager.GetInstance ().LoadAsset_GameObject (string.Format ("c_popup/RewardCard"));

		for (int i = 0; i < 4; i++) {
			for (int k = 0; k < 7; k++) {
				// Slots already filled are skipped, so a second call only fills empty slots.
				if( m_RouletteCard_00[i, k] == null ) {
					// Only strip 1 shows the real rewards for this reel: reel 00 reads row 0 of
					// the attendance arrays, reel 01 row 1 and reel 02 row 2.
					if( i == 1 ) {
						// The card is spawned at the box's local position and then parented.
						// Setting transform.parent keeps the world position, which is why
						// localPosition is set again to (0, 2, 0) right after.
						m_RouletteCard_00[i, k] = GameObject.Instantiate (objCardPrefab, m_RouletteBox_00[i,k].transform.localPosition, m_RouletteBox_00[i,k].transform.rotation);
						m_RouletteCard_00[i, k].GetComponent<RewardCard>().DrawAttendCard (tmpAttendData.nRetry_type[0, k], tmpAttendData.nRetry_idx[0, k], 1);
						m_RouletteCard_00[i, k].transform.parent            = m_RouletteBox_00[i,k].transform;
						m_RouletteCard_00[i, k].transform.localPosition     = new Vector3 (0f, 2f, 0f);
						// The collider is turned off so the card does not catch clicks meant for
						// the popup's buttons.
						m_RouletteCard_00[i, k].GetComponent<BoxCollider> ().enabled = false;

						// One "00_Label" per strip is assigned for every column k, so the name
						// from column 6 is the one left showing.
						ObjectTools.findChild<UILabel> (m_Roulette_00[i], "00_Label").text = tmpAttendData.strRetryName[0, k];

						// Ball, GM, GP and ALL cards are drawn at 0.65 scale and every other type
						// at 0.4. On the other paths this switch overrides the 0.65 scale set just
						// before it.
						switch( tmpAttendData.nRetry_type[0, k] )	{
						case (int)EnumList.CB_TYPE.BALL	: 	m_RouletteCard_00[i, k].transform.localScale = new Vector3 (0.65f, 0.65f, 1.0f);	break;
						case (int)EnumList.CB_TYPE.GM	:
						case (int)EnumList.CB_TYPE.GP	:
						case (int)EnumList.CB_TYPE.ALL 	: 	m_RouletteCard_00[i, k].transform.localScale = new Vector3 (0.65f, 0.65f, 1.0f);	break;
						default			: 	m_RouletteCard_00[i, k].transform.localScale = new Vector3 (0.4f, 0.4f, 1.0f);	break;
						}
					}
					else {
						// Random.Range with int bounds excludes the upper bound, so this picks any
						// index of m_AttendData. An empty list gives 0, and the indexer on the
						// next line then fails.
						int tmpRetryNum = UnityEngine.Random.Range(0, Data_Base.PlayerData.GetInstance().m_AttendData.Count);
						Data_Base.PlayerData.stAttendData tmpRetryData = Data_Base.PlayerData.GetInstance().m_AttendData[tmpRetryNum];

						m_RouletteCard_00[i, k] = GameObject.Instantiate (objCardPrefab, m_RouletteBox_00[i,k].transform.localPosition, m_RouletteBox_00[i,k].transform.rotation);
						m_RouletteCard_00[i, k].GetComponent<RewardCard>().DrawAttendCard (tmpRetryData.nRetry_type[k], tmpRetryData.nRetry_idx[k], 1);
						m_RouletteCard_00[i, k].transform.parent            = m_RouletteBox_00[i,k].transform;
						m_RouletteCard_00[i, k].transform.localScale = new Vector3 (0.65f, 0.65f, 1.0f);
						m_RouletteCard_00[i, k].transform.localPosition     = new Vector3 (0f, 2f, 0f);
						m_RouletteCard_00[i, k].GetComponent<BoxCollider> ().enabled = false;

						ObjectTools.findChild<UILabel> (m_Roulette_00[i], "00_Label").text = tmpRetryData.strRetryName[k];

						switch( tmpRetryData.nRetry_type[k] )	{
						case (int)EnumList.CB_TYPE.BALL	: 	m_RouletteCard_00[i, k].transform.localScale = new Vector3 (0.65f, 0.65f, 1.0f);	break;
						case (int)EnumList.CB_TYPE.GM	:	
						case (int)EnumList.CB_TYPE.GP	:	
						case (int)EnumList.CB_TYPE.ALL 	: 	m_RouletteCard_00[i, k].transform.localScale = new Vector3 (0.65f, 0.65f, 1.0f);	break;
						default			: 	m_RouletteCard_00[i, k].transform.localScale = new Vector3 (0.4f, 0.4f, 1.0f);	break;
						}
					}
				}
				else {
				}

				if( m_RouletteCard_01[i, k] == null ) {
					if( i == 1 ) {
						m_RouletteCard_01[i, k] = GameObject.Instantiate (objCardPrefab, m_RouletteBox_01[i,k].transform.localPosition, m_RouletteBox_01[i,k].transform.rotation);
						m_RouletteCard_01[i, k].GetComponent<RewardCard>().DrawAttendCard (tmpAttendData.nRetry_type[1, k], tmpAttendData.nRetry_idx[1, k], 1);
						m_RouletteCard_01[i, k].transform.parent            = m_RouletteBox_01[i,k].transform;
						m_RouletteCard_01[i, k].transform.localScale = new Vector3 (0.65f, 0.65f, 1.0f);
						m_RouletteCard_01[i, k].transform.localPosition     = new Vector3 (0f, 2f, 0f);
						m_RouletteCard_01[i, k].GetComponent<BoxCollider> ().enabled = false;

						ObjectTools.findChild<UILabel> (m_Roulette_01[i], "00_Label").text = tmpAttendData.strRetryName[1, k];

						switch( tmpAttendData.nRetry_type[1, k] )	{
						case (int)EnumList.CB_TYPE.BALL	: 	m_RouletteCard_01[i, k].transform.localScale = new Vector3 (0.65f, 0.65f, 1.0f);	break;
						case (int)EnumList.CB_TYPE.GM	:	
						case (int)EnumList.CB_TYPE.GP	:	
						case (int)EnumList.CB_TYPE.ALL 	: 	m_RouletteCard_01[i, k].transform.localScale = new Vector3 (0.65f, 0.65f, 1.0f);	break;
						default			: 	m_RouletteCard_01[i, k].transform.localScale = new Vector3 (0.4f, 0.4f, 1.0f);	break;
						}
					}
					else {
						int tmpRetryNum = UnityEngine.Random.Range(0, Data_Base.PlayerData.GetInstance().m_AttendData.Count);
						Data_Base.PlayerData.stAttendData tmpRetryData = Data_Base.PlayerData.GetInstance().m_AttendData[tmpRetryNum];

						m_RouletteCard_01[i, k] = GameObject.Instantiate (objCardPrefab, m_RouletteBox_01[i,k].transform.localPosition, m_RouletteBox_01[i,k].transform.rotation);
						m_RouletteCard_01[i, k].GetComponent<RewardCard>().DrawAttendCard (tmpRetryData.nRetry_type[k], tmpRetryData.nRetry_idx[k], 1);
						m_RouletteCard_01[i, k].transform.parent            = m_RouletteBox_01[i,k].transform;
						m_RouletteCard_01[i, k].transform.localScale = new Vector3 (0.65f, 0.65f, 1.0f);
						m_RouletteCard_01[i, k].transform.localPosition     = new Vector3 (0f, 2f, 0f);
						m_RouletteCard_01[i, k].GetComponent<BoxCollider> ().enabled = false;

						ObjectTools.findChild<UILabel> (m_Roulette_01[i], "00_Label").text = tmpRetryData.strRetryName[k];

						switch( tmpRetryData.nRetry_type[k] )	{
						case (int)EnumList.CB_TYPE.BALL	: 	m_RouletteCard_01[i, k].transform.localScale = new Vector3 (0.65f, 0.65f, 1.0f);	break;
						case (int)EnumList.CB_TYPE.GM	:	
						case (int)EnumList.CB_TYPE.GP	:	
						case (int)EnumList.CB_TYPE.ALL 	: 	m_RouletteCard_01[i, k].transform.localScale = new Vector3 (0.65f, 0.65f, 1.0f);	break;
						default			: 	m_RouletteCard_01[i, k].transform.localScale = new Vector3 (0.4f, 0.4f, 1.0f);	break;
						}
					}
				}
				else {
				}
				
				if( m_RouletteCard_02[i, k] == null ) {
					if( i == 1 ) {
						m_RouletteCard_02[i, k] = GameObject.Instantiate (objCardPrefab, m_RouletteBox_02[i,k].transform.localPosition, m_RouletteBox_02[i,k].transform.rotation);
						m_RouletteCard_02[i, k].GetComponent<RewardCard>().DrawAttendCard (tmpAttendData.nRetry_type[2, k], tmpAttendData.nRetry_idx[2, k], 1);
						m_RouletteCard_02[i, k].transform.parent            = m_RouletteBox_02[i,k].transform;
						m_RouletteCard_02[i, k].transform.localScale = new Vector3 (0.65f, 0.65f, 1.0f);
						m_RouletteCard_02[i, k].transform.localPosition     = new Vector3 (0f, 2f, 0f);
						m_RouletteCard_02[i, k].GetComponent<BoxCollider> ().enabled = false;

						ObjectTools.findChild<UILabel> (m_Roulette_02[i], "00_Label").text = tmpAttendData.strRetryName[2, k];

						switch( tmpAttendData.nRetry_type[2, k] )	{
						case (int)EnumList.CB_TYPE.BALL	: 	m_RouletteCard_02[i, k].transform.localScale = new Vector3 (0.65f, 0.65f, 1.0f);	break;
						case (int)EnumList.CB_TYPE.GM	:	
						case (int)EnumList.CB_TYPE.GP	:	
						case (int)EnumList.CB_TYPE.ALL 	: 	m_RouletteCard_02[i, k].transform.localScale = new Vector3 (0.65f, 0.65f, 1.0f);	break;
						default			: 	m_RouletteCard_02[i, k].transform.localScale = new Vector3 (0.4f, 0.4f, 1.0f);	break;
						}
					}
					else {
						int tmpRetryNum = UnityEngine.Random.Range(0, Data_Base.PlayerData.GetInstance().m_AttendData.Count);
						Data_Base.PlayerData.stAttendData tmpRetryData = Data_Base.PlayerData.GetInstance().m_AttendData[tmpRetryNum];

						m_RouletteCard_02[i, k] = GameObject.Instantiate (objCardPrefab, m_RouletteBox_02[i,k].transform.localPosition, m_RouletteBox_02[i,k].transform.rotation);
						m_RouletteCard_02[i, k].GetComponent<RewardCard>().DrawAttendCard (tmpRetryData.nRetry_type[k], tmpRetryData.nRetry_idx[k], 1);
						m_RouletteCard_02[i, k].transform.parent            = m_RouletteBox_02[i,k].transform;
						m_RouletteCard_02[i, k].transform.localScale = new Vector3 (0.65f, 0.65f, 1.0f);
						m_RouletteCard_02[i, k].transform.localPosition     = new Vector3 (0f, 2f, 0f);
						m_RouletteCard_02[i, k].GetComponent<BoxCollider> ().enabled = false;

						ObjectTools.findChild<UILabel> (m_Roulette_02[i], "00_Label").text = tmpRetryData.strRetryName[k];

						switch( tmpRetryData.nRetry_type[k] )	{
						case (int)EnumList.CB_TYPE.BALL	: 	m_RouletteCard_02[i, k].transform.localScale = new Vector3 (0.65f, 0.65f, 1.0f);	break;
						case (int)EnumList.CB_TYPE.GM	:	
						case (int)EnumList.CB_TYPE.GP	:	
						case (int)EnumList.CB_TYPE.ALL 	: 	m_RouletteCard_02[i, k].transform.localScale = new Vector3 (0.65f, 0.65f, 1.0f);	break;
						default			: 	m_RouletteCard_02[i, k].transform.localScale = new Vector3 (0.4f, 0.4f, 1.0f);	break;
						}
					}
				}
				else {
				}
			}
		}
	}

	//================================================
	///         Move_Roulette
	//================================================
	private	void Move_Roulette_00() {
		// Moves every strip down by the reel's speed. A strip at or below -225 jumps back to 75, a
		// 300-unit cycle that equals four strips spaced 75 apart, and any overshoot past -225 is
		// dropped.
		for (int i = 0; i < m_Roulette_00.Length; i++) {
			m_Roulette_00[i].transform.localPosition = new Vector3( 0, m_Roulette_00[i].transform.localPosition.y - m_fSpeed[0], 0);

			if( m_Roulette_00[i].transform.localPosition.y <= -225 ) {
				m_Roulette_00[i].transform.localPosition = new Vector3( 0, 75, 0);
				// Only strip 0 counts loops, so one increment means one full turn of the reel.
				if( i == 0 )		m_nRoop[0] ++;
			}
		}

		// y is exactly 75 only in the step where strip 0 just wrapped, so the speed changes once
		// per loop. It takes effect from the next step: loop 2 gives 10, loop 3 gives 5, loop 4
		// gives 1.
		if( m_Roulette_00[0].transform.localPosition.y == 75 ) {
			if( m_nRoop[0] == 1 )		m_fSpeed[0] = 15;
			else if( m_nRoop[0] == 2 )	m_fSpeed[0] = 10;
			else if( m_nRoop[0] == 3 )	m_fSpeed[0] = 5;
			else if( m_nRoop[0] == 4 )	m_fSpeed[0] = 1;
		}

		// On the last loop, speed 1 lets strip 1 move down one unit per step until it lands
		// exactly on y = 0. This centers the real-reward strip before the reel halts and its spin
		// animation stops.
		if( m_nRoop[0] == 4 ) {
			if( m_Roulette_00[1].transform.localPosition.y == 0 ) {
				m_bRoulette_00 = false;
				m_SelectRollAnim[0].enabled = false;

				Sound_Control.GetInstance ().Play_MultySound (CM_SOUND.MEFF_2_18);
			}
		}
	}
	/// <summary>
	/// Works like Move_Roulette_00, but it keeps speed 15 through loop 2, slows at loops 3 and 4,
	/// runs at speed 1 in loop 5, and halts there.
	/// </summary>
	private	void Move_Roulette_01() {
		for (int i = 0; i < m_Roulette_01.Length; i++) {
			m_Roulette_01[i].transform.localPosition = new Vector3( 0, m_Roulette_01[i].transform.localPosition.y - m_fSpeed[1], 0);
			
			if( m_Roulette_01[i].transform.localPosition.y <= -225 ) {
				m_Roulette_01[i].transform.localPosition = new Vector3( 0, 75, 0);
				if( i == 0 )		m_nRoop[1] ++;
			}
		}
		
		if( m_Roulette_01[0].transform.localPosition.y == 75 ) {
			if( m_nRoop[1] == 2 )		m_fSpeed[1] = 15;
			else if( m_nRoop[1] == 3 )	m_fSpeed[1] = 10;
			else if( m_nRoop[1] == 4 )	m_fSpeed[1] = 5;
			else if( m_nRoop[1] == 5 )	m_fSpeed[1] = 1;
		}

		if( m_nRoop[1] == 5 ) {
			if( m_Roulette_01[1].transform.localPosition.y == 0 ) {
				m_bRoulette_01 = false;
				m_SelectRollAnim[1].enabled = false;
				Sound_Control.GetInstance ().Play_MultySound (CM_SOUND.MEFF_2_18);
			}
		}
	}
	/// <summary>
	/// Works like Move_Roulette_00, but it holds speed 10 through loops 3 and 4, runs at 5 in loop
	/// 5, and halts in loop 6.
	/// </summary>
	private	void Move_Roulette_02() {
		for (int i = 0; i < m_Roulette_02.Length; i++) {
			m_Roulette_02[i].transform.localPosition = new Vector3( 0, m_Roulette_02[i].transform.localPosition.y - m_fSpeed[2], 0);
			
			if( m_Roulette_02[i].transform.localPosition.y <= -225 ) {
				m_Roulette_02[i].transform.localPosition = new Vector3( 0, 75, 0);
				if( i == 0 )		m_nRoop[2] ++;
			}
		}
		
		if( m_Roulette_02[0].transform.localPosition.y == 75 ) {
			if( m_nRoop[2] == 2 )		m_fSpeed[2] = 15;
			else if( m_nRoop[2] == 3 )	m_fSpeed[2] = 10;
			else if( m_nRoop[2] == 5 )	m_fSpeed[2] = 5;
			else if( m_nRoop[2] == 6 )	m_fSpeed[2] = 1;
		}
		
		if( m_nRoop[2] == 6 ) {
			if( m_Roulette_02[1].transform.localPosition.y == 0 ) {
				m_bRoulette_02 = false;
				m_SelectRollAnim[2].enabled = false;
				// Halting this reel stops the sound that is playing before the stop effect plays,
				// and it ends the spin. After this the callbacks below accept input.
				Sound_Control.GetInstance ().Stop_Sound ();
				Sound_Control.GetInstance ().Play_MultySound (CM_SOUND.MEFF_2_18);
			}
		}
	}

	/// <summary>
	/// The button's name must be an integer index into m_Check. The selected check is shown and all
	/// others drop to near-zero alpha.
	/// </summary>
	private	void CallBack_Check(GameObject _Button) {
		if( !m_bStart )					return;
		if( m_bRoulette_02 )			return;

		Sound_Control.GetInstance ().Play_MultySound (CM_SOUND.MEFF_2_22);

		nSelect = int.Parse (_Button.name);

		for( int i = 0 ; i < m_Check.Length ; i++ ){	m_Check[i].alpha = 0.01f;	}
		m_Check [nSelect].alpha = 255f;
	}

	/// <summary>
	/// Needs a selection. It keeps only the selected index in nChoice_idx, sets the others to -1,
	/// closes this popup and the one keyed one above it, then writes the data back and sends the
	/// choice request.
	/// </summary>
	private	void CallBack_Yes() {
		if( !m_bStart )				return;
		if( m_bRoulette_02 )		return;
		if( nSelect == -1 )			return;

		Sound_Control.GetInstance ().Play_MultySound (CM_SOUND.MEFF_2_21);

		Data_Base.UserInfo.ST_ATTEND_DATA tmpData = Data_Base.UserInfo.GetInstance ().m_stUserInfo.stUseAttendData;
		for (int i = 0; i < tmpData.nChoice_idx.Length; i++) {
			if( i != nSelect )	tmpData.nChoice_idx[i] = -1;
		}

		int tmpKey = int.Parse (this.name);
		PopupBox.GetInstance ().DeletePopup (tmpKey + 1);
		PopupBox.GetInstance ().DeletePopup (tmpKey);

		Data_Base.UserInfo.GetInstance ().m_stUserInfo.stUseAttendData = tmpData;
		Net_Mgr.GetInstance().Web_Request( eWEBCOMM.LOGIN_ATDSEVENDAYSCHOICE ); 
		MainLobbyPage.GetInstance ().SetPopupStatus (50);
	}	

	//================================================
	///         CallBack_Retry
	//================================================
	private	void CallBack_Retry() {
		if( !m_bStart )				return;
		if( m_bRoulette_02 )		return;

		Sound_Control.GetInstance ().Play_MultySound (CM_SOUND.MEFF02);

		Data_Base.UserInfo.ST_ATTEND_DATA tmpData = Data_Base.UserInfo.GetInstance ().m_stUserInfo.stUseAttendData;
		// Records the retry and stores this popup's key and the key one above it, the same pair
		// that CallBack_Yes deletes, before sending the retry request. No selection is needed
		// here.
		tmpData.nRetryCount = 1;
		tmpData.nKey = int.Parse (this.name);
		tmpData.nKey2 = tmpData.nKey + 1;
		Data_Base.UserInfo.GetInstance ().m_stUserInfo.stUseAttendData = tmpData;
		Net_Mgr.GetInstance ().Web_Request (EnumList.eWEBCOMM.LOGIN_ATDSEVENTDAYSRETRY);
	}
}
