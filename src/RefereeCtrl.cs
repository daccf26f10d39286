/*
 * Drives a referee's Animator. Callers pick a referee kind with Setting, then request calls
 * through SetRefereeAni, which writes random variant floats into the animator parameters. Each
 * frame, Update resets those parameters to -1 while the animator transitions into the idle state,
 * so a call plays once and is not repeated.
 */
using System.Timers;
using UnityEngine;
using Util;

public class RefereeCtrl : MonoBehaviour
{
    private Animator am;
    int m_Type;

    /// <summary>
    /// Hash of the full idle state path, compared with the next state's nameHash during
    /// transitions.
    /// </summary>
    static int Umpire_IdleState = Animator.StringToHash("Base Layer.Umpire_Idle");

    void Awake ()
    {
        am = this.gameObject.GetComponent<Animator> ();
    }

    void Update ()
    {
        if (am.IsInTransition (0)) {
            // transitionIdle에서 나올 때는 다음 동작만 플레이시킨다.
            if (am.GetNextAnimatorStateInfo (0).nameHash == Umpire_IdleState) {
                // Kind 0 resets the strike, out, safe and KKKType parameters. Any other kind
                // resets safe, out and fair.
                if (m_Type == 0) {
                    am.SetFloat ("StrikeType", -1);
                    am.SetFloat ("OutType", -1);
                    am.SetFloat ("SafeType", -1);
                    am.SetFloat ("KKKType", -1);
                } else {
                    am.SetFloat ("SafeType", -1);
                    am.SetFloat ("OutType", -1);
                    am.SetFloat ("FairType", -1);
                }
            }
        }
    }

    public void Setting (int _index)
    {
        m_Type = _index;
    }

    public void setVisble (bool falg)
    {
        this.gameObject.SetActive (falg);
    }

    public void setChiefRef_pos (int _nhand)
    {
        // Only kind 0 is repositioned. Hand 0 puts it at x 0.5, any other value at x -0.5, always
        // at z -3.7.
        if (m_Type == 0) {
            if (_nhand == 0) {
                transform.position = new Vector3 (0.5f, 0f, -3.7f);
            } else {
                transform.position = new Vector3 (-0.5f, 0f, -3.7f);

            }
        }
    }

    public void SetRefereeAni (int type)
    {

        // While inactive, the referee's parameters are left unchanged.
        if (!this.gameObject.activeInHierarchy) {
            return;
        }

        // Random.Range with ints excludes the upper bound, so Range(0, 3) yields 0, 1 or 2. Type 3
        // also passes the current batter's hand.
        if (type == 0) {
            am.SetFloat ("StrikeType", Random.Range (0, 3));
        } else if (type == 1) {
            if (m_Type == 0) {
                am.SetFloat ("OutType", Random.Range (0, 3));
            } else {
                am.SetFloat ("OutType", Random.Range (0, 2));
            }
        } else if (type == 2) {
            if (m_Type == 0) {
                am.SetFloat ("SafeType", Random.Range (0, 2));
            } else {
                am.SetFloat ("SafeType", 0);
            }
        } else if (type == 3) {
            am.SetFloat ("hand", baseBallManager.CBATTER ().m_nHand);
            am.SetFloat ("KKKType", Random.Range (0, 4));
        }else if(type == 4){
            if (m_Type == 1) {
                am.SetFloat ("FairType", 0);
            }else{
                am.SetFloat ("FairType", 1);
            }
        }
    }

}
