/*
 * Lays out one page of stage marks on the challenge map and plays the stage-unlock and star
 * effects. Init_StageItem reads the page's first stage and stage count from PlayerData, fills the
 * marks that fall inside the world's stage count, and hides the rest. For non-event worlds, when
 * the menu director flags a return from a stage, it plays the open and star effects for stages on
 * this page, then clears those flags. Boss star effects are delayed through Invoke, and their
 * arguments are carried in m_MarkIndex and m_StarCount.
 */
using UnityEngine;

public class Challenge_StageItem : MonoBehaviour
{
	public UITexture 		m_BackImage;
	public Challenge_MarkItem[] 	m_markArray;
	public GameObject		m_mapUnLockParticle;
	public GameObject		m_bossmapUnLockParticle;	
	public GameObject		m_UnLockParticle;
	public GameObject		m_bossUnLockParticle;
	
	// 스테이지 가능여부 Page별로 표시하기 위해 Array로 둠.
	public GameObject[]		m_stagePaticle;

	public GameObject m_StageList;
 
	/// <summary>
	/// Carry Set_StarParticle's arguments into Invoke_StarParticle, since Invoke passes no
	/// arguments. Being bytes, values above 255 wrap.
	/// </summary>
	private byte m_MarkIndex;
	private byte m_StarCount;
	
    //
    // Functions
    //    
    /// <summary>
    /// Init_StageItem
    /// </summary>
    public void Init_StageItem(int _pagenum, int _maxstage, int _worldarrayindex)
    {
        //
        int beforecount = Data_Base.PlayerData.GetInstance().m_ChallengePageIndex[_pagenum];
        // For example, beforecount 10, maxiem 8 and _maxstage 15 make marks 0 to 4 show stages 10
        // to 14 and hide marks 5 to 7.
        int maxiem = Data_Base.PlayerData.GetInstance().m_ChallengePageCount[_pagenum];

        //
        for(int i=0; i<m_markArray.Length; i++)
        {
            if(i < maxiem)
            {
                if(i + beforecount < _maxstage)
                {
					// World array index 4 is initialised through Init_EventMarkItem instead of
					// Init_MarkItem.
					if(_worldarrayindex != 4)
					{
						//
						m_markArray[i].Init_MarkItem( i + beforecount, _worldarrayindex);
						m_markArray[i].Set_Active(true);
					}
					else
					{
						//
						m_markArray[i].Init_EventMarkItem( i + beforecount, _worldarrayindex);
						m_markArray[i].Set_Active(true);
					}
                }
                else
                {
                    m_markArray[i].Set_Active(false);
                }
            }
            else
            {
                //
                m_markArray[i].Set_Active(false);                
            }
        }

        //
        if(Network_Web.Net_Data.GetInstance().m_nChallengeWorldIdx != (int)WORLD_INDEX.EVENT_02)
        {
            //
            if(Director.MenuDirector.GetInstance().m_bChallengeReturnStage == true)
            {
                //
                int nmax = Network_Web.Net_Data.GetInstance().m_stChallengeModeDetailInfo.nStageMax;
                // An effect plays only if its stage lies on this page, that is, in [beforecount,
                // beforecount + maxiem). The mark index is the stage minus beforecount.
                int ncur = Network_Web.Net_Data.GetInstance().m_stChallengeModeDetailInfo.nCurStage;
                // Each effect flag is cleared once played, and the return flag is cleared only
                // after both are cleared, so a later page can still play an effect this page
                // lacked.
                int nbefor = Network_Web.Net_Data.GetInstance().m_nBeforStage;

                //오픈스테이지가 있는가					//강제 리턴하여 들어온 스테이지가 페이지 사이에 있는가
                if(nmax > ncur && Director.MenuDirector.GetInstance().m_bChallengeOpenEffect == true && ncur >= beforecount && ncur < beforecount + maxiem)
                {
                    //
                    Set_OpenParticle( ncur-beforecount, ncur);
                    
                    //
                    Director.MenuDirector.GetInstance().m_bChallengeOpenEffect = false;
                }

                //별스테이지가 있는가					//강제 리턴하여 들어온 스테이지가 페이지 사이에 있는가
                if(nmax > nbefor && Director.MenuDirector.GetInstance().m_bChallengeStarEffect == true && nbefor >= beforecount && nbefor < beforecount + maxiem)
                {
                    //
                    Set_StarParticle( nbefor-beforecount, nbefor);
                    
                    //
                    Director.MenuDirector.GetInstance().m_bChallengeStarEffect = false;
                }
                
                //
                if(Director.MenuDirector.GetInstance().m_bChallengeOpenEffect == false && Director.MenuDirector.GetInstance().m_bChallengeStarEffect == false)
                {
                    //
                    Director.MenuDirector.GetInstance().m_bChallengeReturnStage = false;                              
                }
            }
            
            //
            View_StageParticle(_worldarrayindex, true);
            
            
            //
            Set_StageListVisible(true);
        }      
    }
    
    /// <summary>
    /// View_StageParticle
    /// </summary>
    private void View_StageParticle(int _index, bool _isActive)
    {
        // 에러처리
        if(m_stagePaticle.Length <= _index)
        {
            // Page indexes beyond the array are ignored.
            return;
        }
        
        //
        if(m_stagePaticle[_index] != null)
        {
            // Only inactive objects are touched, so calling with false never deactivates anything.
            if(m_stagePaticle[_index].activeSelf == false)
            {
                m_stagePaticle[_index].SetActive(_isActive);
            }
        }
    }

    /// <summary>
    /// 스테이지 오픈 파티클 셋팅
    /// </summary>
    public void Set_OpenParticle(int _markindex, int _openindex)
    {
        //
        if(Data_Base.PlayerData.GetInstance().m_ChallengeStageList[_openindex].boss_type == 0)
        {
            //
            if(m_mapUnLockParticle.activeSelf == true)
            {
                //
                m_mapUnLockParticle.SetActive(false);
            }

            //
            m_mapUnLockParticle.SetActive(true);
            // The off-then-on toggle above re-enables the effect even if it was already active,
            // then moves it onto the mark.
            m_mapUnLockParticle.transform.localPosition = m_markArray[_markindex].Get_Position();
        }
        else
        {
            //
            if(m_bossmapUnLockParticle.activeSelf == true)
            {
                //
                m_bossmapUnLockParticle.SetActive(false);
            }

            //
            m_bossmapUnLockParticle.SetActive(true);
            m_bossmapUnLockParticle.transform.localPosition = m_markArray[_markindex].Get_Position();
        }

        // Invoke finds the sound method by its name string, so renaming Sound_OpenParticle would
        // stop the sound with no compile error.
        Invoke("Sound_OpenParticle", 1.5f);
    }

    public void Sound_OpenParticle()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF17);
    }
    
    /// <summary>
    /// 별 파티클 셋팅
    /// </summary>    
    public void Set_StarParticle(int _markindex, int _beforeindex)
    {
        //
        int nstar = Network_Web.Net_Data.GetInstance().m_stChallengeStage[_beforeindex].nStarCount;

        //
        if(Data_Base.PlayerData.GetInstance().m_ChallengeStageList[_beforeindex].boss_type == 0)
        {
            //
            if(m_UnLockParticle.activeSelf == true)
            {
                //
                m_UnLockParticle.SetActive(false);
            }

            //
            m_UnLockParticle.SetActive(true); 
            m_UnLockParticle.transform.localPosition = m_markArray[_markindex].Get_Position();
            
            // The star count picks the animator state; for example, nstar 2 plays "Base
            // Layer.Ani_UnLock02".
            string str_anim = string.Format("Base Layer.Ani_UnLock{0:D2}", nstar);
            m_UnLockParticle.GetComponent<Animator>().Play(str_anim);
        
        }
        else
        {
            m_MarkIndex = (byte)_markindex;
            m_StarCount = (byte)nstar;
            // Boss stages run their star effect 0.8 seconds later through Invoke_StarParticle.
            Invoke("Invoke_StarParticle", 0.8f);
        }
    }

	public void Invoke_StarParticle()
	{
		      //
			if(m_bossUnLockParticle.activeSelf == true)
			{
				//
				m_bossUnLockParticle.SetActive(false);
			}
			
			//
			m_bossUnLockParticle.SetActive(true); 
			m_bossUnLockParticle.transform.localPosition = m_markArray[m_MarkIndex].Get_Position();
			
			//
			GameObject t_visual = ObjectTools.findChild(m_bossUnLockParticle, "01_UI_UnLock");
			
			if(t_visual != null)
			{
				Vector3 t_pos = t_visual.transform.localPosition;
				// Adds 7 to the child's current local y on every call, so repeated calls keep
				// raising it.
				t_visual.transform.localPosition = new Vector3( t_pos.x, t_pos.y + 7.0f, t_pos.z);
			}
			
			//
			string str_anim = string.Format("Base Layer.Ani_BossUnLock{0:D2}", m_StarCount);
			// For example, a star count of 3 plays "Base Layer.Ani_BossUnLock03".
			m_bossUnLockParticle.GetComponent<Animator>().Play(str_anim); 
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_18);
	}
    
    public UITexture Get_BackGround()
    {
        return m_BackImage;
    }    

    public void Set_StageListVisible(bool _show)
    {
        m_StageList.SetActive(_show);
    }
}
