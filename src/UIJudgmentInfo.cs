/*
 * Displays the call results of a play as sprites with fade, scale and bounce tweens, plus a label
 * with the pitch name and speed. setJudgment takes two paths. An index of 10 or more plays one of
 * two effect objects, for a strikeout or a home run. A smaller index picks a sprite slot, sets its
 * image from the judgment type, resizes it and replays that slot's tweens. SetPitchingInfo reads
 * the current pitcher's thrown ball to fill the label. The TweenEnd and TweenEffectEnd methods
 * hide a slot or effect again and, in most of them, the label too.
 */
using UnityEngine;
using GameManager;

public class UIJudgmentInfo : MonoBehaviour
{
	/// <summary>
	/// Slots indexed directly by setJudgment; Start hides slots 0, 2 and 3 but leaves slot 1 as it
	/// is.
	/// </summary>
	public UISprite[] 		sprite;
    public UILabel          PitBallInfo;
	/// <summary>
	/// Element 0 is the strikeout effect and element 1 the home run effect.
	/// </summary>
	public GameObject[]	    aniEffect;


	// Use this for initialization
	void Start () {
		sprite[0].alpha = 0;
		sprite[2].alpha = 0;
        sprite[3].alpha = 0;
        PitBallInfo.alpha = 0;

		aniEffect[0].SetActive(false);
		aniEffect[1].SetActive(false);
	}

	public void setJudgment(int index,EnumList.JUDGMENT_TYPE  type){	
        // An index of 10 or more selects the effect path; types other than STRIKE_OUT and HOMERUN
        // do nothing there.
        if (index >= 10)
        {
            switch (type)
            {
            case EnumList.JUDGMENT_TYPE.STRIKE_OUT:
                aniEffect[0].SetActive(true);
                // The strikeout effect also shows the pitch label; the home run effect does not.
                SetPitchingInfo();
                // Rewinding first makes the tween replay from its start on every call, even if it
                // finished earlier.
                aniEffect[0].GetComponent<TweenPosition>().ResetToBeginning();
                aniEffect[0].GetComponent<TweenPosition>().PlayForward();
                break;
            case EnumList.JUDGMENT_TYPE.HOMERUN:
                aniEffect[1].SetActive(true);
                aniEffect[1].GetComponent<TweenPosition>().ResetToBeginning();
                aniEffect[1].GetComponent<TweenPosition>().PlayForward();
                break;
            }
        }
        else
        {
            switch (type)
            {
                // NONE hides the slot and the label and returns early, so the resize and tween
                // code below is skipped.
                case EnumList.JUDGMENT_TYPE.NONE:
                    {
                        sprite[index].GetComponent<TweenAlpha>().enabled = false;
                        sprite[index].alpha = 0;
                        PitBallInfo.alpha = 0;
                        return;
                    }
                case EnumList.JUDGMENT_TYPE.BALL:
                    sprite[index].spriteName = "in_game_69";
                    SetPitchingInfo();
                    break;
                case EnumList.JUDGMENT_TYPE.STRIKE:
                    sprite[index].spriteName = "in_game_66";
                    SetPitchingInfo();
                    break;
                case EnumList.JUDGMENT_TYPE.SAFE:
                    sprite[index].spriteName = "in_game_70";
                    break;
                case EnumList.JUDGMENT_TYPE.FOUL:
                    sprite[index].spriteName = "in_game_71";


                    {
                        // A foul while the local side bats counts toward the single-foul challenge
                        // mission.
                        if(GameManager.MatchManager.GetInstance().Match_isMyAttack()==true)
                            Data_Base.ChallengeData.GetInstance().SetChallengeMission(EnumList.eCHALLENGE_TYPE.SINGLE_FOUL, 0);
                    }

                    break;
                case EnumList.JUDGMENT_TYPE.HOMERUN:
                    sprite[index].spriteName = "in_game_txt_homerun";

                    break;
                case EnumList.JUDGMENT_TYPE.GROUND_RULE_DOUBLE:
                    sprite[index].spriteName = "in_game_txt_ground_rule_double";

                    break;
                case EnumList.JUDGMENT_TYPE.BASE_ON_BALL:
                    sprite[index].spriteName = "in_game_92";
                    SetPitchingInfo();
                    break;
                case EnumList.JUDGMENT_TYPE.HIT_BY_PITCH_BALL:
                    sprite[index].spriteName = "in_game_90";
                    break;
                case EnumList.JUDGMENT_TYPE.STRIKE_OUT:
                    sprite[index].spriteName = "in_game_67";
                    SetPitchingInfo();
                    break;
                case EnumList.JUDGMENT_TYPE.OUT_HITTER:
                // Both out kinds, and OUT_FOUL below, use the same image.
                case EnumList.JUDGMENT_TYPE.OUT_RUNNER:
                    sprite[index].spriteName = "in_game_68";
                    break;
                case EnumList.JUDGMENT_TYPE.OUT_FOUL:
                    sprite[index].spriteName = "in_game_68";
                    break;

                case EnumList.JUDGMENT_TYPE.DOUBLEPLAY:
                    sprite[index].spriteName = "in_game_txt_double_play";
                    break;
                case EnumList.JUDGMENT_TYPE.COUNT3:
                    sprite[index].spriteName = "in_game_22";
                    break;
                case EnumList.JUDGMENT_TYPE.COUNT2:
                    sprite[index].spriteName = "in_game_21";
                    break;
                case EnumList.JUDGMENT_TYPE.COUNT1:
                    sprite[index].spriteName = "in_game_20";
                    break;
                case EnumList.JUDGMENT_TYPE.CUT:
                    sprite[index].spriteName = "ingame_txt_cut";
                    break;
                case EnumList.JUDGMENT_TYPE.NOTOUT:
                    sprite[index].spriteName = "ui_ingame_not_out";
                    break;
                case EnumList.JUDGMENT_TYPE.PICKOFF_STA_DOWN:   // 몸쪽보내기
                    sprite[index].spriteName = "T_Pickoff01";
                    break;
            }


            // Any type without a case keeps the slot's previous image but still reaches this
            // resize and the tween replay.
            sprite[index].MakePixelPerfect();

            // Slots 0, 2 and 3 fade and scale in, slot 1 fades and bounces into place, and other
            // indices below 10 get a new image with no tween.
            if (index == 0 || index == 2 || index == 3)
            {
                sprite[index].GetComponent<TweenAlpha>().ResetToBeginning();
                sprite[index].GetComponent<TweenAlpha>().PlayForward();
                sprite[index].GetComponent<TweenScale>().PlayForward();
            }
            else if (index == 1)
            {
                sprite[index].GetComponent<TweenAlpha>().ResetToBeginning();
                sprite[index].GetComponent<TweenAlpha>().PlayForward();
                // The easing method is set on each call before playing.
                sprite[index].GetComponent<TweenPosition>().method = UITweener.Method.BounceIn;
                sprite[index].GetComponent<TweenPosition>().PlayForward();
            }
        }
	}

    public void SetPitchingInfo()
    {
        // The ball name comes from the current pitcher's ball list at the thrown ball's index. The
        // speed uses one decimal, so 145.27 shows as "name, 145.3 km/h".
        string sPitchingName = MatchManager.GetInstance().Match_Get_NowPitcher().ball[baseBallManager.CPITCHER().m_pitchingBall.index].kor_name;
        float fPitchingSpeed = baseBallManager.CPITCHER().m_pitchingBall.ballspeed;
        PitBallInfo.alpha = 1;
        PitBallInfo.text = string.Format("{0}, {1:F1} km/h", sPitchingName, fPitchingSpeed);
    }

	/// <summary>
	/// Each TweenEnd method hides one slot and the pitch label; slot 3 has no such method here.
	/// </summary>
	public void TweenEnd0()
	{
		sprite[0].alpha = 0;
        PitBallInfo.alpha = 0;
	}
	public void TweenEnd1()
	{
        sprite[1].alpha = 0;
        PitBallInfo.alpha = 0;
	}
	public void TweenEnd2()
	{
        sprite[2].alpha = 0;
        PitBallInfo.alpha = 0;
	}

	public void TweenEffect0()
	{

	}
	/// <summary>
	/// Also hides the pitch label, since the strikeout effect path showed it.
	/// </summary>
	public void TweenEffectEnd_Strike()
	{
		aniEffect[0].SetActive(false);
        PitBallInfo.alpha = 0;
	}
	public void TweenEffectEnd_Homerun()
	{
		aniEffect[1].SetActive(false);
	}
}
