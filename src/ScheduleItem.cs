/*
 * Drives one entry of a season schedule list and its two buttons. SetScheduleItem either shows a
 * break-time row or shows the scores, opponent logo, home/away sprite and result sprite. It then
 * picks a game-count label or a middle-info banner and marks the entry after the stored game
 * value. The button handlers check a precondition and show a popup on failure. Otherwise they set
 * flags on singleton managers, then send a web request.
 */
using GameManager;
using Network_Web;
using UnityEngine;

public class ScheduleItem : MonoBehaviour
{
	public UILabel m_AwayScore;

	public UILabel m_HomeScore;

	public UILabel m_GameCount;

	public UITexture m_EnemyLogo;

	public UISprite m_HomeAwayLogo;

	public UISprite m_Result;

	public GameObject m_MiddleInfo;

	public GameObject m_BreakTime;

	public GameObject m_ThisGame;

	public GameObject m_btn_QuickGame;

	public UILabel m_MiddleInfoLabel;

	public UILabel m_BreakTimeLabel;

	public void SetScheduleItem(int gameCount, int HomeScore, int AwayScore, bool bBreakTime, string EnemyLogo, string HomeAway, string Result)
	{
		// The break-time branch hides every other element and returns early, so none of the other
		// arguments are used.
		if (bBreakTime)
		{
			this.m_BreakTime.SetActive(true);
			this.m_BreakTimeLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("single_menu_text_05", new object[0]);
			this.m_MiddleInfo.SetActive(false);
			this.m_GameCount.gameObject.SetActive(false);
			this.m_HomeScore.gameObject.SetActive(false);
			this.m_AwayScore.gameObject.SetActive(false);
			this.m_EnemyLogo.gameObject.SetActive(false);
			this.m_HomeAwayLogo.gameObject.SetActive(false);
			this.m_Result.gameObject.SetActive(false);
			this.m_ThisGame.SetActive(false);
			return;
		}
		this.m_HomeScore.gameObject.SetActive(true);
		this.m_AwayScore.gameObject.SetActive(true);
		this.m_EnemyLogo.gameObject.SetActive(true);
		this.m_HomeAwayLogo.gameObject.SetActive(true);
		this.m_Result.gameObject.SetActive(true);
		this.m_BreakTime.SetActive(false);
		this.m_MiddleInfo.SetActive(false);
		this.m_EnemyLogo.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_teamlogo/{0}", EnemyLogo));
		this.m_HomeAwayLogo.spriteName = HomeAway;
		// A negative value on either side blanks both labels, so no score numbers are shown.
		if (HomeScore < 0 || AwayScore < 0)
		{
			this.m_HomeScore.text = string.Empty;
			this.m_AwayScore.text = string.Empty;
		}
		else
		{
			this.m_HomeScore.text = HomeScore.ToString();
			this.m_AwayScore.text = AwayScore.ToString();
		}
		this.m_Result.spriteName = Result;
		// Resizing to the sprite only happens when a result sprite name is set. An empty Result
		// leaves the size unchanged.
		if (this.m_Result.spriteName != string.Empty)
		{
			this.m_Result.MakePixelPerfect();
		}
		// Every sixth game shows the middle-info banner instead of its number. A gameCount of 12
		// hides the count label, while 7 shows it through ScheduleItem_text0.
		if (gameCount % 6 == 0)
		{
			this.m_BreakTime.SetActive(false);
			this.m_MiddleInfo.SetActive(true);
			this.m_MiddleInfoLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("MIDDLEPURPOSE_TITLE", new object[0]);
			this.m_GameCount.gameObject.SetActive(false);
		}
		else
		{
			this.m_BreakTime.SetActive(false);
			this.m_MiddleInfo.SetActive(false);
			this.m_GameCount.gameObject.SetActive(true);
			this.m_GameCount.text = BpTextResourceManager.GetInstance().GetStringWithKey("ScheduleItem_text0", new object[]
			{
				gameCount
			});
		}
		int playedGames = Util.Utility.G_GetInt(Data_Base.PennantData.GetInstance().m_stSchedule.game);
		// The marker goes on the entry right after the stored game value. If that value is 4, only
		// the item with gameCount 5 is marked.
		if (gameCount == playedGames + 1)
		{
			this.m_ThisGame.SetActive(true);
			return;
		}
		this.m_ThisGame.SetActive(false);
	}

	public void MiddleButton()
	{
		// In post-season a popup is shown and no request is sent.
		if (SingleModePage.GetInstance().m_bPostSeason)
		{
			Util.PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("TeamPage_label32", new object[0]), BpTextResourceManager.GetInstance().GetStringWithKey("ScheduleItem_text2", new object[0]), "common2_icon_nono", string.Empty, null, 0, 0, false, false, 0, 0);
			return;
		}
		Net_Data.GetInstance().m_nSinglePopup = 1;
		Director.MenuDirector.GetInstance().m_nMiddlePurpose = 1;
		Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_SINGLE_MIDDLEPURPOSEINFO);
	}

	public void callbackQuickGame()
	{
		// A count of zero or less sets m_nPricebuyTab to 2 and opens a popup whose select handler
		// is PriceBuyEvent. No game starts.
		if (Data_Base.MaguBallData.GetInstance().m_stMaguBat.nCount <= 0)
		{
			Net_Data.GetInstance().m_nPricebuyTab = 2;
			Util.PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8", new object[0]), BpTextResourceManager.GetInstance().GetStringWithKey("LACK_MONEY_5", new object[0]), "common2_icon_nono", string.Empty, new PopupCtrl.SelectIconDelegate(PopupCtrl.GetInstance().PriceBuyEvent), -1000, 0, false, false, 0, 0);
			return;
		}
		// The match subtype, the quick-game flag and the current game count are all set before
		// GAME_SINGLE_START is sent.
		MatchManager.GetInstance().matchInfo.type_sub = EnumList.MATCH_SUBTYPE.AUTO;
		Net_Data.GetInstance().m_bQuickGame = true;
		MethodsManager.GetInstance().SetCurrentGameCount();
		Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_SINGLE_START);
	}
}
