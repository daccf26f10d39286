/*
 * Animation event hook that plays the last mix effect; its float value is ignored.
 */
using UnityEngine;

public class EndFormualAni : MonoBehaviour
{
    public void TriggerSecondAni(float value)
    {
        ScoutMixEffect.GetInstance().LastEffect();
    }
}
