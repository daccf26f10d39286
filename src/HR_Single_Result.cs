/*
 * Fills and shows the single-mode result panel from the values HRBattleManager holds after a
 * homerun game. The panel shows best and current score, the five judgment counts with a bar for
 * each, homerun count, max combo, a letter grade and the scouted batter's card. Start localizes
 * the labels once. Show_Single_Result is the entry point and fills the panel each time it is
 * called.
 */
using Data_Base;
using GameManager;
using UIManager;
using UnityEngine;

public class HR_Single_Result : MonoBehaviour
{
    public UILabel ULgameScore;

    public UILabel ULgameMaxCombo;

    public UILabel ULgameHomerunNum;

    public UILabel[] ULgameJudgmentNum;

    public UILabel ULgameBestScore;

    public GameObject[] ULgameSABCD;

    public UISprite[] USgameGetItem;

    public UILabel[] ULgameGetItemName;

    public GameObject[] goResultJug;

    public GameObject high_score;

    public UILabel m_TitleText;

    public UILabel m_Player;

    private void Start()
    {
        CB_Util.GetInstance().LabelManegement(gameObject, "HR_Single_Result_label0", 6);
        m_Player.text = BpTextResourceManager.GetInstance().GetStringWithKey("RESULT_text1");
        m_TitleText.text = BpTextResourceManager.GetInstance().GetStringWithKey("SingleModePage_label6");
        Util.Utility.setOffsetForTw(m_TitleText.transform, 0, -4);
        Util.Utility.setOffsetForTw(m_Player.transform, 0, -2);
        Util.Utility.setOffsetForTw(gameObject, "HR_Single_Result_label5", 5, -2);
    }

    private void Update()
    {
    }

    public void Show_Single_Result()
    {
        // Challenge mode hides the high-score marker; every other mode shows it.
        if (Director.MenuDirector.GetInstance().m_bChallengeMode)
        {
            high_score.SetActive(false);
        }
        else
        {
            high_score.SetActive(true);
        }

        gameObject.SetActive(true);

        Set_HR_Single_Result();
    }

    private void Set_HR_Single_Result()
    {
        ULgameBestScore.text = string.Empty + HRBattleManager.GetInstance().hrScore.GetBestScore();
        // Assumes ULgameJudgmentNum and iJudgment each hold at least five entries.
        for (int i = 0; i < 5; i++)
        {
            ULgameJudgmentNum[i].text = string.Empty + HRBattleManager.GetInstance().iJudgment[i];
        }
        // Each bar rises 3.15 units per hit from y -30 and is capped at 63, which is reached at 20
        // hits, so its target y runs from -30 to 33. For example, eight hits give 25.2 and a y of
        // -4.8.
        float fHeightPerHit = 3.15f;
        float fBarHeight = HRBattleManager.GetInstance().iJudgment[0] * fHeightPerHit;
        if (fBarHeight > 63f)
        {
            fBarHeight = 63f;
        }
        float fBarY = -30f + fBarHeight;
        // The inner assignment sets the tween's target y and passes the same value as the bar's
        // position, so the bar starts where the tween ends. The fixed x values place the five bars
        // in columns.
        goResultJug[0].transform.localPosition = new Vector3(0f, goResultJug[0].GetComponent<TweenPosition>().to.y = fBarY, 0f);
        fBarHeight = HRBattleManager.GetInstance().iJudgment[1] * fHeightPerHit;
        if (fBarHeight > 63f)
        {
            fBarHeight = 63f;
        }
        fBarY = -30f + fBarHeight;
        goResultJug[1].transform.localPosition = new Vector3(87f, goResultJug[1].GetComponent<TweenPosition>().to.y = fBarY, 0f);
        fBarHeight = HRBattleManager.GetInstance().iJudgment[2] * fHeightPerHit;
        if (fBarHeight > 63f)
        {
            fBarHeight = 63f;
        }
        fBarY = -30f + fBarHeight;
        goResultJug[2].transform.localPosition = new Vector3(161f, goResultJug[2].GetComponent<TweenPosition>().to.y = fBarY, 0f);
        fBarHeight = HRBattleManager.GetInstance().iJudgment[3] * fHeightPerHit;
        if (fBarHeight > 63f)
        {
            fBarHeight = 63f;
        }
        fBarY = -30f + fBarHeight;
        goResultJug[3].transform.localPosition = new Vector3(227f, goResultJug[3].GetComponent<TweenPosition>().to.y = fBarY, 0f);
        fBarHeight = HRBattleManager.GetInstance().iJudgment[4] * fHeightPerHit;
        if (fBarHeight > 63f)
        {
            fBarHeight = 63f;
        }
        fBarY = -30f + fBarHeight;
        goResultJug[4].transform.localPosition = new Vector3(284f, goResultJug[4].GetComponent<TweenPosition>().to.y = fBarY, 0f);
        ULgameHomerunNum.text = string.Empty + HRBattleManager.GetInstance().iHomerunNum;
        ULgameMaxCombo.text = string.Empty + HRBattleManager.GetInstance().hrCombo.GetMaxCombo();
        ULgameScore.text = string.Empty + HRBattleManager.GetInstance().hrScore.GetNowScore();
        // All five grade markers are hidden first so that exactly one is shown below.
        ULgameSABCD[0].SetActive(false);
        ULgameSABCD[1].SetActive(false);
        ULgameSABCD[2].SetActive(false);
        ULgameSABCD[3].SetActive(false);
        ULgameSABCD[4].SetActive(false);
        // Grades by iJudgmentScore: thresholds 75, 60, 50 and 40 map to markers 0 to 3, and
        // anything lower maps to marker 4. A score of 55 shows marker 2.
        if (HRBattleManager.GetInstance().iJudgmentScore >= 75)
        {
            ULgameSABCD[0].SetActive(true);
        }
        else if (HRBattleManager.GetInstance().iJudgmentScore >= 60)
        {
            ULgameSABCD[1].SetActive(true);
        }
        else if (HRBattleManager.GetInstance().iJudgmentScore >= 50)
        {
            ULgameSABCD[2].SetActive(true);
        }
        else if (HRBattleManager.GetInstance().iJudgmentScore >= 40)
        {
            ULgameSABCD[3].SetActive(true);
        }
        else
        {
            ULgameSABCD[4].SetActive(true);
        }
        // Draws the batter card from MenuDirector's scout data under the child named "2_get_item".
        DrawPlayerCard.GetInstance().DrawBatterCard(Director.MenuDirector.GetInstance().getScoutBatterInfoData(), ObjectTools.findChild<Transform>(gameObject, "2_get_item", true), null, 0, true, false, -1, false, true);
    }
}
