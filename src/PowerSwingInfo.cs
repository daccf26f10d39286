using UnityEngine;

public class PowerSwingInfo : MonoBehaviour {
       public UIButton m_powerBtn;
       public UISprite m_powerFill;

       public GameObject m_focusHit_TouchZone;
       public Transform zone_point;

       public bool m_visible;
       public bool bScreenTouch;
       int focusTouch = 0;
       
       float touchSize;
       float touchSize3;
       Vector3 m_touchStart;

       Vector3 m_lastTouchPosition;
       int hitZone = 0;
       public bool m_bFocusHit_control;
       public UILabel m_ImageLabel;

       void Update(){
               if (focusTouch == 1) {
                       #if UNITY_EDITOR || UNITY_WEBPLAYER
                       m_lastTouchPosition = (Vector3)UICamera.lastTouchPosition;
                       #endif

                       #if UNITY_IOS || UNITY_ANDROID
                       m_lastTouchPosition = (Vector3)UICamera.lastTouchPosition;
                       #endif

                       zone_point.position = UICamera.currentCamera.ScreenToWorldPoint(m_lastTouchPosition);

                       CheckFocusHit();
               }
		}

       public void setVisible(bool bVisible)  {
               m_visible = bVisible;
               if (m_visible) {
                       focusTouch = 0;

                       gameObject.SetActive(bVisible);
                       SetPowerSwing();
                       SetfocusHit_zone(GameManager.MatchManager.GetInstance().m_TootaAttView);
                       bScreenTouch = false;
               }else{
                       gameObject.SetActive(bVisible);
                       bScreenTouch = false;
               }
       }

       public void PowerSwingEvent()
       {
			if(Util.TutorialMgr.GetInstance().m_eType == EnumList.eTUTORIAL.GAME_SINGLE_1 || Util.TutorialMgr.GetInstance().m_eType == EnumList.eTUTORIAL.GAME_SINGLE_10)
				return;

               if (baseBallManager.CBATTER().m_bPower) {
                       baseBallManager.CBATTER().m_bPower = false;
					   m_powerBtn.normalSprite = "in_game_btn_swing_pow_s";
                       m_ImageLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("BattlePage_New_label20");
                       float fpercent = baseBallManager.CBATTER().get_batting_zone_per (GameManager.MatchManager.GetInstance().Match_Get_NowBatter());
                       GameManager.MatchManager.GetInstance().s_strikezone.PowerZone_Scale( baseBallManager.CBATTER().m_bPower, fpercent,baseBallManager.CBATTER().m_nHittZone);
               }else{
                       baseBallManager.CBATTER().m_bPower = true;
					   m_powerBtn.normalSprite = "in_game_btn_swing_pow_s2";
                       m_ImageLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("imagelabel_text27");
                       float fpercent = baseBallManager.CBATTER().get_power_zone_per (GameManager.MatchManager.GetInstance().Match_Get_NowBatter());
                       GameManager.MatchManager.GetInstance().s_strikezone.PowerZone_Scale( baseBallManager.CBATTER().m_bPower, fpercent,baseBallManager.CBATTER().m_nHittZone);
               }
               Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_26);
       }

       public void SetPowerSwing() {
               float fpercent = 0;
               if (baseBallManager.CBATTER().m_bPower) {
					   m_powerBtn.normalSprite = "in_game_btn_swing_pow_s2";
                       m_ImageLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("imagelabel_text27");
                       fpercent = baseBallManager.CBATTER().get_power_zone_per(GameManager.MatchManager.GetInstance().Match_Get_NowBatter());
               }else{
					   m_powerBtn.normalSprite = "in_game_btn_swing_pow_s";
                       m_ImageLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("BattlePage_New_label20");
                       fpercent = baseBallManager.CBATTER().get_batting_zone_per(GameManager.MatchManager.GetInstance().Match_Get_NowBatter());
               }

               GameManager.MatchManager.GetInstance().s_strikezone.PowerZone_Scale( baseBallManager.CBATTER().m_bPower, fpercent,baseBallManager.CBATTER().m_nHittZone);
       }

       public void setPowerBtnFillAmount( float _index ){
               m_powerFill.fillAmount = _index;
       }

       public void SetfocusHit_zone(int _TootaAttView)
       {
               if(_TootaAttView == 0){
                       touchSize = 120;
               }else if(_TootaAttView == 1){
                       touchSize = 90;
               }else if(_TootaAttView == 2){
                       touchSize = 120;
               }else if(_TootaAttView == 3){
                       touchSize = 70;
               }else if(_TootaAttView == 4){
                       touchSize = 70;
               }
               touchSize3 = touchSize/3.0f;

               Vector3 viewpos = Camera.main.WorldToViewportPoint(new Vector3(0.0f, 0.67f, 0.45f));

               if (UICamera.currentCamera != null) {
                       m_focusHit_TouchZone.transform.position = UICamera.currentCamera.ViewportToWorldPoint(viewpos);

                       m_focusHit_TouchZone.transform.position = new Vector3(m_focusHit_TouchZone.transform.position.x, m_focusHit_TouchZone.transform.position.y, 0);
                       
                       m_focusHit_TouchZone.GetComponent<BoxCollider>().size = new Vector3(touchSize, touchSize, 0);
                       m_touchStart = m_focusHit_TouchZone.transform.localPosition - new Vector3(touchSize * 0.5f, touchSize * 0.5f, 0);

                       hitZone = baseBallManager.CBATTER().m_nHittZone;
               }
       }

       public void FocusTouchPress(GameObject obj){
               focusTouch = 1;
       }

       public void FocusTouchRelease(GameObject obj){
               focusTouch = 0;
       }

       public void CheckFocusHit() {
               int zoneHit = 0;

               if (zone_point.localPosition.x < m_touchStart.x + touchSize3){
                       zoneHit = 0;
                       if (GameManager.MatchManager.GetInstance().m_TootaAttView >= 3 ) {
                               zoneHit = 2;
                       }
               }else if (zone_point.localPosition.x < m_touchStart.x + touchSize3 * 2.0f){
                       zoneHit = 1;
               }else{
                       zoneHit = 2;
                       if (GameManager.MatchManager.GetInstance().m_TootaAttView >= 3 ) {
                               zoneHit = 0;
                       }
               }
               
               if (zone_point.localPosition.y < m_touchStart.y + touchSize3){
                       zoneHit += 6;
               }else if (zone_point.localPosition.y < m_touchStart.y + touchSize3 * 2.0f){
                       zoneHit += 3;
               }
               
               if (hitZone != zoneHit) {
                       hitZone = zoneHit;
                       baseBallManager.CBATTER().focusHit(zoneHit);
               }
       }

       public void ScreenTouch(){
               bScreenTouch = true;
       }
}
