/*
 * Shows the hit burst and the judgment text for each swing result. HitEffectPlay hides the first
 * five bursts and activates one chosen by judgment. TextEffectPlay swaps the text sprite and runs
 * step1, a 0.2-second grow and fade-in. TextEffectPlay_step2 grows the text further and fades it
 * out after a 0.5-second delay. The bTextEffect flag lets step1 and step2 act only after
 * TextEffectPlay, and step2 acts at most once per call.
 */
using UnityEngine;

public class HREffectManager : MonoBehaviour
{
    /// <summary>
    /// The array is indexed by the judgment's integer value, and the critical PERFECT burst uses
    /// index 4. allOffHitEffect and allPlayHitEffect touch only the first five elements.
    /// </summary>
    public GameObject[] HitEffect;
    public UISprite UPText;
    private TweenAlpha tsAlpha_Text;
    private bool bTextEffect;
    private TweenScale tsScale_Text;

    public void allOffHitEffect()
    {
        for (int i = 0; i < 5; i++)
        {
            this.HitEffect[i].SetActive(false);
        }
    }

    public void allPlayHitEffect()
    {
        for (int i = 0; i < 5; i++)
        {
            // Turning each burst off first makes it deactivate and activate again even if it is
            // already active.
            this.HitEffect[i].SetActive(false);
            this.HitEffect[i].SetActive(true);
        }
    }

    private void Start()
    {
        this.UPText.alpha = 0f;
        this.tsScale_Text = this.UPText.GetComponent<TweenScale>();
        this.tsAlpha_Text = this.UPText.GetComponent<TweenAlpha>();
        this.bTextEffect = false;
        for (int i = 0; i < this.HitEffect.Length; i++)
        {
            // Every burst is parked at world position (0, -50, 0) and left active. HitEffectPlay
            // later moves the chosen one to its parent's local origin.
            this.HitEffect[i].transform.position = new Vector3(0f, -50f, 0f);
            this.HitEffect[i].SetActive(true);
        }
    }

    public void HitEffectPlay(EnumList.HR_JUDGMENT _kind, bool _critical)
    {
        // A MISS plays no burst and leaves the current bursts untouched.
        if (_kind != EnumList.HR_JUDGMENT.HR_JUDGMENT_MISS)
        {
            this.allOffHitEffect();
            if (_critical && (_kind == EnumList.HR_JUDGMENT.HR_JUDGMENT_PERFECT))
            {
                this.HitEffectPlay_Critical();
            }
            else
            {
                // The judgment's integer value picks the element, so the enum order must match the
                // array order.
                this.HitEffect[(int) _kind].transform.localPosition = new Vector3(0f, 0f, 0f);
                this.HitEffect[(int) _kind].SetActive(true);
            }
        }
    }

    public void HitEffectPlay_Critical()
    {
        this.HitEffect[4].transform.localPosition = new Vector3(0f, 0f, 0f);
        this.HitEffect[4].SetActive(true);
    }

    public void TextEffectPlay(EnumList.HR_JUDGMENT _kind)
    {
        switch (_kind)
        {
            case EnumList.HR_JUDGMENT.HR_JUDGMENT_PERFECT:
                this.UPText.spriteName = "homerun_perfect";
                break;

            case EnumList.HR_JUDGMENT.HR_JUDGMENT_GREAT:
                this.UPText.spriteName = "homerun_great";
                break;

            case EnumList.HR_JUDGMENT.HR_JUDGMENT_GOOD:
                this.UPText.spriteName = "homerun_good";
                break;

            case EnumList.HR_JUDGMENT.HR_JUDGMENT_BAD:
                this.UPText.spriteName = "homerun_bad";
                break;

            case EnumList.HR_JUDGMENT.HR_JUDGMENT_MISS:
                this.UPText.spriteName = "homerun_miss";
                break;
        }
        // The sprite is resized to the new sprite's native size. An unlisted judgment keeps the
        // previous sprite name.
        this.UPText.MakePixelPerfect();
        this.bTextEffect = true;
        this.TextEffectPlay_step1();
    }

    public void TextEffectPlay_step1()
    {
        if (this.bTextEffect)
        {
            // From, to, duration and delay are rewritten on every call because step2 changes them
            // on the same tween components.
            this.tsScale_Text.from.x = 0f;
            this.tsScale_Text.from.y = 0f;
            this.tsScale_Text.from.z = 0f;
            this.tsScale_Text.to.x = 1f;
            this.tsScale_Text.to.y = 1f;
            this.tsScale_Text.to.z = 1f;
            this.tsScale_Text.duration = 0.2f;
            this.tsScale_Text.delay = 0f;
            this.tsScale_Text.ResetToBeginning();
            this.tsScale_Text.PlayForward();
            this.tsAlpha_Text.from = 0f;
            this.tsAlpha_Text.to = 1f;
            this.tsAlpha_Text.duration = 0.2f;
            this.tsAlpha_Text.delay = 0f;
            this.tsAlpha_Text.ResetToBeginning();
            this.tsAlpha_Text.PlayForward();
        }
    }

    public void TextEffectPlay_step2()
    {
        if (this.bTextEffect)
        {
            this.tsScale_Text.from.x = 1f;
            this.tsScale_Text.from.y = 1f;
            this.tsScale_Text.from.z = 1f;
            this.tsScale_Text.to.x = 2f;
            this.tsScale_Text.to.y = 2f;
            this.tsScale_Text.to.z = 2f;
            this.tsScale_Text.duration = 0.2f;
            // The 0.5-second delay holds the text at full size and opacity before it grows and
            // fades.
            this.tsScale_Text.delay = 0.5f;
            this.tsScale_Text.ResetToBeginning();
            this.tsScale_Text.PlayForward();
            this.tsAlpha_Text.from = 1f;
            this.tsAlpha_Text.to = 0f;
            this.tsAlpha_Text.duration = 0.2f;
            this.tsAlpha_Text.delay = 0.5f;
            this.tsAlpha_Text.ResetToBeginning();
            this.tsAlpha_Text.PlayForward();
            // Clearing the flag makes later step1 and step2 calls do nothing until TextEffectPlay
            // runs again.
            this.bTextEffect = false;
        }
    }
}
