/*
 * Shows one image effect at a time for an at-bat result: a steal, a fielding error or a hit.
 * m_state holds the effect now shown and m_tempstate the one before it, so each new effect hides
 * the previous one first.
 */
using UnityEngine;

public class CB_UiImgEffect : MonoBehaviour {
  public GameObject m_effect_error;
  public GameObject m_effect_stealL;
  public GameObject m_effect_stealR;
  public GameObject m_effect_swing;
  
  private CB_IMGEFFECT m_state = CB_IMGEFFECT.NONE;
  private CB_IMGEFFECT m_tempstate = CB_IMGEFFECT.NONE;
  
  public void Set_ImgEffectResult(int _slotindex, EnumList.AB_RESULT _result) {
    switch(_result) {
      case EnumList.AB_RESULT.STEAL_SUCCESS:
      case EnumList.AB_RESULT.STEAL_SUCCESS_3B:
      case EnumList.AB_RESULT.STEAL_SUCCESS_HOME:
        // Steals pick a left or right object by team slot instead of moving a shared one.
        if (_slotindex == 0) {
          Set_ImgEffect(_slotindex, CB_IMGEFFECT.STEAL_L, true);
        }else {
          Set_ImgEffect(_slotindex, CB_IMGEFFECT.STEAL_R, true);
        }
        break;
      case EnumList.AB_RESULT.ERR_1B:
      case EnumList.AB_RESULT.ERR_2B:
      case EnumList.AB_RESULT.ERR_3B:
        // The error is shown on the fielding side, so the slot is flipped with ^1; an attacking
        // slot of 0 shows it at slot 1.
        Set_ImgEffect(_slotindex^1, CB_IMGEFFECT.ERROR, true);
        break;
      case EnumList.AB_RESULT.BASE1:
      case EnumList.AB_RESULT.BASE2:
      case EnumList.AB_RESULT.BASE3:
      case EnumList.AB_RESULT.HR:
        Set_ImgEffect(_slotindex, CB_IMGEFFECT.SWING, true);
        break;
    }
  }
  
  private void Set_ImgEffect(int _slotindex, CB_IMGEFFECT _effectstate, bool _isActive) {
    m_tempstate = m_state;
    m_state = _effectstate;
    // Error and swing effects go to x -91 for slot 0 and 91 for slot 1, while steal effects keep
    // their own positions.
    m_effect_error.transform.localPosition = new Vector3( (_slotindex == 0) ? -91 : 91, 4, 0);
    m_effect_swing.transform.localPosition = new Vector3((_slotindex == 0) ? -91 : 91, 4, 0);
    // If the new effect equals the old one, it is hidden and then shown again, so it ends up
    // visible.
    Set_ImgEffectActive(m_tempstate, false);
    Set_ImgEffectActive(m_state, true);
  }
  
  private void Set_ImgEffectActive(CB_IMGEFFECT _effectstate, bool _isActive) {
    switch(_effectstate) {
      case CB_IMGEFFECT.ERROR:
        m_effect_error.SetActive(_isActive);
        break;
      case CB_IMGEFFECT.STEAL_L:
        m_effect_stealL.SetActive(_isActive);
        break;
      case CB_IMGEFFECT.STEAL_R:
        m_effect_stealR.SetActive(_isActive);
        break;
      case CB_IMGEFFECT.SWING:
        m_effect_swing.SetActive(_isActive);
        break;
    }
  }
}
