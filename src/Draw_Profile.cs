/*
 * Registers an empty callback to run when this object's TweenAlpha finishes.
 */
using UnityEngine;


public class Draw_Profile : MonoBehaviour
{
    void Start()
    {
        TweenAlpha m_Alpha = this.transform.GetComponent<TweenAlpha>();
        m_Alpha.onFinished.Add(new EventDelegate(test));
    }

    void test()
    {
    }
}
