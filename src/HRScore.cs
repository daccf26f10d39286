/*
 * Keeps the homerun score, best score and earned gold for one game, and shows them on counters
 * that count up toward their values over several frames. Plus_NowScore adds item and uniform
 * bonuses, reports the new total to the next-target panel and the challenge data, and raises the
 * best score once it is passed. Gold arrives through SetGoldPlus, which also animates a gain popup
 * in local games. The counters are driven only by the NowSocre_View and NowSocre_Final arrays, so
 * a value set without StepUpNumber_Set leaves its label unchanged.
 */
using UnityEngine;


public class HRScore : MonoBehaviour {
	public UILabel NowSocreUL = null;//홈런 스코어
	public UILabel BestScoreUL = null;//최고 스코어
	public UILabel GetGoldUL = null;
	
	Data_Base.stDATAINT NowSocre	= new Data_Base.stDATAINT();//홈런 스코어
	Data_Base.stDATAINT BestScore	= new Data_Base.stDATAINT();//최고 스코어
	Data_Base.stDATAINT GetGold		= new Data_Base.stDATAINT();//게임가야 얻는 골드..
	
	public UILabel UILabel_ScoreView = null;
	TweenAlpha tsAlpha_ScoreViewNum = null;
	
	//추가된 골드
	public GameObject	Go_GetGold		= null;
	public UILabel		UILabel_GetGold	= null;
	
	TweenAlpha tsAlpha_GetGold = null;
	
	public GameObject Go_BestScore = null;
	
	public UILabel[] m_ImageLabel;
	
	public void Show_HRScore()
	{
		gameObject.SetActive(true);
		HRScore_Initialize();
	}
	
	public void Hide_HRScore()
	{
		gameObject.SetActive(false);
	}


	void Start () 
	{
		m_ImageLabel[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("imagelabel_text19");
		m_ImageLabel[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("imagelabel_text21");
		m_ImageLabel[2].text = BpTextResourceManager.GetInstance().GetStringWithKey("imagelabel_text20");

		if(tsAlpha_ScoreViewNum == null)
		{
			tsAlpha_ScoreViewNum = UILabel_ScoreView.GetComponent<TweenAlpha>();
		}
		if(tsAlpha_GetGold == null)
		{
			tsAlpha_GetGold = Go_GetGold.GetComponent<TweenAlpha>();
		}
		Go_GetGold.SetActive(false);

		Util.Utility.setOffsetForTw(m_ImageLabel[0].transform,0.0f,-1.0f);
		Util.Utility.setOffsetForTw(m_ImageLabel[1].transform,0.0f,-1.0f);
		Util.Utility.setOffsetForTw(m_ImageLabel[2].transform,0.0f,-1.0f);
	}
	
	void Update () {
		StepUpNumber_Update();
	}
	
	public void HRScore_Initialize()
	{
		UILabel_ScoreView.alpha = 0.0f;
		//내 현재 스코어
		SetNowScore(0);
		SetBestScore(Network_Web.Net_Data.GetInstance().m_stHomerunGameInfo.score);

		BestScoreUL.text = ""+Network_Web.Net_Data.GetInstance().m_stHomerunGameInfo.score;
		
		SetgetGold(0);
		if(Director.MenuDirector.GetInstance().m_bChallengeMode == true)
		{
			Go_BestScore.SetActive(false);
		}
		// The best label was written directly above. StepUpNumber_init zeroes all three slots, so
		// slot 2 drives that label again only after a new best is set.
		StepUpNumber_init();
	}
	
	public int GetNowScore()
	{
		return Util.Utility.G_GetInt(NowSocre);
	}
	public int GetBestScore()
	{
		return Util.Utility.G_GetInt(BestScore);
	}
	
	
	void SetNowScore(int _score)
	{
		Util.Utility.G_SetInt(NowSocre, _score);
		StepUpNumber_Set(0,_score);
	}
	void SetBestScore(int _score)
	{
		Util.Utility.G_SetInt(BestScore, _score);
	}
	
	/// <summary>
	/// Bonuses stack: with the random score item and a type 4 uniform of value 200, a gain of 500
	/// becomes 1700.
	/// </summary>
	public int Check_UseItemScore(int _score)
	{
		if(GameManager.HRBattleManager.GetInstance().hrItem.HRItem_haveItem(EnumList.HR_ITEM.HR_ITEM_RANDOM) == true
		   && GameManager.HRBattleManager.GetInstance().hrItem.HRItem_haveRandomItemKind()==EnumList.HR_ITEM_RANDOM.HR_ITEM_RANDOM_SCORE1000 )
		{
			_score += 1000;
		}
		
		//유니폼 추가
		if( GameManager.HRBattleManager.GetInstance().hrUniform.UniformOn() == true
		   && GameManager.HRBattleManager.GetInstance().hrUniform.UniformOn_Type() == 4 )
		{
			_score += GameManager.HRBattleManager.GetInstance().hrUniform.UniformOn_Value();
		}
		
		return _score;
	}
	public void Plus_NowScore(int _score)
	{
		_score = Check_UseItemScore(_score);
		
		int _iScore = Util.Utility.G_GetInt(NowSocre);
		_iScore += _score;
		//다음 타겟
		GameManager.HRBattleManager.GetInstance().hrNextPlan.NextPlan_Check(_iScore);
		SetNowScore(_iScore);
		
		Data_Base.ChallengeData.GetInstance().SetChallengeMission(EnumList.eCHALLENGE_TYPE.HOMERUN_SCORE, _iScore);
		
		//점수보드 플러스
		ScoreView(_score);
		
		int _iBestScore = Util.Utility.G_GetInt(BestScore);
		// Only a total above the stored best replaces it, which starts the best counter moving
		// toward the new value.
		if( _iBestScore < _iScore )
		{
			_iBestScore = _iScore;
			SetBestScore(_iBestScore);
			StepUpNumber_Set(2, _iBestScore);
		}
	}
	void StepUpNumber_init()
	{
		for(int i=0; i<3; i++)
		{
			NowSocre_View[i] = 0;
			NowSocre_Final[i] = 0;
		}
		NowSocreUL.text = ""+NowSocre_View[0];
		GetGoldUL.text	= ""+NowSocre_View[1];
	}
	/// <summary>
	/// Counter slots: 0 is the current score, 1 the gold and 2 the best score. View holds what the
	/// label shows, and Final holds the value it moves toward.
	/// </summary>
	int[] NowSocre_View = new int[3];
	int[] NowSocre_Final = new int[3];
	void StepUpNumber_Set(int _type, int _nowScore)
	{
		NowSocre_Final[_type] = _nowScore;
	}
	void StepUpNumber_Update()
	{
		//숫자 증가 시키기~
		for(int i=0; i<3; i++)
		{
			//연산확인
			if(NowSocre_View[i] < NowSocre_Final[i])
			{
				// Each frame the shown value moves a fifth of the remaining gap, at least 1, and
				// never passes the target: counting from 0 toward 100 it shows 20, 36, 48 and so
				// on. It only counts upward, so a lower target is not shown until the next reset.
				int _iOpNum = (NowSocre_Final[i]-NowSocre_View[i])/5;
				if(_iOpNum < 1)
				{
					_iOpNum = 1;
				}
				//더하기
				NowSocre_View[i] += _iOpNum;
				if(NowSocre_View[i] > NowSocre_Final[i])
				{
					NowSocre_View[i] = NowSocre_Final[i];
				}
				
				if( i==0 )
				{
					NowSocreUL.text = ""+NowSocre_View[i];
				}
				else if( i == 1 )
				{
					GetGoldUL.text = ""+NowSocre_View[i];
				}
				else if( i == 2 )
				{
					BestScoreUL.text = ""+NowSocre_View[i];
				}
			}
		}
	}
	//현재 선수들이 얻은 포인트에 골드 플러스
	public void Plus_GetGold( int _gold )
	{
		// Adds to the stored gold only; unlike SetGoldPlus it neither moves the gold counter nor
		// shows the popup.
		int _iGetGold = Util.Utility.G_GetInt(GetGold);
		_iGetGold += _gold;
		SetgetGold(_iGetGold);
	}
	
	public void Plus_NowScoreView(int _score, bool _isScreView)
	{
		// Writes the stored score straight to the label, skipping the count-up, and then shows the
		// popup.
		NowSocreUL.text = ""+Util.Utility.G_GetInt(NowSocre);
		//점수보드 플러스
		ScoreView(_score);
	}
	
	void ScoreView(int _score)
	{
		// Gains of zero or less show no popup.
		if(_score>0)
		{
			UILabel_ScoreView.alpha = 1.0f;
			UILabel_ScoreView.text = "+"+_score;

			tsAlpha_ScoreViewNum.ResetToBeginning();
			tsAlpha_ScoreViewNum.PlayForward();
		}
	}
	
	public int GetgetGold()
	{
		return Util.Utility.G_GetInt(GetGold);
	}
	void SetgetGold(int _gold)
	{
		Util.Utility.G_SetInt(GetGold, _gold);
	}
	
	//gold 플러스
	public void SetGoldPlus(int _gold)
	{
		int _iGold = Util.Utility.G_GetInt(GetGold);
		_iGold += _gold;
		SetgetGold(_iGold);
		StepUpNumber_Set(1, _iGold);
		UILabel_GetGold.text = "+ " +_gold;

		if(Director.MenuDirector.GetInstance().m_networkGame==CM_NETWORM.LOCAL)
		{
			// Turning the popup off and on restarts it before its fade tween replays from the
			// beginning.
			Go_GetGold.SetActive(false);
			Go_GetGold.SetActive(true);
			
			tsAlpha_GetGold.ResetToBeginning();
			tsAlpha_GetGold.PlayForward();
		}
	}
}
