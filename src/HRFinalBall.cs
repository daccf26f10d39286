/*
 * Keeps the count of final balls, shown in a label with a companion sprite. The count is read and
 * written through Utility.G_GetInt and G_SetInt, and every setter redraws the label. Decrementing
 * stops at 0, while incrementing has no upper bound and plays a scale pop. Start finds the child
 * sprite named finalBall and resets the count to 0. Any count set earlier is overwritten, and
 * Active_FinalBall needs that sprite found first.
 */
using UnityEngine;
using Util;
using Director;

public class HRFinalBall : MonoBehaviour
{
    public UILabel UILabel_finalBallNum;
    private UISprite UISprite_finalBallImg;
    private Data_Base.stDATAINT iFinalBallNum = new Data_Base.stDATAINT();
    private TweenScale tsScale_Text;

    /// <summary>
    /// The label and the sprite are shown or hidden together through their alpha.
    /// </summary>
    public void Active_FinalBall(bool _isActive)
    {
        if (_isActive)
        {
            this.UILabel_finalBallNum.alpha = 1f;
            this.UISprite_finalBallImg.alpha = 1f;
        }
        else
        {
            this.UILabel_finalBallNum.alpha = 0f;
            this.UISprite_finalBallImg.alpha = 0f;
        }
    }

    public void FinalBall_Initialize()
    {
        this.SetFinalBallNum(0);
        this.RefreshDraw_FinalBall();
    }

    public int GetFinalBallNum()
    {
        return Utility.G_GetInt(this.iFinalBallNum);
    }

    public void SetFinalBallNum(int _num)
    {
        Utility.G_SetInt(this.iFinalBallNum, _num);
        this.RefreshDraw_FinalBall();
    }

    public void SetFinalBallNum_Minus()
    {
        int nFinalBall = Utility.G_GetInt(this.iFinalBallNum);
        nFinalBall--;
        // The count stops at zero: decrementing 0 stays at 0.
        if (nFinalBall < 0)
        {
            nFinalBall = 0;
        }
        Utility.G_SetInt(this.iFinalBallNum, nFinalBall);
        this.RefreshDraw_FinalBall();
    }

    public void SetFinalBallNum_Plus()
    {
        int nFinalBall = Utility.G_GetInt(this.iFinalBallNum);
        nFinalBall++;
        Utility.G_SetInt(this.iFinalBallNum, nFinalBall);
        this.tsScale_Text.ResetToBeginning();
        this.tsScale_Text.PlayForward();
        this.RefreshDraw_FinalBall();

        // In a non-network game, a pending manager state of INDEMNIFY_END is replaced with
        // PLAYBOUNSSWING_EFFECT when a ball is gained.
        if ((GameManager.HRBattleManager.GetInstance().bNotyetGoState) && (GameManager.HRBattleManager.GetInstance().mNotyetGoState == EnumList.HR_STATE.HR_STATE_INDEMNIFY_END) && (MenuDirector.GetInstance().m_networkGame == EnumList.NETWORK_TYPE.NT_INGAME_NONE ) )
        {
            GameManager.HRBattleManager.GetInstance().mNotyetGoState = EnumList.HR_STATE.HR_STATE_PLAYBOUNSSWING_EFFECT;
        }
    }

    private void Start()
    {
        this.tsScale_Text = this.UILabel_finalBallNum.GetComponent<TweenScale>();
        this.UISprite_finalBallImg = ObjectTools.findChild<UISprite>(base.gameObject, "finalBall");
        this.FinalBall_Initialize();
    }

    private void RefreshDraw_FinalBall()
    {
        this.UILabel_finalBallNum.text = "" + Utility.G_GetInt(this.iFinalBallNum);
    }
}
