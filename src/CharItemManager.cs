/*
 * Draws cosmetic equipment on the baseball players and also runs the player-change popup and the
 * weather effect. Goggles and leg guards are separate skinned meshes: they are instantiated, bound
 * to bones of the batter, pitcher or a defender, and stored in slot tables. Bats, gloves, batting
 * gloves and uniforms are only texture swaps on the character's existing renderers. The slot
 * tables hold the equipped index for each target and item type, with -1 for empty, and decide
 * whether a call rebuilds anything. _transform, _Bip_transform and bones are scratch state shared
 * by every attach routine, and the tables stay null until Start has run.
 */
using UnityEngine;
using System.Collections.Generic;
using EnumList;

public class CharItemManager : MonoBehaviour {

	/// <summary>
	/// Popup instances indexed as in SetPlayerChange: slot 0 holds the PlayerChangePop instance and
	/// slot 1 the PitcherChangePop instance.
	/// </summary>
	GameObject[] m_PlayChange;
	/// <summary>
	/// Component of the most recently spawned change popup; PlaychangeCallback destroys its
	/// GameObject.
	/// </summary>
	public PitcherChange m_scPitChange = null;

	/// <summary>
	/// Index passed to the last SetPlayerChange call; PlaychangeCallback sets it to 0 after closing
	/// the popup.
	/// </summary>
	public int m_nPlaychangeIndex = -1;
	/// <summary>
	/// The live weather effect and the index it was made from; -1 means none is alive, and
	/// SetWeather checks that value, not the object, before calling Destroy.
	/// </summary>
	GameObject m_objWeather = null;
	int m_weatherIndex = -1;

	/// <summary>
	/// Spawned goggle and leg-guard meshes indexed by [(int)ITEM_TARGET, (int)ITEM_TYPE]; the
	/// texture-only item types leave their cells null.
	/// </summary>
	GameObject[,] m_loadItem = null;	// 0:battter 1:pitcher 2:defence
	/// <summary>
	/// Equipped index for each [target, item type] cell, -1 when empty; SetItemLoad compares
	/// against it to skip redundant rebuilds, and getSkinItem returns it.
	/// </summary>
	int[,] m_SkinItem = null;

	/// <summary>
	/// Defender counterparts with ten rows, indexed by the _target argument of SetGoggleLoad; only
	/// the GOGGLE column is written.
	/// </summary>
	GameObject[,] m_loadItem_def = null;
	int[,] m_SkinItem_def = null;

	/// <summary>
	/// Scratch state reused by every attach routine: the character transform a mesh is parented to,
	/// the bone used as rootBone, and a bone list that is copied into the renderer through ToArray,
	/// so clearing it later leaves bound meshes unchanged.
	/// </summary>
	Transform _transform;
	Transform _Bip_transform;
	List<Transform> bones = new List<Transform>();

	// Use this for initialization
	void Start ()
	{
		m_PlayChange = new GameObject[2];

		// Three rows and seven columns, so (int)ITEM_TARGET must stay below 3 and (int)ITEM_TYPE
		// below 7, or every table access throws.
		m_loadItem = new GameObject[3, 7];
		m_SkinItem = new int[3, 7];
		// New int arrays start at 0, which would read as item 0 being equipped, so each cell is
		// set to -1 to mark it empty.
		for(int j= 0; j<7; j++)
		{
			m_SkinItem[0,j] = -1;
			m_SkinItem[1,j] = -1;
			m_SkinItem[2,j] = -1;
		}

		m_loadItem_def = new GameObject[10, 7];
		m_SkinItem_def = new int[10, 7];
		// Same -1 reset for all ten defender rows, which SetGoggleLoad relies on when it decides
		// whether to destroy an old goggle.
		for(int j= 0; j<7; j++)
		{
			m_SkinItem_def[0,j] = -1;
			m_SkinItem_def[1,j] = -1;
			m_SkinItem_def[2,j] = -1;
			m_SkinItem_def[3,j] = -1;
			m_SkinItem_def[4,j] = -1;
			m_SkinItem_def[5,j] = -1;
			m_SkinItem_def[6,j] = -1;
			m_SkinItem_def[7,j] = -1;
			m_SkinItem_def[8,j] = -1;
			m_SkinItem_def[9,j] = -1;
		}

		// Starting at -1 makes the first SetWeather that chooses effect 0 or 1 see a change and
		// spawn it.
		m_weatherIndex = -1;
	}

	/// <summary>
	/// Equips or removes one item on the batter or pitcher. _itemIndex -1 removes the item, and
	/// _bchange forces a rebuild even when the same index is already recorded.
	/// </summary>
	public void SetItemLoad( ITEM_TYPE _index, ITEM_TARGET _targetObject, int _itemIndex, bool _bchange = false, 
		BatterCtrl pBat = null, PitcherCtrl pPit = null )
	{
		// A null controller argument falls back to the current controller from baseBallManager;
		// both are resolved even when the target uses only one of them.
		if( pBat == null )
		{
			pBat = baseBallManager.CBATTER();
		}

		if( pPit == null )
		{
			pPit = baseBallManager.CPITCHER();
		}

		bool is_OBatter = false;
		// Goggles and leg guards are built as meshes here; every other item type goes to the
		// texture-swap branch below.
		if( _index == ITEM_TYPE.LEGGUARD || _index == ITEM_TYPE.GOGGLE )
		{
			if( _itemIndex == -1 )
			{
				// Removal acts only when a slot is recorded and its mesh exists: the mesh is
				// destroyed and the slot reset to -1, so the next equip rebuilds it.
				if( m_SkinItem[((int)_targetObject), ((int)_index)] > -1 && m_loadItem[((int)_targetObject), ((int)_index)] != null )
				{
					GameObject.Destroy( m_loadItem[((int)_targetObject), ((int)_index)] );
					m_loadItem[((int)_targetObject), ((int)_index)] = null;
					
					m_SkinItem[((int)_targetObject), ((int)_index)] = -1;
				}
			}
			else
			{
				bones.Clear ();
				if( _targetObject == ITEM_TARGET.BATTER )
				{
					_transform = pBat.m_transform;

					is_OBatter = true;
				}
				else if( _targetObject == ITEM_TARGET.PITCHER )
				{
					_transform = pPit.m_transform;
					is_OBatter = false;
				}
				
				// && binds tighter than ||, so this reads (index differs AND no mesh loaded) OR
				// _bchange. Without _bchange, a loaded mesh is never replaced, even for a
				// different index; with it, the old mesh is destroyed first.
				if( m_SkinItem[((int)_targetObject), ((int)_index)] != _itemIndex && m_loadItem[((int)_targetObject), ((int)_index)] == null || _bchange )
				{
					if( _bchange == true )
					{
						if( m_SkinItem[((int)_targetObject), ((int)_index)] > -1 && m_loadItem[((int)_targetObject), ((int)_index)] != null )
						{
							GameObject.Destroy( m_loadItem[((int)_targetObject), ((int)_index)] );
							m_loadItem[((int)_targetObject), ((int)_index)] = null;
							
							m_SkinItem[((int)_targetObject), ((int)_index)] = -1;
						}
					}
					
					if( _index == ITEM_TYPE.GOGGLE )
					{
						// When new_equip is 1, the prefab and texture come from the equip table
						// entry of the current batter or pitcher, not from _itemIndex.
						// image_3d_type is padded to two digits for the prefab (3 gives goggle03),
						// and image_3d names the texture.
						if (Data_Base. UserInfo.GetInstance().m_stUiConcept.new_equip == 1)
						{
							int nImgIndex = 0;
							if( is_OBatter == true )
							{
								nImgIndex = GameManager.MatchManager.GetInstance().Match_Get_NowBatter().m_equipData_new.nIndex[(int)EquipType_New.New_GOLLA];
							}
							else
							{
								nImgIndex = GameManager.MatchManager.GetInstance().Match_Get_NowPitcher().m_equipData_new.nIndex[(int)EquipType_New.New_GOLLA];
							}

							m_loadItem[((int)_targetObject), ((int)_index)] = Instantiate( 
								AssetBundleManager.GetInstance().LoadAsset_GameObject("c_playeritem/goggle" 
												+ Data_Base.PlayerData.GetInstance().m_dicEquipTable[nImgIndex].image_3d_type.ToString("D2")),
											new Vector3(0f,0f,0f),Quaternion.identity);

							// 텍스쳐 입히기.
							m_loadItem[((int)_targetObject), ((int)_index)].GetComponent<SkinnedMeshRenderer>().material.SetTexture( "_MainTex", 
										AssetBundleManager.GetInstance().LoadAsset_Texture("c_equip_image3d/"+ 
								                                                  Data_Base.PlayerData.GetInstance().m_dicEquipTable[nImgIndex].image_3d));
						}
						else
						{
							// The legacy path numbers prefabs from 1, so item 0 loads goggle01 and
							// item 9 loads goggle10.
							m_loadItem[((int)_targetObject), ((int)_index)] = Instantiate( AssetBundleManager.GetInstance().LoadAsset_GameObject("c_playeritem/goggle" + 
							                                                              (_itemIndex+1).ToString("00")),new Vector3(0f,0f,0f),Quaternion.identity);
						}
						// A goggle is skinned to a single bone, element 2 of the character's bone
						// array, which also becomes rootBone below.
						if( _targetObject == ITEM_TARGET.BATTER )
						{
							_Bip_transform = pBat.m_tBattingBall[2];
							bones.Add(pBat.m_tBattingBall[2].transform);
						}
						else if( _targetObject == ITEM_TARGET.PITCHER )
						{
							_Bip_transform = pPit.m_tPitchingBall[2];
							bones.Add(pPit.m_tPitchingBall[2].transform);
						}
						// The renderer's bone array must follow the bone order the prefab was
						// skinned with; ToArray gives it a separate array from the shared list.
						m_loadItem[((int)_targetObject), ((int)_index)].GetComponent<SkinnedMeshRenderer>().bones = bones.ToArray();
						
					
					}
					else if( _index == ITEM_TYPE.LEGGUARD )
					{
						if(Data_Base. UserInfo.GetInstance().m_stUiConcept.new_equip == 1)
						{
							int nImgIndex = 0;
							if( is_OBatter == true )
							{
								nImgIndex = GameManager.MatchManager.GetInstance().Match_Get_NowBatter().m_equipData_new.nIndex[(int)EquipType_New.New_LEGGUARD];
							}
							else
							{
								nImgIndex = GameManager.MatchManager.GetInstance().Match_Get_NowPitcher().m_equipData_new.nIndex[(int)EquipType_New.New_LEGGUARD];
							}

							m_loadItem[((int)_targetObject), ((int)_index)] = Instantiate( 
								AssetBundleManager.GetInstance().LoadAsset_GameObject("c_playeritem/legguard" 
								                                                      + Data_Base.PlayerData.GetInstance().m_dicEquipTable[nImgIndex].image_3d_type.ToString("D2")),
												new Vector3(0f,0f,0f),Quaternion.identity);

							// 텍스쳐 입히기.
							m_loadItem[((int)_targetObject), ((int)_index)].GetComponent<SkinnedMeshRenderer>().material.SetTexture( "_MainTex", 
							               AssetBundleManager.GetInstance().LoadAsset_Texture("c_equip_image3d/"+ 
							                                                                  Data_Base.PlayerData.GetInstance().m_dicEquipTable[nImgIndex].image_3d));
						}
						else
						{
							m_loadItem[((int)_targetObject), ((int)_index)] = Instantiate( 
								AssetBundleManager.GetInstance().LoadAsset_GameObject("c_playeritem/legguard" + (_itemIndex+1).ToString("00")),
								new Vector3(0f,0f,0f),Quaternion.identity);
						}
						
						// Leg guards bind six bones listed in row _itemIndex of
						// legguardData.legBones, with element 6 as rootBone. That row is chosen by
						// _itemIndex on both paths, so _itemIndex must be a valid row even when
						// the prefab comes from the equip table.
						if( _targetObject == ITEM_TARGET.BATTER )
						{
							_Bip_transform = pBat.m_tBattingBall[6];

							for( int i=0; i<6; i++ )
							{
								bones.Add( pBat.m_tBattingBall[
					                         legguardData.legBones[_itemIndex, i]
					                         ].transform );
							}
						}
						else if( _targetObject == ITEM_TARGET.PITCHER )
						{
							_Bip_transform = pPit.m_tPitchingBall[6];

							for( int i=0; i<6; i++ )
							{
								bones.Add( pPit.m_tPitchingBall[
					                         legguardData.legBones[_itemIndex, i]
					                         ].transform );
							}
						}
						m_loadItem[((int)_targetObject), ((int)_index)].GetComponent<SkinnedMeshRenderer>().bones = bones.ToArray();
						
						
					}
					
					// Parenting keeps the mesh in the character's hierarchy, and rootBone is the
					// transform the skinned mesh's bounds follow.
					m_loadItem[((int)_targetObject), ((int)_index)].transform.parent = _transform;
					m_loadItem[((int)_targetObject), ((int)_index)].GetComponent<SkinnedMeshRenderer>().rootBone = _Bip_transform;
					
					// During CARDBATTLE the mesh is moved to the layer the inline note names, so
					// it shows in that view.
					if(GameManager.MatchManager.GetInstance().m_nState == MATCH_STATE.CARDBATTLE)
					{
						m_loadItem[((int)_targetObject), ((int)_index)].layer = 9; // 9 == GUI_CUTSCENE.
					}
					
					// The index is recorded only after a build, which is what makes a repeat call
					// with the same index do nothing.
					m_SkinItem[((int)_targetObject), ((int)_index)] = _itemIndex;
				}
			}
			
		}
		else
		{
			// Texture-only items: removal restores default textures and clears the slot, but only
			// when something is recorded.
			if( _itemIndex == -1 )
			{
				if( m_SkinItem[((int)_targetObject), ((int)_index)] > -1 )
				{
					if( _index == ITEM_TYPE.BAT )
					{
						if( _targetObject == ITEM_TARGET.BATTER )
						{
							// _itemIndex is -1 here, so _itemIndex+2 evaluates to 1, the same
							// argument the equip path passes for item 0.
							pBat.skinrenderer[4].material.SetTexture( "_MainTex", Util.Utility.GetInstance().Get_BatTexture(_itemIndex+2));
							pBat.skinrenderer[5].material.SetTexture( "_MainTex", Util.Utility.GetInstance().Get_BatTexture(_itemIndex+2));
						}
					}
					else if( _index == ITEM_TYPE.GLOVES )
					{
						if( _targetObject == ITEM_TARGET.PITCHER )
						{
							// The same +2 arithmetic gives glove texture 1, the value the equip
							// path uses for item 0.
							pPit.skinrenderer[4].material.SetTexture( "_MainTex", Util.Utility.GetInstance().Get_GloveTexture((_itemIndex+2)));
							pPit.skinrenderer[5].material.SetTexture( "_MainTex", Util.Utility.GetInstance().Get_GloveTexture((_itemIndex+2)));
						}
					}
					else if (_index == ITEM_TYPE.HANDGLOVES)
					{
						if (_targetObject == ITEM_TARGET.BATTER)
						{
							pBat.skinrenderer[3].material.SetTexture("_MainTex" , Util.Utility.GetInstance().Get_HandTexture());
						}
					}                    
					
					// UNIFORM has no restore branch, so removing it only clears the slot and the
					// current uniform textures stay on.
					m_SkinItem[((int)_targetObject), ((int)_index)] = -1;
				}
			}
			else
			{
				// Rebuilds when the index changes or _bchange is set. The slot is recorded at the
				// end even when no branch applies: for example, BAT on the pitcher changes no
				// texture but still stores the index.
				if( m_SkinItem[((int)_targetObject), ((int)_index)] != _itemIndex || _bchange )
				{
					// Bats use batter renderers 4 and 5, and gloves use pitcher renderers 4 and 5.
					// The legacy getters take _itemIndex+1, so item 0 requests texture 1.
					if( _index == ITEM_TYPE.BAT )
					{
						if( _targetObject == ITEM_TARGET.BATTER )
						{
							if( Data_Base.UserInfo.GetInstance().m_stUiConcept.new_equip == 1)
							{
								// 텍스쳐 입히기.
								pBat.skinrenderer[4].material.SetTexture("_MainTex",AssetBundleManager.GetInstance().LoadAsset_Texture("c_equip_image3d/"
								                                                                                             + Data_Base.PlayerData.GetInstance().m_dicEquipTable[GameManager.MatchManager.GetInstance().Match_Get_NowBatter().m_equipData_new.nIndex[(int)EquipType_New.New_BAT]].image_3d));
								pBat.skinrenderer[5].material.SetTexture("_MainTex",AssetBundleManager.GetInstance().LoadAsset_Texture("c_equip_image3d/"
								                                                                                             + Data_Base.PlayerData.GetInstance().m_dicEquipTable[GameManager.MatchManager.GetInstance().Match_Get_NowBatter().m_equipData_new.nIndex[(int)EquipType_New.New_BAT]].image_3d));
							}
							else
							{
								pBat.skinrenderer[4].material.SetTexture("_MainTex" , Util.Utility.GetInstance().Get_BatTexture(_itemIndex+1));
								pBat.skinrenderer[5].material.SetTexture("_MainTex" , Util.Utility.GetInstance().Get_BatTexture(_itemIndex+1));
							}
						}
					}
					else if( _index == ITEM_TYPE.GLOVES )
					{
						if( _targetObject == ITEM_TARGET.PITCHER )
						{
							if( Data_Base.UserInfo.GetInstance().m_stUiConcept.new_equip == 1)
							{
								// 텍스쳐 입히기.
								pPit.skinrenderer[4].material.SetTexture("_MainTex",AssetBundleManager.GetInstance().LoadAsset_Texture("c_equip_image3d/"
								                                                                                             + Data_Base.PlayerData.GetInstance().m_dicEquipTable[GameManager.MatchManager.GetInstance().Match_Get_NowPitcher().m_equipData_new.nIndex[(int)EquipType_New.New_GLOVES]].image_3d));
								pPit.skinrenderer[5].material.SetTexture("_MainTex",AssetBundleManager.GetInstance().LoadAsset_Texture("c_equip_image3d/"
								                                                                                             + Data_Base.PlayerData.GetInstance().m_dicEquipTable[GameManager.MatchManager.GetInstance().Match_Get_NowPitcher().m_equipData_new.nIndex[(int)EquipType_New.New_GLOVES]].image_3d));
							}
							else
							{
								pPit.skinrenderer[4].material.SetTexture("_MainTex" , Util.Utility.GetInstance().Get_GloveTexture((_itemIndex+1)));
								pPit.skinrenderer[5].material.SetTexture("_MainTex" , Util.Utility.GetInstance().Get_GloveTexture((_itemIndex+1)));
							}
						}
					}
					else if (_index == ITEM_TYPE.HANDGLOVES)
					{
						if( _targetObject == ITEM_TARGET.BATTER )
						{
							if( Data_Base.UserInfo.GetInstance().m_stUiConcept.new_equip == 1)
							{
								// 텍스쳐 입히기. UV 파일이름에 번호값이 들어가는 경우를 위해 Unity 텍스쳐 파일이 4배로 생성되어 있음.
								// 쓰고자 하는 텍스쳐 오프셋 Vector2 임시로 UV정보에서 파일이름 계산하고, Offset 넣어줌. 파일 통합 이후 해당 원본 파일 번호에 4 나누기를 한다.
								string strImgName = Data_Base.PlayerData.GetInstance().m_dicEquipTable[GameManager.MatchManager.GetInstance().Match_Get_NowBatter().m_equipData_new.nIndex[(int)EquipType_New.New_HANDGLOVES]].image_3d;
								// The number after the last underscore in image_3d is the source
								// texture number, counted from 1; four source numbers share one
								// merged file.
								int nOriginIndex = int.Parse(strImgName.Substring(strImgName.LastIndexOf('_')+1));
								
								// The numeric suffix is swapped for the merged file number, padded
								// to four digits. Example: 6 gives (6-1)/4+1 = 2, so the suffix
								// becomes "0002"; 1 gives "0001".
								string strOffsetImgName = strImgName.Replace( strImgName.Substring(strImgName.LastIndexOf('_')+1 ), string.Format("{0:D4}",((nOriginIndex-1)/4+1))  );
								pBat.skinrenderer[3].material.SetTexture("_MainTex",AssetBundleManager.GetInstance().LoadAsset_Texture("c_equip_image3d/"
								                                                                                             + strOffsetImgName));
								// 1,2,3,4,5,6,7,8 -> 0,0, 0.5,0, 0,-0.5, 0.5,-0.5 오프셋 적용.
								float fMainOffsetX = ( (nOriginIndex-1)%4%2 )*0.5f;
								float fMainOffsetY = ( (nOriginIndex-1)%4/2 )*-0.5f;
								pBat.skinrenderer[3].material.mainTextureOffset = new Vector2( fMainOffsetX, fMainOffsetY );
							}
							else
							{
								// The legacy path uses the zero-based _itemIndex directly, as
								// texture _itemIndex/4 and quadrant _itemIndex%4. Item 5 therefore
								// uses texture 1 at offset (0.5, 0).
								pBat.skinrenderer[3].material.SetTexture("_MainTex" , Util.Utility.GetInstance().Get_BatGloveTexture((_itemIndex/4) ));
								
								float fMainOffsetX = (_itemIndex%4%2)*0.5f;
								float fMainOffsetY = (_itemIndex%4/2)*-0.5f;
								pBat.skinrenderer[3].material.mainTextureOffset = new Vector2( fMainOffsetX, fMainOffsetY );
							}
						}
					}
					else if( _index == ITEM_TYPE.UNIFORM )
					{
						if( _targetObject == ITEM_TARGET.PITCHER )
						{
							// H is chosen when Match_isAWAYHOME_TEAM returns true for the
							// defending team type; the batter branch below asks the same question
							// about the attacking team.
							string team_HA = GameManager.MatchManager.GetInstance().Match_isAWAYHOME_TEAM(
								GameManager.MatchManager.GetInstance().Match_Get_DefTeamType())?"H":"A";
							Texture uniformTexture = Util.Utility.GetInstance().Get_UniformTexture(team_HA, (_itemIndex+1));
							pPit.skinrenderer[0].material.SetTexture ("_MainTex", uniformTexture );
							pPit.skinrenderer[1].material.SetTexture ("_MainTex", Util.Utility.GetInstance().Get_CapTexture((_itemIndex+1)));
							
							// Only the even indices of m_playerBody receive the uniform texture;
							// odd entries keep what they had.
							int nUniformCount = pPit.m_playerBody.Length;
							for(int i=0; i<nUniformCount; i+=2 )
							{
								pPit.m_playerBody[i].GetComponent<SkinnedMeshRenderer>().material.SetTexture( "_MainTex", uniformTexture );
							}
						}
						else
						{
							// Any target other than PITCHER, the defence row included, dresses the
							// batter.
							string team_HA = GameManager.MatchManager.GetInstance().Match_isAWAYHOME_TEAM(
								GameManager.MatchManager.GetInstance().Match_Get_AttTeamType())?"H":"A";
							Texture uniformTexture = Util.Utility.GetInstance().Get_UniformTexture(team_HA, (_itemIndex+1));
							pBat.skinrenderer[0].material.SetTexture ("_MainTex", uniformTexture );
							// The batter's renderers 1 and 6 both take the helmet texture, while
							// the pitcher's renderer 1 takes the cap texture.
							pBat.skinrenderer[1].material.SetTexture ("_MainTex", Util.Utility.GetInstance().Get_HelmetTexture((_itemIndex+1)));
							pBat.skinrenderer[6].material.SetTexture ("_MainTex", Util.Utility.GetInstance().Get_HelmetTexture((_itemIndex+1)));
							
							int nUniformCount = pBat.m_playerBody.Length;
							for(int i=0; i<nUniformCount; i+=2 )
							{
								pBat.m_playerBody[i].GetComponent<SkinnedMeshRenderer>().material.SetTexture( "_MainTex", uniformTexture );
							}
						}
					}
					
					m_SkinItem[((int)_targetObject), ((int)_index)] = _itemIndex;
				}
				
			}
		}
	}

	/// <summary>
	/// Goggle attach for one of the ten defenders, stored in row _target of the defender tables.
	/// pDef must be non-null whenever _itemIndex is not -1, because its transform, type and bone
	/// are read.
	/// </summary>
	public void SetGoggleLoad( int _target, int _itemIndex, DefenderCtrl pDef = null )
	{
		// This local is fixed at true, so every call with an index other than -1 passes the check
		// below and destroys and rebuilds the goggle.
		bool is_OBatter = true;
		if( _itemIndex == -1 )
		{
			if( m_SkinItem_def[_target, ((int)ITEM_TYPE.GOGGLE)] > -1 && m_loadItem_def[_target, ((int)ITEM_TYPE.GOGGLE)] != null )
			{
				GameObject.Destroy( m_loadItem_def[_target, ((int)ITEM_TYPE.GOGGLE)] );
				m_loadItem_def[_target, ((int)ITEM_TYPE.GOGGLE)] = null;				
				m_SkinItem_def[_target, ((int)ITEM_TYPE.GOGGLE)] = -1;
			}
		}
		else
		{
			bones.Clear ();
			_transform = pDef.m_transform;
			
			if( m_SkinItem_def[_target, ((int)ITEM_TYPE.GOGGLE)] != _itemIndex 
			   && m_loadItem_def[_target, ((int)ITEM_TYPE.GOGGLE)] == null 
			   || is_OBatter )
			{
				if( is_OBatter == true )
				{
					if( m_SkinItem_def[_target, ((int)ITEM_TYPE.GOGGLE)] > -1 && m_loadItem_def[_target, ((int)ITEM_TYPE.GOGGLE)] != null )
					{
						GameObject.Destroy( m_loadItem_def[_target, ((int)ITEM_TYPE.GOGGLE)] );
						m_loadItem_def[_target, ((int)ITEM_TYPE.GOGGLE)] = null;				
						m_SkinItem_def[_target, ((int)ITEM_TYPE.GOGGLE)] = -1;
					}
				}

				// The asset always comes from equip data, never from _itemIndex, which is only
				// recorded. The pitcher's goggle comes from the current pitcher; any other
				// fielder's comes from the batter holding pDef.m_Type's position.
				int nItemIndex = 0;
				if( pDef.m_Type == DEF_TYPE.P )
				{
					Data_Base.PitcherInfo pitcherinfo = GameManager.MatchManager.GetInstance().Match_Get_NowPitcher();
					nItemIndex = pitcherinfo.m_equipData_new.nIndex[(int)EquipType_New.New_GOLLA];
				}
				else
				{
					int nDefRoleIndex = GameManager.MatchManager.GetInstance().Match_Get_DefenseCurPosition((int)pDef.m_Type, 0);
					Data_Base.BatterInfo batterInfo = GameManager.MatchManager.GetInstance().Match_Get_DefBatter(nDefRoleIndex);
					nItemIndex = batterInfo.m_equipData_new.nIndex[(int)EquipType_New.New_GOLLA];
				}


				// This uses the same equip-table prefab and texture lookup as the new_equip path
				// in SetItemLoad, without checking new_equip.
				m_loadItem_def[_target, ((int)ITEM_TYPE.GOGGLE)] = Instantiate( 
					AssetBundleManager.GetInstance().LoadAsset_GameObject("c_playeritem/goggle" 
					                                                      + Data_Base.PlayerData.GetInstance().m_dicEquipTable[nItemIndex].image_3d_type.ToString("D2")),
					new Vector3(0f,0f,0f),Quaternion.identity);
				
				// 텍스쳐 입히기.
				m_loadItem_def[_target, ((int)ITEM_TYPE.GOGGLE)].GetComponent<SkinnedMeshRenderer>().material.SetTexture( "_MainTex", 
				                                                                                                                      AssetBundleManager.GetInstance().LoadAsset_Texture("c_equip_image3d/"+ 
					                                                                                                                                                                 Data_Base.PlayerData.GetInstance().m_dicEquipTable[nItemIndex].image_3d));

				// A defender exposes one bone, which serves as both the only skinning bone and the
				// rootBone.
				_Bip_transform = pDef.m_tBattingBall;
				bones.Add(pDef.m_tBattingBall);

				m_loadItem_def[_target, ((int)ITEM_TYPE.GOGGLE)].GetComponent<SkinnedMeshRenderer>().bones = bones.ToArray();

				m_loadItem_def[_target, ((int)ITEM_TYPE.GOGGLE)].transform.parent = _transform;
				m_loadItem_def[_target, ((int)ITEM_TYPE.GOGGLE)].GetComponent<SkinnedMeshRenderer>().rootBone = _Bip_transform;
				if(GameManager.MatchManager.GetInstance().m_nState == MATCH_STATE.CARDBATTLE)
				{
					m_loadItem_def[_target, ((int)ITEM_TYPE.GOGGLE)].layer = 9; // 9 == GUI_CUTSCENE.
				}
				
				m_SkinItem_def[_target, ((int)ITEM_TYPE.GOGGLE)] = _itemIndex;
			}
		}
	}

	/// <summary>
	/// Spawns home-run effect meshes for items 13 to 17 on a batter; any other index spawns
	/// nothing. The spawned objects are stored in no field and live only as children of the
	/// batter's transform.
	/// </summary>
	public void HomeRunEventItem( int itemIdx, bool _other = false )
	{
		BatterCtrl batterCtrl = null;

		string strLayer = string.Empty;
		// _other picks the batter from baseBallManager2 and the HOMERUN_OTHER layer; otherwise the
		// main batter and GAMEOBJECT_BATTER are used.
		if( _other == true )
		{
			strLayer = "HOMERUN_OTHER";
			batterCtrl = baseBallManager2.CBATTER();
		}
		else
		{
			strLayer = "GAMEOBJECT_BATTER";
			batterCtrl = baseBallManager.CBATTER();
		}

		_transform = batterCtrl.m_transform;

		// bones may still hold entries from an earlier attach, so it is emptied before the first
		// part is bound.
		bones.Clear ();
		// 특정 아이템을 착용 했을 때 홈런 연출 함.
		if( itemIdx == 13 ) // 검 아이템.
		{
			// Prefabs are named Event_Item_NN_1, plus a second part _2 for items 13, 14 and 17;
			// for example, item 13 loads Event_Item_13_1 and Event_Item_13_2.
			GameObject loadItem = Instantiate( AssetBundleManager.GetInstance().LoadAsset_GameObject("c_skin_homerun/Event_Item_" + 
			                                                                                         (itemIdx).ToString("00")+"_1"),new Vector3(0f,0f,0f),Quaternion.identity);

			bones.Add(batterCtrl.m_tBattingBall[10].transform);

			loadItem.GetComponent<SkinnedMeshRenderer>().bones = bones.ToArray();
			
			_Bip_transform = batterCtrl.m_tBattingBall[10];
			
			loadItem.transform.parent = _transform;
			loadItem.GetComponent<SkinnedMeshRenderer>().rootBone = _Bip_transform;
			ObjectTools.SetLayer( loadItem, strLayer, true );

			GameObject loadItem2 = Instantiate( AssetBundleManager.GetInstance().LoadAsset_GameObject("c_skin_homerun/Event_Item_" + 
			                                                                                          (itemIdx).ToString("00")+"_2"),new Vector3(0f,0f,0f),Quaternion.identity);
			
			// Clearing first keeps the second part skinned only to bones 5 and 6, with 6 as
			// rootBone; without it, the array would also carry bone 10 from the first part.
			bones.Clear ();
			bones.Add(batterCtrl.m_tBattingBall[5].transform);
			bones.Add(batterCtrl.m_tBattingBall[6].transform);
			
			loadItem2.GetComponent<SkinnedMeshRenderer>().bones = bones.ToArray();
			
			_Bip_transform = batterCtrl.m_tBattingBall[6];
			
			loadItem2.transform.parent = _transform;
			loadItem2.GetComponent<SkinnedMeshRenderer>().rootBone = _Bip_transform;
			ObjectTools.SetLayer( loadItem2, strLayer, true );
		}
		else if( itemIdx == 14 ) // 권 아이템.
		{
			GameObject loadItem = Instantiate( AssetBundleManager.GetInstance().LoadAsset_GameObject("c_skin_homerun/Event_Item_" + 
			                                                                                         (itemIdx).ToString("00")+"_1"),new Vector3(0f,0f,0f),Quaternion.identity);
			
			bones.Add(batterCtrl.m_tBattingBall[2].transform);
			
			loadItem.GetComponent<SkinnedMeshRenderer>().bones = bones.ToArray();
			
			_Bip_transform = batterCtrl.m_tBattingBall[2];
			
			loadItem.transform.parent = _transform;
			loadItem.GetComponent<SkinnedMeshRenderer>().rootBone = _Bip_transform;
			ObjectTools.SetLayer( loadItem, strLayer, true );

			GameObject loadItem2 = Instantiate( AssetBundleManager.GetInstance().LoadAsset_GameObject("c_skin_homerun/Event_Item_" + 
			                                                                                          (itemIdx).ToString("00")+"_2"),new Vector3(0f,0f,0f),Quaternion.identity);
			
			bones.Clear ();
			bones.Add(batterCtrl.m_tBattingBall[11].transform);
			
			loadItem2.GetComponent<SkinnedMeshRenderer>().bones = bones.ToArray();
			
			_Bip_transform = batterCtrl.m_tBattingBall[11];
			
			loadItem2.transform.parent = _transform;
			loadItem2.GetComponent<SkinnedMeshRenderer>().rootBone = _Bip_transform;
			ObjectTools.SetLayer( loadItem2, strLayer, true );

		}
		else if( itemIdx == 15 ) // 무왼 아이템.
		{
			// Items 15 and 16 spawn a single part, bound to bone 10 and bone 11 respectively.
			GameObject loadItem = Instantiate( AssetBundleManager.GetInstance().LoadAsset_GameObject("c_skin_homerun/Event_Item_" + 
			                                                                                         (itemIdx).ToString("00")+"_1"),new Vector3(0f,0f,0f),Quaternion.identity);
			
			bones.Add(batterCtrl.m_tBattingBall[10].transform);
			
			loadItem.GetComponent<SkinnedMeshRenderer>().bones = bones.ToArray();
			
			_Bip_transform = batterCtrl.m_tBattingBall[10];
			
			loadItem.transform.parent = _transform;
			loadItem.GetComponent<SkinnedMeshRenderer>().rootBone = _Bip_transform;
			ObjectTools.SetLayer( loadItem, strLayer, true );
		}
		else if( itemIdx == 16 ) // 무오 아이템.
		{
			GameObject loadItem = Instantiate( AssetBundleManager.GetInstance().LoadAsset_GameObject("c_skin_homerun/Event_Item_" + 
			                                                                                         (itemIdx).ToString("00")+"_1"),new Vector3(0f,0f,0f),Quaternion.identity);
			
			bones.Add(batterCtrl.m_tBattingBall[11].transform);
			
			loadItem.GetComponent<SkinnedMeshRenderer>().bones = bones.ToArray();
			
			_Bip_transform = batterCtrl.m_tBattingBall[11];
			
			loadItem.transform.parent = _transform;
			loadItem.GetComponent<SkinnedMeshRenderer>().rootBone = _Bip_transform;
			ObjectTools.SetLayer( loadItem, strLayer, true );
		}
		else if( itemIdx == 17 ) // 건 아이템.
		{
			GameObject loadItem = Instantiate( AssetBundleManager.GetInstance().LoadAsset_GameObject("c_skin_homerun/Event_Item_" + 
			                                                                                         (itemIdx).ToString("00")+"_1"),new Vector3(0f,0f,0f),Quaternion.identity);
			
			bones.Add(batterCtrl.m_tBattingBall[2].transform);
			
			loadItem.GetComponent<SkinnedMeshRenderer>().bones = bones.ToArray();
			
			_Bip_transform = batterCtrl.m_tBattingBall[2];
			
			loadItem.transform.parent = _transform;
			loadItem.GetComponent<SkinnedMeshRenderer>().rootBone = _Bip_transform;
			ObjectTools.SetLayer( loadItem, strLayer, true );

			GameObject loadItem2 = Instantiate( AssetBundleManager.GetInstance().LoadAsset_GameObject("c_skin_homerun/Event_Item_" + 
			                                                                                          (itemIdx).ToString("00")+"_2"),new Vector3(0f,0f,0f),Quaternion.identity);

			bones.Clear ();
			bones.Add(batterCtrl.m_tBattingBall[11].transform);
			
			loadItem2.GetComponent<SkinnedMeshRenderer>().bones = bones.ToArray();
			
			_Bip_transform = batterCtrl.m_tBattingBall[11];
			
			loadItem2.transform.parent = _transform;
			loadItem2.GetComponent<SkinnedMeshRenderer>().rootBone = _Bip_transform;
			ObjectTools.SetLayer( loadItem2, strLayer, true );
		}
	}

	/// <summary>
	/// Returns the recorded index for the batter, pitcher and defence rows of the main table, or -1
	/// when empty or removed; defender goggles in the _def tables are not reachable through it.
	/// </summary>
	public int getSkinItem( ITEM_TYPE _index, ITEM_TARGET _targetObject )
	{
		return m_SkinItem[((int)_targetObject), ((int)_index)];
	}

	/// <summary>
	/// index 0 spawns PlayerChangePop and 1 spawns PitcherChangePop; other values throw
	/// IndexOutOfRangeException. The popup goes under the game UI at local position (0, 5, 0) with
	/// unit scale.
	/// </summary>
	public void SetPlayerChange( int index, Data_Base.TeamInfo _teamInfo )
	{
		string[] loadName = new string[2];
		loadName [0] = "g_game/PlayerChangePop"; // 타자 교체
		loadName [1] = "g_game/PitcherChangePop"; // 투수 교체 
		m_PlayChange [index] =  Instantiate (AssetBundleManager.GetInstance().LoadAsset_GameObject(loadName[index]));
		m_PlayChange[index] .transform.parent = baseBallManager.BBMANAGER.GameUITran;
		m_PlayChange [index].transform.localPosition = new Vector3 (0f, 5f, 0f);
		m_PlayChange [index].transform.localScale = new Vector3 (1f, 1f, 1f);
		
		// Both prefabs need a PitcherChange component, or SetPlayerInfo is called on null.
		// m_scPitChange is overwritten, so PlaychangeCallback closes only the latest popup.
		m_scPitChange = m_PlayChange [index].GetComponent<PitcherChange> ();
		m_scPitChange.SetPlayerInfo (_teamInfo, index);

		// 선수교체 인덱스 받아놓기.
		m_nPlaychangeIndex = index;
	}

	public void SetWeather (int index = 0)
	{
		// The argument is overwritten before use, so the result depends only on the weather option
		// and the match weather.
		index = -1;
		if ( Data_Base.Database.GetInstance().m_stOption.bWeather)
		{
			// Weather value 4 picks effect 0 and 3 picks effect 1; any other value leaves -1,
			// meaning no effect.
			switch( GameManager.MatchManager.GetInstance().matchInfo.m_Weather )
			{
			case 4: index = 0;
				break;
			case 3: index = 1;
				break;
			default:
				break;
			}

			// Work happens only when the chosen index changes, so repeated calls do not respawn
			// the effect; a change destroys the old effect before spawning the new one.
			if( m_weatherIndex != index )
			{
				if (m_weatherIndex >= 0) 
				{
					Destroy (m_objWeather);
				}
				
				if (index > -1) {
					string[] loadResouceName = new string[2];
					loadResouceName [0] = "FX_SingleRainFX01"; // 비
					loadResouceName [1] = "FX_SingleSnowFX02"; // 눈
					m_objWeather = Instantiate (AssetBundleManager.GetInstance().LoadAsset_GameObject("g_prefabs/" + loadResouceName [index]), 
					                            Vector3.zero, Quaternion.identity);
				}
			}
			m_weatherIndex = index;
		}
		else
		{
			// With the option off, any live effect is destroyed and the index reset, so turning
			// the option back on spawns it again.
			if (m_weatherIndex >= 0) 
			{
				Destroy (m_objWeather);
			}
			m_weatherIndex = -1;
		}
	}

	// 교체 연출 관련 함수.
	public void PlaychangeCallback( bool bMyflag, int _type, int _nSelectCard, int _selRunner )
	{
		// bMyflag true maps to team 0 and false to team 1, the team argument for the MatchManager
		// change calls.
		int _teamDefine = 0;
		if (bMyflag) 
		{
			_teamDefine = 0;
		} else {
			_teamDefine = 1;
		}

		// _type 0 changes the pitcher, 1 the batter, and 2 the runner at _selRunner. Any other
		// value changes nobody, but the rest of the method still runs.
		if( _type == 0 )
		{
			GameManager.MatchManager.GetInstance().Match_Change_Pitcher( _teamDefine, _nSelectCard );
		}
		else if( _type == 1 )
		{
			GameManager.MatchManager.GetInstance().Match_Change_Batter( _teamDefine, _nSelectCard );
		}
		else if( _type == 2 )
		{
			GameManager.MatchManager.GetInstance().Match_Change_Runner( _teamDefine, _selRunner, _nSelectCard );
		}

		// A running bat tween on the current batter is destroyed once the swap is applied.
		if( baseBallManager.CBATTER().m_batTween != null )
		{
			baseBallManager.CBATTER().m_batTween.destroy();
		}
	
		// 이벤트 처리.
		if (bMyflag) {// Hide GUI
			Time.timeScale = Util.Utility.G_GetFloat(GameManager.MatchManager.GetInstance().m_BasicGameSpeed);
			
			if (m_scPitChange != null) {
				m_nPlaychangeIndex = 0;
				Destroy( m_scPitChange.gameObject );
			}
		} else {
			GUIManager.Instance.ui_PvpnotiSc.SetFinish(0);
		}
		
		// Both sides then move the match to PLAYER_CHANGE and re-enable the in-game menu.
		GameManager.MatchManager.GetInstance().Change_State(EnumList.MATCH_STATE.PLAYER_CHANGE
		                                                    , 0, false);

		GameManager.MatchManager.GetInstance().ui_InMenuinfo.SetEnable(-1, true);
	}
}
