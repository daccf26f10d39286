/*
 * Shows the next league friend whose score the player has not yet passed, during a local,
 * non-challenge homerun game, and swaps in the next higher friend once that score is passed.
 * NextPlan_init picks the first target from the friend list kept in Net_Data, and its index walk
 * treats that list as sorted from highest score down. Scores fed in through NextPlan_Check drive a
 * chain of delayed calls: NextPlan_Out plays the effect, NextPlan_Out2 slides the card out, and
 * NextPlan_Input fills the card with the new target and slides it in. Start must run before
 * NextPlan_Input, because it caches the tween that method drives.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Util;


public class HRNextPlan : MonoBehaviour {
	
	public GameObject goNextPlan = null;
	public UILabel UILabel_NextPlan_Name = null;
	public UILabel UILabel_NextPlan_Score = null;
	public UITexture UITexture_NextPlan_Score = null;
	/// <summary>
	/// Position of the current target in the friend list; -1 means there is no friend left to pass.
	/// </summary>
	int NextPlan_index = -1;
	bool bNextPlan = false;

	
	public GameObject goNextPlan_effect = null;
	TweenRelativeOffset tsNextPlan = null;

    public UILabel  m_ImageLabel;
	void Start () {
        m_ImageLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("imagelabel_text17");

        if(tsNextPlan == null)
		{
			tsNextPlan = goNextPlan.GetComponent<TweenRelativeOffset>();
		}
	}
	
	/// <summary>
	/// Replaces the shared friend list with 30 made-up entries in falling score order, from 31*6666
	/// = 206646 down to 2*6666 = 13332.
	/// </summary>
	void NextPlan_test()
	{
		Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueFriendList.Clear();
		for( int i = 0; i < 30; i ++ )
		{
			Network_Web.Net_Data.stLEAGUE_FRIEND_LIST LeagueList = new Network_Web.Net_Data.stLEAGUE_FRIEND_LIST();
			LeagueList.strName = "name"+i;
			LeagueList.nScore = (31-i)*6666;
			LeagueList.strURL = "http://profile.example/thumb/sample_110x110_c.jpg";
			Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueFriendList.Add(LeagueList);
		}
	}
	
	public void NextPlan_init()
	{
		//게임 모드 체크
		if(Director.MenuDirector.GetInstance().m_networkGame != CM_NETWORM.LOCAL )
		{
			bNextPlan = false;
			goNextPlan.SetActive(false);
		}
		else if(Director.MenuDirector.GetInstance().m_bChallengeMode == true)
		{
			bNextPlan = false;
			goNextPlan.SetActive(false);
		}
		else
		{
			if(Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueFriendList.Count <=0 )
			{
				bNextPlan = false;
				goNextPlan.SetActive(false);
				return;
			}

			bNextPlan = true;
			goNextPlan.SetActive(true);
			NextPlan_index = -1;
			// Walks down from the top, keeping the last friend still above the stored best score
			// and stopping at the first one that is not; with scores 500, 300, 100 and a best of
			// 250 the target becomes index 1.
			for(int i=0; i<Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueFriendList.Count; i++)
			{
				if(Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueFriendList[i].nScore > Network_Web.Net_Data.GetInstance().m_stHomerunGameInfo.score)
				{
					NextPlan_index = i;
				}
				else
				{
					break;
				}
			}
			// The index stays -1 when even the top friend is not above the best score, so there is
			// nothing to chase.
			if(NextPlan_index >= 0)
			{
				NextPlan_Input();
			}
			else
			{
				bNextPlan = false;
				goNextPlan.SetActive(false);
			}
		}
	}
	IEnumerator DownloadKakaoImage(string _url, UITexture _target)
	{
		yield return StartCoroutine(Data_Base.PicturePool.GetInstance().load(_url));
		_target.mainTexture = Data_Base.PicturePool.GetInstance().GetRoadNEmptyTexture(_url);
	}
	/// <summary>
	/// Shows the cached picture at once, or else an empty placeholder until the coroutine has
	/// loaded the picture and assigned it.
	/// </summary>
	void NextPlan_TextureInput(string strURL)
	{
		UITexture_NextPlan_Score.mainTexture = Data_Base.PicturePool.GetInstance().GetRoadTexture(strURL);
		//텍스쳐가 등록되어있지 않다면 카카오 텍스쳐를 다운로드 시도
		if( UITexture_NextPlan_Score.mainTexture == null )
		{
			UITexture_NextPlan_Score.mainTexture = Data_Base.PicturePool.GetInstance().GetEmptyTexture();
			StartCoroutine(DownloadKakaoImage(strURL, UITexture_NextPlan_Score));
		}
	}
	/// <summary>
	/// Moves the target toward index 0 past every friend the new total reaches; with scores 500,
	/// 300, 100, target index 2 and a total of 350, the index goes 2, 1, 0 and the loop stops at 0.
	/// </summary>
	public void NextPlan_Check(int _myScore)
	{
		if( bNextPlan && NextPlan_index >= 0 )
		{
				if( Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueFriendList[NextPlan_index].nScore <= _myScore )
				{
					NextPlan_index --;
					if(NextPlan_index >= 0)
					{
						while(Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueFriendList[NextPlan_index].nScore <= _myScore )
						{
							NextPlan_index--;
							//0이면 열외 시킵시다.
							if(NextPlan_index <= 0) break;
						}
						NextPlan_Out();
					}
					else
					{
						// Passing the top friend ends the chase: the card still plays its exit,
						// and NextPlan_Input then hides the panel.
						bNextPlan = false;
						NextPlan_Out();
					}
				}
		}
	}
	void NextPlan_Input()
	{
		if( bNextPlan && NextPlan_index >= 0 )
		{
			UILabel_NextPlan_Name.text = Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueFriendList[NextPlan_index].strName;
			UILabel_NextPlan_Score.text = ""+Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueFriendList[NextPlan_index].nScore;
			NextPlan_TextureInput(Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueFriendList[NextPlan_index].strURL);

			goNextPlan_effect.SetActive(false);
			//초기화

			tsNextPlan.from.x = -0.25f;
			tsNextPlan.to.x = 0.13f;
			tsNextPlan.from.y = -0.16f;
			tsNextPlan.to.y = -0.16f;

			tsNextPlan.ResetToBeginning();
			tsNextPlan.PlayForward();
		}
		else
		{
			goNextPlan.SetActive(false);
		}
	}
	void Play_Music_InvokeEFF27()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF27);
	}
	/// <summary>
	/// Turning the effect off and then on restarts it. Invoke calls its targets by method name, so
	/// renaming either target method silently stops these calls.
	/// </summary>
	void NextPlan_Out()
	{
		goNextPlan_effect.SetActive(false);
		goNextPlan_effect.SetActive(true);
		
		Invoke("Play_Music_InvokeEFF27", 0.5f);	
		//아웃키 넣어주는 거 딜레이시간 만큼 딜레이
		Invoke("NextPlan_Out2", 1.5f);
	}
	
	/// <summary>
	/// 0.3 seconds after the slide-out starts, NextPlan_Input fills the card with the new target
	/// and slides it back in, or hides it if no friend is left.
	/// </summary>
	void NextPlan_Out2()
	{
			tsNextPlan.to.x = -0.25f;
			tsNextPlan.from.x = 0.13f;
			tsNextPlan.from.y = -0.16f;
			tsNextPlan.to.y = -0.16f;

			tsNextPlan.ResetToBeginning();
			tsNextPlan.PlayForward();
		
		//HR프로퍼티 프로필 셋팅(랭킹 프로필 녀석 셋팅)
		Invoke("NextPlan_Input", 0.3f);
	}
	
}
