/*
 * Applies cosmetic equipment to two characters, the batter and the pitcher, and remembers what
 * each one wears. Two 2x7 tables, indexed by target and by item type, hold the equipped item index
 * (-1 for none) and any object spawned for that slot. Item types at or below LEGGUARD are prefabs:
 * they are instantiated, parented under the character and bound to its bones. The other types only
 * change textures on skinned renderers the character already has. Start allocates both tables, so
 * it must run before any call to SetItemLoad.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Equip_Character : MonoBehaviour
{		
	public Transform[] m_tBattingBall;
	public GameObject[] m_HelmetUse;
	public GameObject[] m_BatUse;
	public GameObject[] m_gogglePrefab;
	/// <summary>
	/// Scratch list for leg-guard bones, cleared at the start of every equip call and copied out
	/// with ToArray, so reusing it across calls does not alias renderers.
	/// </summary>
	List<Transform> bones = new List<Transform>();
	
	public SkinnedMeshRenderer[] skinrenderer;

	/// <summary>
	/// Spawned instance per [target, item type], or null; only prefab item types ever store an
	/// object here.
	/// </summary>
	GameObject[,] m_loadItem;

	public GameObject[] m_legguardPrefab;
	Transform _transform;
	Transform _Bip_transform;
	
	/// <summary>
	/// Equipped item index per [target, item type], -1 when empty; with 7 columns and 2 rows,
	/// ITEM_TYPE and ITEM_TARGET values cast to int must stay below 7 and 2.
	/// </summary>
	int[,] m_SkinItem;

	// Use this for initialization
	void Start () {
		// Every slot starts at -1 so the first equip call for a slot sees it as empty and goes
		// ahead.
		m_SkinItem = new int[2, 7];
		for(int i = 0; i < 7; ++i)
		{
			m_SkinItem[0, i] = -1;
			m_SkinItem[1, i] = -1;
		}

		m_loadItem = new GameObject[2, 7];
	}

	/// <summary>
	/// An _itemIndex of -1 unequips the slot, any other value equips it. Without _bchange an
	/// occupied slot is left as it is, even when _itemIndex differs from what it holds; _bchange
	/// forces a replace.
	/// </summary>
	public void SetItemLoad(EnumList.ITEM_TYPE _index, EnumList.ITEM_TARGET _targetObject, int _itemIndex, bool _bchange = false) // -1 이면 미사용
	{
		// Comparison uses enum order: every type numbered at or below LEGGUARD is handled as a
		// spawned object.
		if((int)_index <= (int)EnumList.ITEM_TYPE.LEGGUARD)		//battingball's item
		{
			if(_itemIndex == -1)
			{
			  // The record is reset to -1 only inside the null check, together with destroying the
			  // instance.
			  if(m_SkinItem[(int)_targetObject, (int)_index] > -1)//지정된 데이타라면...
			  {
				if(m_loadItem[(int)_targetObject, (int)_index] != null)
				{
					UnityEngine.Object.Destroy(m_loadItem[(int)_targetObject, (int)_index]);
					m_loadItem[(int)_targetObject, (int)_index] = null;

					m_SkinItem[(int)_targetObject, (int)_index] = -1;				
				}
			  }
			}
			else
			{
				bones.Clear();

				// _transform becomes the parent for the spawned item; for any other target it
				// keeps the value from an earlier call.
				if(_targetObject == EnumList.ITEM_TARGET.BATTER)
				{
					_transform = baseBallManager.CBATTER().m_transform;
				}
				else if(_targetObject == EnumList.ITEM_TARGET.PITCHER)
				{
					_transform = baseBallManager.CPITCHER().m_transform;
				}

				// Spawns only when both tables show the slot empty, or when the caller forces a
				// change.
				if((m_SkinItem[(int)_targetObject, (int)_index] == -1 && m_loadItem[(int)_targetObject, (int)_index] == null) || _bchange)			//지급된 데이타가 없거나 기존데이타와 다르다면 
				{
					// On a forced change the previous instance is destroyed first, so the slot
					// never holds two objects.
					if(_bchange && m_SkinItem[(int)_targetObject, (int)_index] > -1)//지정된 데이타라면...
					{
						if(m_loadItem[(int)_targetObject, (int)_index] != null)
						{
							UnityEngine.Object.Destroy(m_loadItem[(int)_targetObject, (int)_index]);
							m_loadItem[(int)_targetObject, (int)_index] = null;

							m_SkinItem[(int)_targetObject, (int)_index] = -1;				
						}
					}


					// Goggles take the character's neck bone as root bone, read from its batting
					// or pitching bone array.
					if(_index == EnumList.ITEM_TYPE.GOGGLE)
					{
						m_loadItem[(int)_targetObject, (int)_index] = Instantiate(m_gogglePrefab[_itemIndex] , new Vector3(0, 0, 0) , Quaternion.identity);

						if(_targetObject == EnumList.ITEM_TARGET.BATTER)
						{
							_Bip_transform = baseBallManager.CBATTER().m_tBattingBall[(int)EnumList.battingBallObject.BIP01_NECK];
						}
						else if(_targetObject == EnumList.ITEM_TARGET.PITCHER)
						{
							_Bip_transform = baseBallManager.CPITCHER().m_tPitchingBall[(int)EnumList.pitchingBallObject.BIP01_NECK];
						}
					}
					else if(_index == EnumList.ITEM_TYPE.LEGGUARD)
					{
						// Leg guards root at BIP01. Their renderer gets six bones, each looked up
						// through row _itemIndex of legguardData.legBones. Unity matches skin
						// weights to bones by position in the bones array, so the table order must
						// match the mesh.
						m_loadItem[(int)_targetObject, (int)_index] = Instantiate(m_legguardPrefab[_itemIndex] , new Vector3(0, 0, 0) , Quaternion.identity);

						if(_targetObject == EnumList.ITEM_TARGET.BATTER)
						{
							_Bip_transform = baseBallManager.CBATTER().m_tBattingBall[(int)EnumList.battingBallObject.BIP01];

							for(int i=0; i<6; ++i)
							{
								bones.Add(baseBallManager.CBATTER().m_tBattingBall[EnumList.legguardData.legBones[_itemIndex, i]].transform);
							}
						}
						else if(_targetObject == EnumList.ITEM_TARGET.PITCHER)
						{
							_Bip_transform = baseBallManager.CPITCHER().m_tPitchingBall[(int)EnumList.pitchingBallObject.BIP01];

							for(int i=0; i<6; ++i)
							{
								bones.Add(baseBallManager.CPITCHER().m_tPitchingBall[EnumList.legguardData.legBones[_itemIndex, i]].transform);
							}
						}
						m_loadItem[(int)_targetObject, (int)_index].GetComponent<SkinnedMeshRenderer>().bones = bones.ToArray();
					}
					// Parenting makes the item follow the character; the renderer is then rooted
					// at the bone chosen above.
					m_loadItem[(int)_targetObject, (int)_index].transform.parent = _transform;			
					m_loadItem[(int)_targetObject, (int)_index].GetComponent<SkinnedMeshRenderer>().rootBone = _Bip_transform;

					// Recorded only after the object exists, so a failed Instantiate leaves the
					// slot marked empty.
					m_SkinItem[(int)_targetObject, (int)_index] = _itemIndex;
				}
			}
		}
		else //우 장갑 ,방망이
		{
			// Texture-only items. Each type acts only for its fixed target (bat and hand gloves on
			// the batter, gloves on the pitcher); other combinations change nothing visible but
			// still update the record.
			if(_itemIndex == -1)
			{
				if(m_SkinItem[(int)_targetObject, (int)_index] > -1)//지정된 데이타라면...
				{
					if(_index == EnumList.ITEM_TYPE.BAT)		//batter
					{
						if(_targetObject == EnumList.ITEM_TARGET.BATTER)	//TARGET은 TARGET_BATTER로 고정
						{
							// Here _itemIndex is -1, so the lookup is Get_BatTexture(1), one below
							// the first equipped bat texture at index 2.
							baseBallManager.CBATTER().skinrenderer[(int)EnumList.battingBallObject.SKINRENDERER_BAT_1].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_BatTexture(_itemIndex+2));
							baseBallManager.CBATTER().skinrenderer[(int)EnumList.battingBallObject.SKINRENDERER_BAT_2].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_BatTexture(_itemIndex+2));
						}
					}
					else if(_index == EnumList.ITEM_TYPE.GLOVES)			//pitcher
					{
						if(_targetObject == EnumList.ITEM_TARGET.PITCHER)	//TARGET은 TARGET_PITCHER로 고정
						{
						  baseBallManager.CPITCHER().skinrenderer[(int)EnumList.battingBallObject.SKINRENDERER_GLOVE_L].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_GloveTexture(_itemIndex+2));
						  baseBallManager.CPITCHER().skinrenderer[(int)EnumList.battingBallObject.SKINRENDERER_GLOVE_R].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_GloveTexture(_itemIndex+2));
						}
					}
					else if(_index == EnumList.ITEM_TYPE.HANDGLOVES)			//battingball
					{
						if(_targetObject == EnumList.ITEM_TARGET.BATTER)	//TARGET은 TARGET_BATTER로 고정
						{
						  // Unequipping hand gloves restores the plain hand texture instead of an
						  // indexed one.
						  baseBallManager.CBATTER().skinrenderer[(int)EnumList.battingBallObject.SKINRENDERER_HANDGLOVE].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_HandTexture());
						}
					}
					m_SkinItem[(int)_targetObject, (int)_index] = -1;
				}
			}
			else
			{
				// No object exists for these types, so only the recorded index decides whether to
				// apply.
				if(m_SkinItem[(int)_targetObject, (int)_index] == -1 || _bchange)			//지급된 데이타가 없거나 기존데이타와 다르다면 
				{

					if(_index == EnumList.ITEM_TYPE.BAT)		//batter
					{
						if(_targetObject == EnumList.ITEM_TARGET.BATTER)	//TARGET은 TARGET_BATTER로 고정
						{
							// Item index n maps to bat texture n + 2; item 0 uses texture 2.
							baseBallManager.CBATTER().skinrenderer[(int)EnumList.battingBallObject.SKINRENDERER_BAT_1].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_BatTexture(_itemIndex + 2));
							baseBallManager.CBATTER().skinrenderer[(int)EnumList.battingBallObject.SKINRENDERER_BAT_2].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_BatTexture(_itemIndex + 2));
						}
					}
					else if(_index == EnumList.ITEM_TYPE.GLOVES)			//pitcher
					{
						if(_targetObject == EnumList.ITEM_TARGET.PITCHER)	//TARGET은 TARGET_PITCHER로 고정
						{
						  baseBallManager.CPITCHER().skinrenderer[(int)EnumList.battingBallObject.SKINRENDERER_GLOVE_L].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_GloveTexture(_itemIndex + 2));
						  baseBallManager.CPITCHER().skinrenderer[(int)EnumList.battingBallObject.SKINRENDERER_GLOVE_R].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_GloveTexture(_itemIndex + 2));
						}
					}
					else if(_index == EnumList.ITEM_TYPE.HANDGLOVES)			//battingball
					{
						if(_targetObject == EnumList.ITEM_TARGET.BATTER)	//TARGET은 TARGET_BATTER로 고정
						{
						  // Hand-glove textures hold four variants in a 2x2 grid: the sheet is
						  // index / 4, the cell is index % 4. Column offset is (cell % 2) * 0.5
						  // and row offset is (cell / 2) * -0.5. For item 6: sheet 1, cell 2,
						  // offset (0, -0.5).
						  baseBallManager.CBATTER().skinrenderer[(int)EnumList.battingBallObject.SKINRENDERER_HANDGLOVE].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_BatGloveTexture(_itemIndex / 4));
						  float fOffsetX = (_itemIndex % 4) % 2* 0.5f;
						  float fOffsetY = (_itemIndex % 4) / 2* -0.5f;
						  baseBallManager.CBATTER().skinrenderer[(int)EnumList.battingBallObject.SKINRENDERER_HANDGLOVE].material.mainTextureOffset = new Vector2(fOffsetX, fOffsetY); 
						}
					}
					m_SkinItem[(int)_targetObject, (int)_index] = _itemIndex;
				}
			}
		}
	}
}
