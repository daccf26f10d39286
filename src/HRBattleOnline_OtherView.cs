/// <summary>
/// Shows the opponent's item effect in an inset panel. A UITexture displays what the scene object
/// named "Other Camera" renders, a tween slides the panel in, the cached particle object for the
/// chosen item plays, and then the panel slides back out and deactivates itself. Control runs
/// through Change_HrOtherView as the chain INIT → SHOW → VIEW → HIDE → END. Show_OtherView starts
/// the chain, Finish_Tween moves it on when called after a tween pass, and a 2-second Invoke of
/// Other_View starts the hide. m_istweenstart is the shared flag that tells Finish_Tween whether
/// the pass that just ended slid in (go to VIEW) or out (go to END), and the particle array must be
/// built by Init_OtherView before the other particle methods run.
/// </summary>
public class HRBattleOnline_OtherView : UnityEngine.MonoBehaviour {
    /// <summary>
    /// Steps of the show sequence; Change_HrOtherView acts on each value, and after END the object
    /// is inactive.
    /// </summary>
    private enum OTHERVIEW_STATE
    {
           INIT = 0,
           SHOW,
           VIEW,
           HIDE,
           END,

    };
    public TweenRelativeOffset m_tweenoffset;
    public UITexture m_othertexture;
    private UnityEngine.Camera m_othercamera;
    /// <summary>
    /// One effect object per item index 0–14, filled once by Init_OtherView; entries 0 and 1 use
    /// the same child name, so both hold whatever object that search returns.
    /// </summary>
    private UnityEngine.GameObject[] m_itempaticle; //15개
    /// <summary>
    /// Direction of the current tween pass: true while sliding in, false while sliding out.
    /// </summary>
    private bool  m_istweenstart;
    /// <summary>
    /// Item index stored by Show_OtherView and read in VIEW to pick the effect.
    /// </summary>
    private int  m_otehritem;
    /// <summary>
    /// When true, the tween target and duration set on the component are kept; when false,
    /// Init_OtherView overwrites them.
    /// </summary>
    public bool m_bUsePrefabTween = false;
    private bool m_bInitParticle = false;
        public void Show_OtherView(int _otheritem )
        {
                    // Stored before INIT because the chain runs straight on to SHOW in this same
                    // call, and VIEW reads the index later.
                    m_otehritem = _otheritem;
                    Change_HrOtherView( OTHERVIEW_STATE.INIT );
        }
        public void Hide_OtherView()
        {
                    this.gameObject.SetActive(false);
                    // The item slots are unlocked only while the slot panel is active; otherwise
                    // they are left as they are.
                    if(GameManager.HRBattleManager.GetInstance().hrItemSlot.gameObject.activeSelf)
                    {
                                GameManager.HRBattleManager.GetInstance().hrItemSlot.UnLockSlots();
                    }
        }
        public void Finish_Tween()
        {
            // SHOW sets the flag to true and HIDE sets it to false, so a call after the slide-in
            // leads to VIEW and a call after the slide-out leads to END.
            if(m_istweenstart)      Change_HrOtherView(OTHERVIEW_STATE.VIEW);
            else                         Change_HrOtherView(OTHERVIEW_STATE.END);
        }
        private void Init_OtherView()
        {
            if (!m_bUsePrefabTween)
            {
                // Offset the panel slides to, reached over one second.
                m_tweenoffset.to = new UnityEngine.Vector2(0.27f, 0.17f);
                m_tweenoffset.duration = 1.0f;
            }

            // The child search runs only on the first INIT of this component; later shows reuse
            // the array.
            if(m_bInitParticle == false && m_itempaticle==null)
            {
                m_itempaticle = new UnityEngine.GameObject[15]; 
                m_itempaticle[0] =  ObjectTools.findChild(this.gameObject, "Uifx_BT_Skill_5000_other" ,true);
                m_itempaticle[1] =  ObjectTools.findChild(this.gameObject, "Uifx_BT_Skill_5000_other" ,true);
                m_itempaticle[2] =  ObjectTools.findChild(this.gameObject, "Uifx_BT_Skill_FeverComboReset01_other" ,true);
                m_itempaticle[3] =  ObjectTools.findChild(this.gameObject, "Uifx_BT_Skill_Camerashake01_other" ,true);
                m_itempaticle[4] =  ObjectTools.findChild(this.gameObject, "Uifx_HB_ScreenObstruction01_other" ,true);
                m_itempaticle[5] =  ObjectTools.findChild(this.gameObject, "Uifx_BT_Skill_Magu01_other" ,true);
                m_itempaticle[6] =  ObjectTools.findChild(this.gameObject, "Uifx_BT_Skill_Camera01_other" ,true);
                m_itempaticle[7] =  ObjectTools.findChild(this.gameObject, "Uifx_BT_Skill_Plus01_other" ,true);
                m_itempaticle[8] =  ObjectTools.findChild(this.gameObject, "Uifx_BT_Skill_Minus10000_01_other" ,true);
                m_itempaticle[9] =  ObjectTools.findChild(this.gameObject, "Uifx_BT_Skill_ItemTakeaway01_other" ,true);
                m_itempaticle[10] =  ObjectTools.findChild(this.gameObject, "Uifx_BT_Skill_MaguOutbreak01_other" ,true);
                m_itempaticle[11] =  ObjectTools.findChild(this.gameObject, "Uifx_BT_Skill_AttackDefence01_other" ,true);
                m_itempaticle[12] =  ObjectTools.findChild(this.gameObject, "Uifx_BT_Skill_AttackReflect01_other" ,true);
                m_itempaticle[13] =  ObjectTools.findChild(this.gameObject, "Uifx_BT_Skill_Minus10000_02_other" ,true);
                m_itempaticle[14] =  ObjectTools.findChild(this.gameObject, "Uifx_BT_Skill_NoItem01_other" ,true);
                m_bInitParticle = true;
            }
            // Each show starts with every effect off, so an effect left over from an earlier item
            // cannot appear.
            Init_ItemPaticle();                
        }

        private void Init_ItemPaticle()
        {
                    for(int i = 0 ; i<m_itempaticle.Length;i++)
                    {
                               // Only objects that are currently active are switched off.
                               if(m_itempaticle[i].activeSelf) m_itempaticle[i].SetActive(false);
                    }
        }

        private void Set_Itemparticle(int _otheritemindex )
        {
                 // Indices at or above the array length are ignored, so such an item shows no
                 // effect.
                 if(m_itempaticle.Length > _otheritemindex )
                 {
                             //이전 파티클 끄기
                            if(m_itempaticle[_otheritemindex].activeSelf)  m_itempaticle[_otheritemindex].SetActive(false);
                              // Deactivating first and then reactivating restarts an effect that
                              // is already playing, instead of leaving it mid-play.
                              m_itempaticle[_otheritemindex].SetActive(true);
                              
                              // Only index 6 switches to the close pitcher view; every other index
                              // restores the default framing, which also undoes a close view left
                              // by an earlier show.
                              if(  _otheritemindex == 6 )
                              {
                                        SetPitCameraSubSetting(true);
                              }  
                              else
                              {
                                        SetPitCameraSubSetting(false);
                              }
                              
                              if( _otheritemindex == 3 )    // 카메라이동 아이템.
                              {
                                            UnityEngine.Vector3 _shakevalue = new UnityEngine.Vector3(10.0f,10.0f,10.0f);
                                            // Shakes the camera's Euler angles with a magnitude of
                                            // 10 per axis for 1.9 seconds, starting from the
                                            // default framing set just above.
                                            GoTweenConfig _gotween = new GoTweenConfig()
                                                                                .shake( _shakevalue  , GoShakeType.Eulers,1, false);

                                            Go.to(m_othercamera.transform,1.9f,_gotween);
                              }
                              
                              
                 }
        }
        
        /// <summary>
        /// Places the other camera either at one of four close presets near the pitcher or at the
        /// default view behind. The choice depends on the pitcher's and batter's m_nHand values.
        /// Field of view and near clip plane change together with the position and rotation.
        /// </summary>
        public void SetPitCameraSubSetting( bool _isCameraItem )
        {
              int currentPitcherPosition;
            
              UnityEngine.Vector3 cameraPosition = UnityEngine.Vector3.zero;
              UnityEngine.Vector3 cameraRotation = UnityEngine.Vector3.zero;
              float cameraFieldOfView = 20.0f;
              float cameraNearClipPlane = 0.0f;

              if( _isCameraItem )
              {
                    int nBatterHand = baseBallManager.CBATTER().m_nHand;
                    int nPitcherHand = baseBallManager.CPITCHER().m_nHand;
                    
                    // For example, pitcher hand 1 with batter hand 2 gives position 1, so the
                    // camera goes to (4.5, 1.73, 36.74) with a yaw of -169.5.
                    if( nPitcherHand == 1 )
                    {
                          currentPitcherPosition = (nBatterHand == 1) ? 0 : 1;
                    }
                    else
                    {
                          currentPitcherPosition = (nBatterHand == 1) ? 2 : 3;
                    }
                
                    switch( currentPitcherPosition )
                    {
                          case 0:
                                cameraPosition = new UnityEngine.Vector3(3.0f, 1.73f, 36.74f);
                                cameraRotation = new UnityEngine.Vector3(359f, -174f, 0f);
                                break;
                    
                          case 1:
                                cameraPosition = new UnityEngine.Vector3(4.5f, 1.73f, 36.74f);
                                cameraRotation = new UnityEngine.Vector3(359f, -169.50f, 0f);
                                break;
                    
                          case 2:
                                cameraPosition = new UnityEngine.Vector3(-5.0f, 1.73f , 36.74f);
                                cameraRotation = new UnityEngine.Vector3(359f, 170f, 0f);
                                break;
                    
                          case 3:
                                cameraPosition = new UnityEngine.Vector3(-2.9f, 1.73f , 36.74f);
                                cameraRotation = new UnityEngine.Vector3(359f, 175.15f, 0f);
                                break;
                    }
                    
                    // The narrow 12-degree view and a 10-unit near plane zoom in and drop anything
                    // nearer the lens; the default branch below uses 40 degrees and 2 units.
                    cameraFieldOfView = 12.0f;
                    cameraNearClipPlane = 10.0f;
              }
              else
              {
                    cameraPosition = new UnityEngine.Vector3(0.0f, 2.7f, -7.0f);
                    cameraRotation = new UnityEngine.Vector3(3.7f, 0f, 0f);
                    cameraFieldOfView = 40.0f;
                    cameraNearClipPlane = 2.0f;
              }
              
              m_othercamera.transform.localPosition = cameraPosition;
              m_othercamera.transform.localRotation = UnityEngine.Quaternion.Euler(cameraRotation);
              m_othercamera.camera.fieldOfView = cameraFieldOfView;
              m_othercamera.nearClipPlane = cameraNearClipPlane;
        }
        
        private void Change_HrOtherView( OTHERVIEW_STATE _state  )
        {
                switch( _state )
                {
                    // The camera is looked up only while the texture is still empty, so the scene
                    // search and texture wiring happen on the first show.
                    case OTHERVIEW_STATE.INIT :
                                    this.gameObject.SetActive(true);
                                    //카메라 찾아서 연결까지
                                    if(m_othertexture.mainTexture == null)
                                    {
                                                m_othercamera = UnityEngine.GameObject.Find("Other Camera").GetComponent<UnityEngine.Camera>();
                                                m_othertexture.mainTexture = m_othercamera.targetTexture;
                                    }
                                    // Effects are reset before the slide-in so nothing from the
                                    // previous item is visible while the panel moves.
                                    Init_OtherView();     //시간단축 : 미리 다 생성해 놓기. //그 다음 no item  판별 후  연출나오기.
                                    baseBallManager2.GetInstance().Show_HomeRunOther();    //홈런연출 시작.
                                    // SHOW runs immediately in this call; after that the chain
                                    // waits for Finish_Tween.
                                    Change_HrOtherView(OTHERVIEW_STATE.SHOW);
                                    break;
                    case OTHERVIEW_STATE.SHOW :      //탭 나오기.
                                    Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_01);  //SND-MEFF-2-01_1
                                    m_istweenstart = true;
                                    m_tweenoffset.PlayForward();
                                    break;
                    case OTHERVIEW_STATE.VIEW :
                                    Set_Itemparticle(m_otehritem);  ///item 파티클 실행.
                                    // Item 8 also fires the effect at index 13, so two effects
                                    // play together.
                                    if(m_otehritem == 8 )
                                    {
                                                Set_Itemparticle(13);
                                    }
                                    // This 2-second delay is how long the effect stays on screen
                                    // before Other_View starts HIDE.
                                    base.Invoke("Other_View",2.0f);
                                    break;
                    case OTHERVIEW_STATE.HIDE :     //나온 파티클들 모두 사라지고.
                                      Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF19);
                                     // Cleared before reversing so that the next Finish_Tween goes
                                     // to END and not back to VIEW.
                                     m_istweenstart = false;
                                     m_tweenoffset.PlayReverse();
                                     break;
                    case OTHERVIEW_STATE.END :   //탭 끄기.
                                    baseBallManager2.GetInstance().Hide_HomeRunOther();                                    
                                    // Effects are turned off before the object is deactivated, so
                                    // the next show starts from a clean state.
                                    Init_ItemPaticle();
                                    Hide_OtherView();
                                    break;
                }
        }

        public void Other_View()
        {
                Change_HrOtherView(OTHERVIEW_STATE.HIDE);
        }
}
