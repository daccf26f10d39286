/*
 * Positions, plays and hides the hit, homerun-collision, level and lucky effects. Kinds 1, 5 and 6
 * index the GameObjects in m_FXEffect, and every other kind indexes the Animators in m_Effect.
 * Each play adds its kind to eff_queue and restarts a two-second timer, and when the timer runs
 * out Update deactivates every queued effect and clears the queue. Level and lucky effects are
 * instantiated from prefabs under the batter or pitcher shadow and live until they are replaced or
 * destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class HitEffectCtrl : MonoBehaviour {

	public Animator[] m_Effect;
	public GameObject[] m_FXEffect;
	
	public GameObject[] m_levelEffPrefab;
	public Material[] m_LevelEff_Matrial;
	private GameObject[] m_LevelEffect = new GameObject[2];
	private int[] m_levelEffIndex = new int[2];

	public GameObject m_LuckyEffPrefab;
	private GameObject m_LuckyEffect;


	private float m_effTime;
	private List<int> eff_queue;
	void Start()
	{
		// At start, every Animator except index 1, plus FX 1, 5 and 6, is activated below the
		// field and queued, so Update switches them off two seconds later.
		eff_queue = new List<int>();
		for (int i = 0; i < m_Effect.Length; ++i)
		{
			if( i != 1)
			{
				m_Effect[i].transform.position = new Vector3(0,-20,0);
				m_Effect[i].gameObject.SetActive(true);
				eff_queue.Add(i);
			}
		}
		m_FXEffect[1].transform.position = new Vector3(0,-40,0);
		m_FXEffect[1].SetActive(true);
		eff_queue.Add(1);
		m_FXEffect[5].transform.position = new Vector3(0,-40,0);
		m_FXEffect[5].SetActive(true);
		eff_queue.Add(5);
		m_FXEffect[6].transform.position = new Vector3(0,-40,0);
		m_FXEffect[6].SetActive(true);
		eff_queue.Add(6);
		m_effTime = 0;
		
		m_LevelEffect[0] = null;
		m_LevelEffect[1] = null;
		m_levelEffIndex[0] = 0;
		m_levelEffIndex[1] = 0;
		m_LuckyEffect = null;
	}
	
	void Update()
	{
		// The timer stops at 2 seconds and only a new play resets it, so the queue is flushed once
		// per burst of plays.
		if (m_effTime <2f) 
		{
			m_effTime += Time.deltaTime;
			if(m_effTime >= 2f)
			{
				int count = eff_queue.Count;
				for(int i = 0; i< count; ++i)
				{
					int _kind = eff_queue[i];
					if(_kind == 1 || _kind == 5 || _kind == 6)
						m_FXEffect[_kind].SetActive(false);
					else
						m_Effect[_kind].gameObject.SetActive(false);
				}
				eff_queue.Clear();
			}
		} 
	}

	public void HitEffectPlay(int _kind)
	{
		// Kind 0 follows the batter and is mirrored on x when m_nHand is not 0. Kinds 1 and 6 use
		// the FX objects and any other kind uses an Animator, and both of these branches place the
		// effect at the ball's m_posT[0].
		if(_kind == 0)
		{
			m_Effect[_kind].transform.position = baseBallManager.CBATTER().m_transform.position;
			if(baseBallManager.CBATTER().m_nHand == 0)
			{
				m_Effect[_kind].transform.localScale = new Vector3(1f, 1f, 1f);
			}
			else
			{
				m_Effect[_kind].transform.localScale = new Vector3(-1f, 1f, 1f);
			}
			m_Effect[_kind].gameObject.SetActive(false);
			m_Effect[_kind].gameObject.SetActive(true);
		}
		else if(_kind == 1 || _kind == 6)
		{
			m_FXEffect[_kind].transform.position = baseBallManager.CBALL().m_Ball.m_posT[0];
			m_FXEffect[_kind].SetActive(false);
			m_FXEffect[_kind].SetActive(true);
		}
		else
		{
			m_Effect[_kind].transform.position = baseBallManager.CBALL().m_Ball.m_posT[0];
			m_Effect[_kind].gameObject.SetActive(false);
			m_Effect[_kind].gameObject.SetActive(true);
		}

		eff_queue.Add(_kind);
		m_effTime = 0f;
	}

	public void HomeRunCollisionEffectPlay (int _kind, Vector3 _pos){
		if(_kind == 5)
		{
			m_FXEffect[_kind].transform.position = _pos;
			m_FXEffect[_kind].SetActive(false);
			m_FXEffect[_kind].SetActive(true);
		}
		
		eff_queue.Add(_kind);
		m_effTime = 0f;
	}

	public void Effect_SetInteger(int _kind, int _index){
		m_Effect[_kind].SetInteger("Play", _index);
	}	
	
	public void HitEffectPause(int _kind, float _speed) {
		
		// FX kinds have no Animator, so pausing and resuming them does nothing.
		if(_kind == 1 || _kind == 5 || _kind == 6) {
		}else {
			m_Effect[_kind].speed = _speed;
		}
	}
	
	public void HitEffectResum(int _kind) {
		
		if(_kind == 1 || _kind == 5 || _kind == 6) {
		}else {
			m_Effect[_kind].speed = 1f;
		}
	}

	public void HitEffectResum() {
		for(int i = 0; i < m_Effect.Length; ++i) {		
			m_Effect[i].speed = 1f;		
		}
	}	
	
	public void SetLevelEffect(int index, int level, int grade, Transform _transform = null) {

		int levelIndex = 0;
		// Levels fall in buckets of five: up to 5 gives 0 (no effect), 6 to 10 gives 1, and so on,
		// with 26 and above giving 5.
		if ( level < 6 )
			levelIndex = 0;
		else if ( level < 11 )
			levelIndex = 1;
		else if ( level < 16 )
			levelIndex = 2;
		else if ( level < 21 )
			levelIndex = 3;
		else if ( level < 26 )
			levelIndex = 4;
		else
			levelIndex = 5;
		if(_transform == null)
		{
			if(index == 0)
				_transform = baseBallManager.CBATTER().m_shadow;
			else
				_transform = baseBallManager.CPITCHER().m_shadow;
		}

		// A new prefab is created only when the bucket changes. Prefabs are laid out five per
		// index, so index 1 at level 12 uses bucket 2 and prefab 2 - 1 + 5 = 6.
		if(m_levelEffIndex[index] != levelIndex)
		{
			if(m_levelEffIndex[index] >= 1)
				Destroy(m_LevelEffect[index]);
			if( levelIndex > 0)
			{
			m_LevelEffect[index] = Instantiate(m_levelEffPrefab[levelIndex-1 + 5*index], Vector3.zero, Quaternion.identity);
			m_LevelEffect[index].transform.parent = _transform;
			m_LevelEffect[index].transform.localPosition = Vector3.zero;
				if(GameManager.MatchManager.GetInstance().m_nState == EnumList.MATCH_STATE.CARDBATTLE)
				{
					m_LevelEffect[index].layer = 9; 
				}
				setMaterialColor(index, grade);
				
				if(index == 0)
				{
					ObjectTools.SetLayer(_transform.gameObject, "GAMEOBJECT_BATTER", true);
				}
			}
		}else
		{
			if(levelIndex > 0)
			{
				setMaterialColor(index, grade);
			}
		}
		m_levelEffIndex[index] = levelIndex;
	}
	
	public void SetLuckyEffect(int obj, int index, Transform _transform = null) {

		if(_transform == null)
		{
			if(obj == 0)
				_transform = baseBallManager.CBATTER().m_shadow;
			else
				_transform = baseBallManager.CPITCHER().m_shadow;
		}
		// Only one lucky effect exists at a time. A nonnegative index creates it if absent, -1
		// destroys it, and other negative values do nothing.
		if(index >= 0 && m_LuckyEffect == null) 
		{
			m_LuckyEffect = Instantiate(m_LuckyEffPrefab, Vector3.zero, Quaternion.identity);				
			
			m_LuckyEffect.transform.parent = _transform;
			m_LuckyEffect.transform.localPosition = Vector3.zero;
			
			ObjectTools.SetLayer(m_LuckyEffect, "GAMEOBJECT_BATTER", true);
		}else if (index == -1) {
			Destroy(m_LuckyEffect);
			m_LuckyEffect = null;
		}
	}

	private void setMaterialColor(int type, int grade)
	{
		int colorNum = 0;
		// Grade picks a row of LevelEffect_Color. For example, grade 4 gives row 5, while grades 0
		// and 1 and any unlisted value give row 0.
		switch(grade)
		{
		case 2:
			colorNum = 1;
			break;
		case 3:
			colorNum = 2;
			break;
		case 4:
			colorNum = 5;
			break;
		case 5:
		case 6:
			colorNum = 3;
			break;
		case 11:
			colorNum = 4;
			break;
		case 12:
			colorNum = 3;
			break;
		case 0:
		case 1:
		default:
			colorNum = 0;
			break;
		}
		// Each index owns eight consecutive materials, so type 1 recolors materials 8 to 15.
		for(int j = 0; j < 8; ++j)
		{
			m_LevelEff_Matrial[j+8*type].SetColor("_TintColor", Data_Base.Database.LevelEffect_Color[colorNum,j]);	 
		}
	}
}
