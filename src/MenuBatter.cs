/*
 * Drives the 3D batter model shown on menu screens. It retextures a fixed set of skinned mesh
 * renderers for uniform, helmet, bat, hands and face. It creates equipment and event meshes from
 * asset bundles and binds them to the rig's bones, and it swaps animation clips through
 * AnimatorOverrideController. Awake caches the Animator and bone transforms, OnEnable builds the
 * per-slot bookkeeping once, and Start dresses the model according to the current mode. Most
 * public entry points first reset equipment with CallBackWearReflash2, then reapply it with
 * CallBackWearReflash or its other-team variant, which call SetItemLoad once per slot and share
 * m_bHome, m_MainBat, m_SkinItem and m_loadItem.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Needs an Animator on the same GameObject, because Awake reads it and several methods use m_Anim
/// without checking for null.
/// </summary>
public class MenuBatter : MonoBehaviour {

	/// <summary>
	/// Scratch list for building the bone array of each mesh this class creates; it is cleared
	/// before each use, and ToArray copies it, so clearing it later does not change meshes that
	/// were already bound.
	/// </summary>
	public List<Transform> bones = new List<Transform>();
	/// <summary>
	/// Instantiated item objects indexed [row, (int)ITEM_TYPE]; only row 0 is used here, and only
	/// the LEGGUARD and GOGGLE columns receive objects. It is null until OnEnable first runs.
	/// </summary>
	public GameObject[ , ] m_loadItem;
	/// <summary>
	/// Root bone chosen for the mesh being built; each creation path overwrites it just before
	/// assigning rootBone.
	/// </summary>
	public Transform _Bip_transform;
	/// <summary>
	/// Parallel to m_loadItem: the item index currently applied to each slot, or -1 for the default
	/// look. SetItemLoad leaves a slot that holds a value alone unless it is asked to replace it.
	/// </summary>
	int[ , ] m_SkinItem;

    /// <summary>
    /// Pair of alternative helmet objects; SetEquipHand shows index 1 for hand value 2 and index 0
    /// for any other value.
    /// </summary>
    public GameObject[] m_HelmetUse;
    public GameObject[] m_BatUse;
		
	/// <summary>
	/// Bone transforms in boneNames order. Names that are not found are skipped, so the fixed
	/// indexes used elsewhere (2 head, 5 L Foot, 6 R Calf, 10 Pelvis, 11 Spine) hold only when all
	/// twelve names are found.
	/// </summary>
	private List<Transform> m_tBattingBall;
	/// <summary>
	/// Roles by use in this class: 0 receives uniform textures, 1 and 6 helmet, 2 face, 3 hands or
	/// gloves, 4 and 5 bat.
	/// </summary>
	public SkinnedMeshRenderer[]				skinrenderer;
	/// <summary>
	/// Body variants stored in pairs: even entries receive the uniform texture and odd entries
	/// receive the face offset; ApplyPlayerBody(n) shows entries 2n and 2n+1.
	/// </summary>
	public GameObject[] m_playerBody;
	Animator 				m_Anim;
	/// <summary>
	/// The controller the Animator started with, kept so that override controllers built in
	/// SpecialFormManager and SpecialLoad start from the base clips instead of stacking on an
	/// earlier override.
	/// </summary>
	RuntimeAnimatorController myController;

	int						m_nNextAni = 0;
	/// <summary>
	/// Makes OnEnable build the slot arrays only on the first enable, so re-enabling keeps the
	/// items that are already loaded.
	/// </summary>
	bool					m_bStart = false;
	/// <summary>
	/// When true, Start returns without dressing the model.
	/// </summary>
	public bool				m_bLineupPopup = false;
	
	private bool			m_bTouch = false;
	/// <summary>
	/// X position of the touch as of the last sampled frame; Update advances it so each frame
	/// rotates only by the new movement.
	/// </summary>
	private float			m_fTouchPos;
	/// <summary>
	/// X position where the current touch began, compared with m_fTouchPos on release to tell a tap
	/// from a drag.
	/// </summary>
	private float			m_fTouchBeforPos;
	
	/// <summary>
	/// Chooses between the "H" and "A" uniform textures in CallBackWearReflash and SetItemLoad;
	/// callers must set it before reloading equipment.
	/// </summary>
	private bool m_bHome = true;

	/// <summary>
	/// Batter whose skin, body variant and new-style equipment drive the look. setFace,
	/// CallBackWearReflash and the new_equip paths of SetItemLoad read it, so it must be non-null
	/// before they run.
	/// </summary>
	Data_Base.BatterInfo	m_MainBat = null;
	
	/// <summary>
	/// Event meshes created by HomeRunEventItem; RemoveEventItems destroys them and empties the
	/// list.
	/// </summary>
	private List<GameObject>		m_EventItems;
	/// <summary>
	/// Set by Change_Homerun and not set back to false by any method here; while it is true,
	/// setFace uses the batter's skin row instead of row 0.
	/// </summary>
	private bool			m_bHomerun = false;

	void OnEnable()
	{
		// Later enables return at once, so the arrays and any loaded items survive a disable and
		// enable cycle.
		if(m_bStart == true)
			return;
		
		m_bStart = true;
		m_bHome = true;
		
		// Two rows of seven slot columns, indexed by the ITEM_TYPE value cast to int.
		m_SkinItem = new int[ 2, 7 ];
		m_loadItem = new GameObject[ 2, 7 ];

		for( int i = 0 ; i < 7 ; i++ )
		{
			// -1 marks a slot as empty, which makes the first SetItemLoad for each slot load its
			// item.
			m_SkinItem[ 0 , i ] = -1;
			m_SkinItem[ 1 , i ] = -1;
		}	
		
		if(m_bLineupPopup == true)
			return;
	}

	void Awake()
	{
		m_Anim = gameObject.GetComponent<Animator>();
		// Captured before any override replaces it, so it stays the base for later override
		// controllers.
		myController = m_Anim.runtimeAnimatorController;
		
		// m_MainBat is set only when the user has a team index and a league team exists; otherwise
		// it stays null until another method assigns it.
		if( Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIdx > -1 &&
			Data_Base.PlayerData.GetInstance().GetMyLeagueTeam() != null )
		{
			// Uses the batter at index 3 of the team's m_tblBI table.
			m_MainBat = Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[ 3 ];	
		}
		
		// Created here so RemoveEventItems and HomeRunEventItem have a list; RemoveEventItems
		// still checks for null in case it is called before Awake.
		m_EventItems = new List<GameObject>();
		
		// Bones must be collected before any item or event mesh is bound to them.
		InitBones();
	}

	// Use this for initialization
	void Start () 
	{
		if(m_bLineupPopup == true)
			return;
		
		// In the team-creation flow the middle entry of CreateTeamData is shown: with 5 entries,
		// 5/2 = 2, and that entry's m_TeamDBIdx becomes the team texture index. Passing false
		// selects the "H" textures.
		if( Network_Web.Net_Recv.GetInstance().m_bCreateTeam == true )
		{
			int _deckindex = CreateTeamDataManager.instance.CreateTeamData.Count /2;
			_deckindex = CreateTeamDataManager.instance.CreateTeamData[_deckindex].m_TeamDBIdx;
			
			this.Change_TeamImageCreate( _deckindex, false );
		}
		else
		{
			// Only the game-ready screen dresses the model here; other modes keep whatever
			// textures the prefab carries.
			UIManager.eMANU _mode = UIManager.ViewManager.GetInstance().m_eViewMode;
			switch( _mode )
			{			
				case UIManager.eMANU.MGR_GAMEREADY :		
					this.Change_TeamImage();
					break;			
			}
		}
	}

	/// <summary>
	/// Fills m_tBattingBall from a fixed list of rig bone names, keeping only the names found under
	/// this object.
	/// </summary>
	void InitBones()
	{
		string [] boneNames = new string[]
		{
			"Bip01 L Hand",
			"Bip01 R Hand",
			"Bip01 Head",
			"Bip01 L Toe0",
			"Bip01 L Calf",
			"Bip01 L Foot",
			"Bip01 R Calf",
			"Bip01 R Foot",
			"Bip01 R Toe0",
			"Bip01",
			"Bip01 Pelvis",
			"Bip01 Spine"
		};
		
		m_tBattingBall = new List<Transform>();
	
		GameObject bone = null;
		
		for(byte i = 0 ; i < boneNames.Length ; ++i)
		{
			// A name that is not found adds nothing, which shifts the index of every later bone in
			// m_tBattingBall.
			bone = ObjectTools.findChild(gameObject, boneNames[i], true);
			
			if(bone != null)
			{
				m_tBattingBall.Add(bone.transform);
			}
		}
	}
	// Update is called once per frame
	void Update () 
    {
		if (m_Anim != null)
		{
			// As the animator moves into UI_Batter1, the face is put back to default once and
			// Touch is set to -1, so later frames of the same transition skip setFace.
			if (m_Anim.GetNextAnimatorStateInfo(0).nameHash == Animator.StringToHash("Base Layer.UI_Batter1"))
			{
				if (m_Anim.GetInteger("Touch") != -1)
				{
					setFace(0);
				}
				m_Anim.SetInteger("Touch", -1);
			}
		}
		
		if( m_bTouch == true )
		{
			// Horizontal movement since the last frame, in pixels, is used one to one as degrees:
			// a move of 30 px to the right turns the model by -30 degrees about Y.
			float _pos = Input.mousePosition.x - m_fTouchPos;	
			
			setRotation(_pos * (-1));
			
			// Advancing the reference point makes the next frame rotate only by its own movement,
			// not by the total since the press.
			m_fTouchPos = Input.mousePosition.x;
		}
	}

	public void BattingEvent()
	{
	}
	
	public void Change_Single()
	{
		
	}

	/// <summary>
	/// Dresses the model for the home-run screen. It takes skin from the given batter or m_MainBat,
	/// and takes the uniform index and team either from battle-join network data or from the menu
	/// director and the user's league team. Uniform indexes 1 to 17 get event textures and event
	/// meshes over the user's own equipment; any other value gets team or uniform textures.
	/// </summary>
	public void Change_Homerun(bool bBattleJoin = false, Data_Base.BatterInfo Batter = null)
	{
		int wearIndex = 0;
		int UikdNo = 0;
		m_bHomerun = true;

		if(Batter != null)
		{
			m_MainBat = Batter;
			// player.skin is one-based; subtracting 1 gives the atlas cell used by the hand and
			// face offsets.
			Change_HomerunSkin(Batter.player.skin - 1);
		}
		else
		{
			Change_HomerunSkin(m_MainBat.player.skin - 1);
		}

		if(bBattleJoin)
		{
			wearIndex = CNetworkManager.GetInstance ().m_BattleJoin.nwearindex;
			UikdNo = CNetworkManager.GetInstance ().m_BattleJoin.byteamindex;
		}
		else
		{
			wearIndex = Director.MenuDirector.GetInstance().m_nHomerunUniform;
			UikdNo = Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().db_idx;
		}

		// 1 to 17 inclusive are event uniforms; 0, negative values and 18 or more take the
		// team-texture path below.
		if(wearIndex > 0 && wearIndex < 18)
		{
			// Order matters: clear every slot, reapply the user's equipment and body uniform, then
			// overwrite the body uniform and helmets with event textures so the event look wins.
			CallBackWearReflash2();
			CallBackWearReflash();

			int max = m_playerBody.Length;
			// Only even entries get the uniform; odd entries are the face meshes of each pair.
			for(int i = 0 ; i < max ; i += 2)
			{
				m_playerBody[i].GetComponent<SkinnedMeshRenderer>().material.SetTexture( "_MainTex" , Util.Utility.GetInstance().Get_EventUniformTexture(wearIndex));
			}

			skinrenderer[1].material.SetTexture( "_MainTex" , Util.Utility.GetInstance().Get_EventHelmetTexture(wearIndex));
			skinrenderer[6].material.SetTexture( "_MainTex" , Util.Utility.GetInstance().Get_EventHelmetTexture(wearIndex));

			// Only values 13 to 17 create meshes; 1 to 12 change textures only.
			HomeRunEventItem(wearIndex);
		}
		else
		{
			RemoveEventItems();

			if(bBattleJoin)
			{
				string Team_Index = "H";
				
				// Battle-join path: the network team index picks the "H" uniform and helmet, then
				// that team's equipment is reloaded over them.
				skinrenderer[0].material.SetTexture( "_MainTex" , Util.Utility.GetInstance().Get_UniformTexture( Team_Index , UikdNo));
				skinrenderer[1].material.SetTexture( "_MainTex" , Util.Utility.GetInstance().Get_HelmetTexture(UikdNo));
				skinrenderer[6].material.SetTexture( "_MainTex" , Util.Utility.GetInstance().Get_HelmetTexture(UikdNo));

				CallBackWearReflash_Other(bBattleJoin,Batter);
			}
			else
			{
				// Slot 5 of the league team's equipment at 0 or below is treated as empty, so
				// textures come from wearIndex or, when wearIndex is 0, from the team's db_idx.
				if(Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().Get_Equip().nIndex[5] <= 0)
				{
					CallBackWearReflash2();
					CallBackWearReflash();
					
					string Team_Index = "H";
					
					if(wearIndex == 0)
					{
						skinrenderer[0].material.SetTexture( "_MainTex" , Util.Utility.GetInstance().Get_UniformTexture( Team_Index , UikdNo));
						skinrenderer[1].material.SetTexture( "_MainTex" , Util.Utility.GetInstance().Get_HelmetTexture(UikdNo));
						skinrenderer[6].material.SetTexture( "_MainTex" , Util.Utility.GetInstance().Get_HelmetTexture(UikdNo));
					}
					else
					{
						skinrenderer[0].material.SetTexture( "_MainTex" , Util.Utility.GetInstance().Get_UniformTexture( Team_Index , wearIndex));		
						skinrenderer[1].material.SetTexture( "_MainTex" , Util.Utility.GetInstance().Get_HelmetTexture( wearIndex ));
						skinrenderer[6].material.SetTexture( "_MainTex" , Util.Utility.GetInstance().Get_HelmetTexture( wearIndex ));
					}
				}
				else
				{
					// Slot 5 is set: reset the UNIFORM slot to its default, clear all slots, then
					// let CallBackWearReflash apply the equipped uniform from slot 5.
					SetItemLoad(EnumList.ITEM_TYPE.UNIFORM , -1);
					CallBackWearReflash2();
					CallBackWearReflash();
				}
			}
		}
	}

	/// <summary>
	/// Replaces the current event meshes with those of event index itemIdx. For 13 to 17 it loads
	/// one or two prefabs named by the two-digit index, for example 13 gives
	/// "c_skin_homerun/Event_Item_13_1" and "_2". Each is bound to bones from m_tBattingBall,
	/// parented to the batter, put on the Default layer and recorded. Any other value only removes
	/// the old meshes.
	/// </summary>
	public void HomeRunEventItem( int itemIdx )
	{	
		// Old event meshes are destroyed first, so switching events never leaves two sets
		// attached.
		RemoveEventItems();

		UIManager.eMANU _mode = UIManager.ViewManager.GetInstance().m_eViewMode;
		string Layer = "Default";

		bones.Clear();

		if(itemIdx == 13)
		{
			// Part 1 of event 13 is skinned to Pelvis (index 10) alone, which is also its root
			// bone.
			GameObject createObject = Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("c_skin_homerun/Event_Item_{0:D2}_1", itemIdx)), new Vector3(0f, 0f, 0f), Quaternion.identity);	
			bones.Add( m_tBattingBall[10].transform );		
			// The mesh's bone weights index into this array, so its order must match the prefab's
			// skinning.
			createObject.GetComponent<SkinnedMeshRenderer>().bones = bones.ToArray();							
			_Bip_transform = m_tBattingBall[10];
			// Parenting after instantiation at the origin keeps the mesh in this batter's
			// hierarchy, so it moves and is destroyed with it.
			createObject.transform.parent = this.transform;						
			createObject.GetComponent<SkinnedMeshRenderer>().rootBone = _Bip_transform;
			ObjectTools.SetLayer(createObject, Layer, true);
			m_EventItems.Add( createObject );
			
			GameObject RightHand = Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("c_skin_homerun/Event_Item_{0:D2}_2", itemIdx)), new Vector3(0f, 0f, 0f), Quaternion.identity);	
			bones.Clear();
			// Part 2 of event 13 uses L Foot (index 5) and R Calf (index 6), with R Calf as root.
			bones.Add( m_tBattingBall[5].transform );
			bones.Add( m_tBattingBall[6].transform );			
			RightHand.GetComponent<SkinnedMeshRenderer>().bones = bones.ToArray();							
			_Bip_transform = m_tBattingBall[6];
			RightHand.transform.parent = this.transform;						
			RightHand.GetComponent<SkinnedMeshRenderer>().rootBone = _Bip_transform;
			ObjectTools.SetLayer(RightHand, Layer, true);
			m_EventItems.Add( RightHand );
		}
		if(itemIdx == 14)
		{
			GameObject createObject = Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("c_skin_homerun/Event_Item_{0:D2}_1", itemIdx)), new Vector3(0f, 0f, 0f), Quaternion.identity);	
			// Event 14 binds part 1 to the head (index 2) and part 2 to the spine (index 11).
			bones.Add( m_tBattingBall[2].transform );		
			createObject.GetComponent<SkinnedMeshRenderer>().bones = bones.ToArray();							
			_Bip_transform = m_tBattingBall[2];
			createObject.transform.parent = this.transform;						
			createObject.GetComponent<SkinnedMeshRenderer>().rootBone = _Bip_transform;
			ObjectTools.SetLayer(createObject, Layer, true);
			m_EventItems.Add( createObject );

			GameObject Leg = Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("c_skin_homerun/Event_Item_{0:D2}_2", itemIdx)), new Vector3(0f, 0f, 0f), Quaternion.identity);	
			bones.Clear();
			bones.Add( m_tBattingBall[11].transform );		
			Leg.GetComponent<SkinnedMeshRenderer>().bones = bones.ToArray();							
			_Bip_transform = m_tBattingBall[11];
			Leg.transform.parent = this.transform;						
			Leg.GetComponent<SkinnedMeshRenderer>().rootBone = _Bip_transform;
			ObjectTools.SetLayer(Leg, Layer, true);
			m_EventItems.Add( Leg );
		}
		if(itemIdx == 15)
		{
			GameObject createObject = Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("c_skin_homerun/Event_Item_{0:D2}_1", itemIdx)), new Vector3(0f, 0f, 0f), Quaternion.identity);	
			// Event 15 has a single part, bound to the pelvis.
			bones.Add( m_tBattingBall[10].transform );		
			createObject.GetComponent<SkinnedMeshRenderer>().bones = bones.ToArray();							
			_Bip_transform = m_tBattingBall[10];
			createObject.transform.parent = this.transform;						
			createObject.GetComponent<SkinnedMeshRenderer>().rootBone = _Bip_transform;
			ObjectTools.SetLayer(createObject, Layer, true);
			m_EventItems.Add( createObject );
		}
		if(itemIdx == 16)
		{
			GameObject createObject = Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("c_skin_homerun/Event_Item_{0:D2}_1", itemIdx)), new Vector3(0f, 0f, 0f), Quaternion.identity);	
			// Event 16 has a single part, bound to the spine.
			bones.Add( m_tBattingBall[11].transform );		
			createObject.GetComponent<SkinnedMeshRenderer>().bones = bones.ToArray();							
			_Bip_transform = m_tBattingBall[11];
			createObject.transform.parent = this.transform;						
			createObject.GetComponent<SkinnedMeshRenderer>().rootBone = _Bip_transform;
			ObjectTools.SetLayer(createObject, Layer, true);
			m_EventItems.Add( createObject );
		}
		if(itemIdx == 17)
		{
			GameObject createObject = Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("c_skin_homerun/Event_Item_{0:D2}_1", itemIdx)), new Vector3(0f, 0f, 0f), Quaternion.identity);	
			// Event 17 binds part 1 to the head and part 2 to the spine, like event 14.
			bones.Add( m_tBattingBall[2].transform );		
			createObject.GetComponent<SkinnedMeshRenderer>().bones = bones.ToArray();							
			_Bip_transform = m_tBattingBall[2];
			createObject.transform.parent = this.transform;						
			createObject.GetComponent<SkinnedMeshRenderer>().rootBone = _Bip_transform;
			ObjectTools.SetLayer(createObject, Layer, true);
			m_EventItems.Add( createObject );

			GameObject RightHand = Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("c_skin_homerun/Event_Item_{0:D2}_2", itemIdx)), new Vector3(0f, 0f, 0f), Quaternion.identity);	
			bones.Clear();
			bones.Add( m_tBattingBall[11].transform );
			RightHand.GetComponent<SkinnedMeshRenderer>().bones = bones.ToArray();							
			_Bip_transform = m_tBattingBall[11];
			RightHand.transform.parent = this.transform;						
			RightHand.GetComponent<SkinnedMeshRenderer>().rootBone = _Bip_transform;
			ObjectTools.SetLayer(RightHand, Layer, true);
			m_EventItems.Add( RightHand );
		}
	}

	/// <summary>
	/// Season-screen dressing. With battle join it applies the network team's "H" textures and
	/// reloads the other team's equipment. Otherwise it follows the non-event path of
	/// Change_Homerun, without the clearing calls, so loaded items stay unless CallBackWearReflash
	/// replaces them.
	/// </summary>
	public void Change_Season(bool bBattleJoin = false)
	{
		int wearIndex = 0;
		int UikdNo = 0;

		if(bBattleJoin)
		{
			wearIndex = CNetworkManager.GetInstance ().m_BattleJoin.nwearindex;
			UikdNo = CNetworkManager.GetInstance ().m_BattleJoin.byteamindex;
			

			string Team_Index = "H";
			
			skinrenderer[0].material.SetTexture( "_MainTex" , Util.Utility.GetInstance().Get_UniformTexture( Team_Index , UikdNo));
			skinrenderer[1].material.SetTexture( "_MainTex" , Util.Utility.GetInstance().Get_HelmetTexture(UikdNo));
			skinrenderer[6].material.SetTexture( "_MainTex" , Util.Utility.GetInstance().Get_HelmetTexture(UikdNo));

			// Passes false and null, so the batter and equipment come from GetOtherTeam(false).
			CallBackWearReflash_Other(false,null);
		}
		else
		{
			wearIndex = Director.MenuDirector.GetInstance().m_nHomerunUniform;
			UikdNo = Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().db_idx;
			
			if(Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().Get_Equip().nIndex[5] <= 0)
			{
				CallBackWearReflash();
				
				string Team_Index = "H";
				
				if(wearIndex == 0)
				{
					skinrenderer[0].material.SetTexture( "_MainTex" , Util.Utility.GetInstance().Get_UniformTexture( Team_Index , UikdNo));
					skinrenderer[1].material.SetTexture( "_MainTex" , Util.Utility.GetInstance().Get_HelmetTexture(UikdNo));
					skinrenderer[6].material.SetTexture( "_MainTex" , Util.Utility.GetInstance().Get_HelmetTexture(UikdNo));
				}
				else
				{
					skinrenderer[0].material.SetTexture( "_MainTex" , Util.Utility.GetInstance().Get_UniformTexture( Team_Index , wearIndex));			
					skinrenderer[1].material.SetTexture( "_MainTex" , Util.Utility.GetInstance().Get_HelmetTexture( wearIndex ));
					skinrenderer[6].material.SetTexture( "_MainTex" , Util.Utility.GetInstance().Get_HelmetTexture( wearIndex ));
				}
			}
			else
			{
				// The UNIFORM slot is reset first so that CallBackWearReflash applies the slot 5
				// uniform over a default state.
				SetItemLoad(EnumList.ITEM_TYPE.UNIFORM , -1);
				CallBackWearReflash();
			}
		}
	}

	/// <summary>
	/// _skin is zero-based; callers pass player.skin - 1.
	/// </summary>
	public void Change_HomerunSkin( int _skin )
	{
		SetHomerunSkinHand( _skin );	
		setHomerunFace( _skin );
	}
	
	/// <summary>
	/// Shows the bare-hand skin colour unless the league team has a non-zero entry in the
	/// HANDGLOVES slot among the first six equipment slots.
	/// </summary>
	private void SetHomerunSkinHand( int _skin )
	{
		bool bHand = false;
		
		for( int i = 0 ; i < 6 ; i++ )
		{
			// Empty slots are skipped, and the loop stops at the glove slot only when that slot is
			// filled.
			if( Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().Get_Equip().nIndex[ i ] == 0 )
				continue;
			
			if( i == (int)EnumList.ITEM_TYPE.HANDGLOVES )
			{
				bHand = true;
				break;
			}
		}
		
		if( bHand == false )
		{
			// Hands use a 2x2 atlas: skin 0 gives (0, 0), 1 gives (0.5, 0), 2 gives (0, -0.5) and
			// 3 gives (0.5, -0.5).
			float	offset_X = _skin%2*0.5f;
			float	offset_Y = (_skin/2)*-0.5f;
			
			// The hand texture is assigned only when the material has none; otherwise the existing
			// texture is kept and only its offset changes.
			if( skinrenderer[ 3 ].material.mainTexture == null )
			{
				skinrenderer[ 3 ].material.mainTexture = Util.Utility.GetInstance().Get_HandTexture();
			}
			
			skinrenderer[ 3 ].material.mainTextureOffset = new Vector2( offset_X, offset_Y );
		}
	}
	private void setHomerunFace( int _skin )
	{
		int _skinidx = 0;
			
		// Skin picks a quadrant in 0.5 steps and _skinidx picks a cell in 0.25 x and -0.125 y
		// steps; with _skinidx fixed at 0, skin 3 gives (0.5, -0.5).
		float offset_X = _skin%2*0.5f + (_skinidx%2)*0.25f;
	  	float offset_Y = (_skin/2)*-0.5f + (_skinidx/2)*-0.125f;
		
		if( skinrenderer[ 2 ].material.mainTexture == null )
		{
			skinrenderer[ 2 ].material.SetTexture( "_MainTex", Util.Utility.GetInstance().Get_FaceTexture() ); 
		}
		skinrenderer[ 2 ].material.mainTextureOffset = new Vector2( offset_X, offset_Y );	
	}

	/// <summary>
	/// Sets the home or away choice that CallBackWearReflash reads, drops event meshes, and reloads
	/// either the user's equipment or, when bOther is set, that of GetOtherTeam(false).
	/// </summary>
	public void Change_BattleHomeAway(bool bOther = false, bool _ishome = true)
	{
		m_bHome = _ishome;
		
		RemoveEventItems();

		if(bOther)
		{
			CallBackWearReflash_Other();
		}
		else
		{
			CallBackWearReflash();
		}
	}
	
	/// <summary>
	/// bInit, or an nIndex of -1, reloads all of the user's equipment. bOneParte replaces the
	/// single slot nFiler with nIndex even when it is occupied. Otherwise only skinrenderer[0] is
	/// retextured, with nIndex used directly as the uniform index, unlike SetItemLoad, which adds
	/// 1.
	/// </summary>
	public void Change_Equip( bool bInit = false, bool bOneParte = false, bool _bHome = false , EnumList.ITEM_TYPE nFiler = EnumList.ITEM_TYPE.BAT, int nIndex = 0 )
	{
		if(bInit || nIndex == -1)
		{	
			CallBackWearReflash();
			
			return;
		}
		
		if(bOneParte)
		{
			SetItemLoad(nFiler , nIndex , true );
		}
		else
		{
			Texture uniformTex = Util.Utility.GetInstance().Get_UniformTexture( _bHome ? "H" : "A" , nIndex);
			skinrenderer[0].material.SetTexture( "_MainTex" , uniformTex);
		}
	}
	
	/// <summary>
	/// On the home side the model is cleared and dressed as the CPU team; on the away side it shows
	/// the user's own equipment. m_bHome is set first so the reload uses the right uniform.
	/// </summary>
	public void Change_TeamImage()
	{
		bool homeaway = Director.MenuDirector.GetInstance().getHomeAway();
		int cputeamindex = Director.MenuDirector.GetInstance().m_cpuTeam;
		m_bHome = homeaway;
		
		if(homeaway)
		{
			this.CallBackWearReflash2();
			this.Change_TeamImage( cputeamindex , homeaway );
		}
		else
		{
			this.CallBackWearReflash();
		}
	}
	
	/// <summary>
	/// Shows the user's own team. Team textures are set first, CallBackWearReflash then reapplies
	/// equipment, and a positive concept uniform finally overrides uniform and helmets, so the
	/// later steps win.
	/// </summary>
	public void Change_MyTeamImage()
	{			
		int nUserTeam = Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIdx;
						
		// Indexed by nTeamIdx, which must be a valid index into m_LeagueTeam.
		Data_Base.TeamInfo team = Data_Base.PlayerData.GetInstance().m_LeagueTeam[nUserTeam];
		
		skinrenderer[0].material.SetTexture( "_MainTex" , Util.Utility.GetInstance().Get_UniformTexture( "H" , team.db_idx));
		skinrenderer[1].material.SetTexture( "_MainTex" , Util.Utility.GetInstance().Get_HelmetTexture(team.db_idx));
		skinrenderer[6].material.SetTexture( "_MainTex" , Util.Utility.GetInstance().Get_HelmetTexture(team.db_idx));

		// Restores the plain hand texture before equipment is reapplied, so gloves are shown only
		// if CallBackWearReflash loads them.
		skinrenderer[3].material.SetTexture( "_MainTex" , Util.Utility.GetInstance().Get_HandTexture());
		
		CallBackWearReflash();
		
		if(Data_Base.UserInfo.GetInstance ().m_stUiConcept.uniform > 0)
		{
			skinrenderer[0].material.SetTexture( "_MainTex" , Util.Utility.GetInstance().Get_EventUniformTexture(Data_Base.UserInfo.GetInstance ().m_stUiConcept.uniform));
			skinrenderer[1].material.SetTexture( "_MainTex" , Util.Utility.GetInstance().Get_EventHelmetTexture(Data_Base.UserInfo.GetInstance ().m_stUiConcept.uniform));
			skinrenderer[6].material.SetTexture( "_MainTex" , Util.Utility.GetInstance().Get_EventHelmetTexture(Data_Base.UserInfo.GetInstance ().m_stUiConcept.uniform));
		}
	}
	
	/// <summary>
	/// Applies one team's uniform, helmet and bat textures without touching equipment slots. In
	/// challenge mode any index other than the user's maps to the rival team.
	/// </summary>
	public void Change_TeamImage( int _teamindex , bool _bHome )
	{
		Data_Base.TeamInfo team = null;
		
		if( Director.MenuDirector.GetInstance().m_bChallengeMode == true )
		{
			if( _teamindex != Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIdx )
			{
				team = Data_Base.PlayerData.GetInstance().m_RivalTeam;
			}
			else
			{
				team = Data_Base.PlayerData.GetInstance().m_LeagueTeam[ _teamindex ];
			}
		}
		else
		{
			team = Data_Base.PlayerData.GetInstance().m_LeagueTeam[ _teamindex ];
		}
		
		// true selects "A" here, whereas CallBackWearReflash and SetItemLoad select "H" when
		// m_bHome is true.
		string homeaway = _bHome ? "A" : "H";
		
		skinrenderer[0].material.SetTexture( "_MainTex" , Util.Utility.GetInstance().Get_UniformTexture( homeaway , team.db_idx) );
		skinrenderer[1].material.SetTexture( "_MainTex" , Util.Utility.GetInstance().Get_HelmetTexture(team.db_idx));
		skinrenderer[6].material.SetTexture( "_MainTex" , Util.Utility.GetInstance().Get_HelmetTexture(team.db_idx));

		// Bat textures are zero-based against db_idx: a db_idx of 4 loads bat texture 3.
		skinrenderer[4].material.SetTexture( "_MainTex" , Util.Utility.GetInstance().Get_BatTexture( team.db_idx - 1));
		skinrenderer[5].material.SetTexture( "_MainTex" , Util.Utility.GetInstance().Get_BatTexture( team.db_idx - 1));
	}
	
	/// <summary>
	/// Dresses the model with _teamidx used directly as the texture index, applying the uniform to
	/// every body mesh and showing body pair 0 with the default bat 1. With _setdeck the bat
	/// follows the team and the user's equipment is reloaded, which can overwrite the body uniform
	/// with the user's own team.
	/// </summary>
	public void Change_TeamImageCreate( int _teamidx , bool _bHome , bool _setdeck = false)
	{
		string homeaway = _bHome ? "A" : "H";
		
		m_bHome = _bHome;
		
		// false selects "H" and true selects "A", the same mapping as Change_TeamImage.
		Texture tUniformTex = Util.Utility.GetInstance().Get_UniformTexture( homeaway , _teamidx);
		
		int iSize = m_playerBody.Length;
		
		for( int i = 0 ; i < iSize ; i += 2 )
		{
			m_playerBody[i].GetComponent<SkinnedMeshRenderer>().material.SetTexture( "_MainTex" , tUniformTex);
		}
		
		ApplyPlayerBody(0);
		
		skinrenderer[0].material.SetTexture( "_MainTex" , Util.Utility.GetInstance().Get_UniformTexture( homeaway , _teamidx) );
		skinrenderer[1].material.SetTexture( "_MainTex" , Util.Utility.GetInstance().Get_HelmetTexture(_teamidx));
		skinrenderer[6].material.SetTexture( "_MainTex" , Util.Utility.GetInstance().Get_HelmetTexture(_teamidx));
		
		skinrenderer[4].material.SetTexture( "_MainTex" , Util.Utility.GetInstance().Get_BatTexture(1));
		skinrenderer[5].material.SetTexture( "_MainTex" , Util.Utility.GetInstance().Get_BatTexture(1));
		
		if( _setdeck == true )
		{
			skinrenderer[4].material.SetTexture( "_MainTex" , Util.Utility.GetInstance().Get_BatTexture(_teamidx - 1));
			skinrenderer[5].material.SetTexture( "_MainTex" , Util.Utility.GetInstance().Get_BatTexture(_teamidx - 1));
			
			CallBackWearReflash2();
			CallBackWearReflash();	
		}
	}
	
	/// <summary>
	/// Training-screen dressing. In challenge mode the home side shows the rival team and also
	/// loads the rival's equipment; otherwise the side picks the user's team (away) or the CPU team
	/// (home). leagu adds the body uniform and body variant (home) or the user's equipment (away);
	/// without it only textures are set. The face is reset at the end.
	/// </summary>
	public void Change_Training( bool leagu = true )
	{
		bool homeaway = Director.MenuDirector.GetInstance().getHomeAway();
		int myteam = Director.MenuDirector.GetInstance().m_myTeam;
		int cputeam = Director.MenuDirector.GetInstance().m_cpuTeam;
		
		bool bOther = false;
		
		Data_Base.TeamInfo team = null;
		
		if( Director.MenuDirector.GetInstance().m_bChallengeMode == true )
		{
			if( homeaway == true )
			{
				 team = Data_Base.PlayerData.GetInstance().m_RivalTeam;
				bOther = true;
			}
			else
			{
				team = Data_Base.PlayerData.GetInstance().m_LeagueTeam[ (homeaway == false) ? myteam : cputeam ];
			}
		}
		else
		{
			team = Data_Base.PlayerData.GetInstance().m_LeagueTeam[ (homeaway == false) ? myteam : cputeam ];
		}
		m_bHome = homeaway;
		
		if( leagu == true )
		{				
			if( homeaway == true ) //홈팀
			{
				CallBackWearReflash2();	
				skinrenderer[0].material.SetTexture( "_MainTex" , Util.Utility.GetInstance().Get_UniformTexture( "A", team.db_idx ) );
				skinrenderer[1].material.SetTexture( "_MainTex" , Util.Utility.GetInstance().Get_HelmetTexture(team.db_idx ) );
				skinrenderer[6].material.SetTexture( "_MainTex" , Util.Utility.GetInstance().Get_HelmetTexture(team.db_idx ) );
				skinrenderer[4].material.SetTexture( "_MainTex" , Util.Utility.GetInstance().Get_BatTexture(1));
				skinrenderer[5].material.SetTexture( "_MainTex" , Util.Utility.GetInstance().Get_BatTexture(1));
				if(bOther)
				{
					CallBackWearReflash_Other();
				}
				
				// Because m_bHome was just set to homeaway, which is true in this branch, this
				// always picks the "A" texture.
				Texture tUniformTex = Util.Utility.GetInstance().Get_UniformTexture( ( (m_bHome == false) ? "H" : "A"), team.db_idx);
					
				int iSize = m_playerBody.Length;
				
				for(int i = 0 ; i < iSize ; i += 2 )
				{
					m_playerBody[i].GetComponent<SkinnedMeshRenderer>().material.SetTexture( "_MainTex" , tUniformTex);
				}
				
				// Needs m_MainBat, which CallBackWearReflash_Other may have just replaced with the
				// rival's batter.
				ApplyPlayerBody(m_MainBat.player.body);				
				
			}
			else
			{
				CallBackWearReflash2();

				skinrenderer[0].material.SetTexture( "_MainTex" , Util.Utility.GetInstance().Get_UniformTexture( "A", team.db_idx ) );
				skinrenderer[1].material.SetTexture( "_MainTex" , Util.Utility.GetInstance().Get_HelmetTexture(team.db_idx ) );
				skinrenderer[6].material.SetTexture( "_MainTex" , Util.Utility.GetInstance().Get_HelmetTexture(team.db_idx ) );
				skinrenderer[4].material.SetTexture( "_MainTex" , Util.Utility.GetInstance().Get_BatTexture(1));
				skinrenderer[5].material.SetTexture( "_MainTex" , Util.Utility.GetInstance().Get_BatTexture(1));

				// Reloading the user's equipment here can overwrite the team textures just set,
				// since it runs after them.
				CallBackWearReflash();
			}					
		}		
		else
		{
			CallBackWearReflash2();
			skinrenderer[0].material.SetTexture( "_MainTex" , Util.Utility.GetInstance().Get_UniformTexture( "A", team.db_idx ) );
			skinrenderer[1].material.SetTexture( "_MainTex" , Util.Utility.GetInstance().Get_HelmetTexture(team.db_idx ) );
			skinrenderer[4].material.SetTexture( "_MainTex" , Util.Utility.GetInstance().Get_BatTexture(1));			
			skinrenderer[5].material.SetTexture( "_MainTex" , Util.Utility.GetInstance().Get_BatTexture(1));
			skinrenderer[6].material.SetTexture( "_MainTex" , Util.Utility.GetInstance().Get_HelmetTexture(team.db_idx ) );
		}
		
		
		setFace( 0 );
	}
	
	/// <summary>
	/// Sets the face-atlas offset on skinrenderer[2] and on every odd body mesh. Index 0 gives the
	/// default expression; any other value picks a random expression 0 to 6. The skin quadrant
	/// comes from m_MainBat only after Change_Homerun; otherwise it is quadrant 0, but m_MainBat
	/// must still be non-null.
	/// </summary>
	public void setFace( int index )
	{
		int _skin = 0;
		int _skinidx = 0;		
		
		if( index != 0 )
		{
			int[] typeindex = new int[5];
			typeindex[0] = 0;
			typeindex[1] = 1;
			typeindex[2] = 2;
			typeindex[3] = 3;
			
			int rand = UnityEngine.Random.Range( 0 , 4);

			_skinidx = typeindex[rand];
			_skin = UnityEngine.Random.Range(0 , 2);
		}
		
		int batskin = m_MainBat.player.skin - 1;
		
		if( m_bHomerun == false )
			batskin = 0;
		
		int _faceidx = 0;
		
		if( index != 0 )
		{
			// Random.Range with int arguments excludes the upper bound, so this yields 0 to 6.
			_faceidx = UnityEngine.Random.Range(0 , 7);
		}
		
		// Worked example: batskin 1 and face 5 give x = 0.5 + 1*0.25 = 0.75 and y = 0 + 2*-0.125 =
		// -0.25.
		float offset_X = batskin%2*0.5f + (_faceidx%2)*0.25f;
	  	float offset_Y = (batskin/2)*-0.5f + (_faceidx/2)*-0.125f;
		
		if( skinrenderer[ 2 ].material.mainTexture == null )
		{
			skinrenderer[ 2 ].material.SetTexture( "_MainTex", Util.Utility.GetInstance().Get_FaceTexture() ); 
		}
		skinrenderer[ 2 ].material.mainTextureOffset = new Vector2( offset_X, offset_Y );	
		
		Vector2 offset = new Vector2( offset_X, offset_Y );
		
		int size = m_playerBody.Length;
		
		// Odd entries are the face meshes of each body pair, so they receive the same offset.
		for( int i = 1 ; i < size ; i += 2 )
		{
			m_playerBody[i].GetComponent<SkinnedMeshRenderer>().material.mainTextureOffset = offset;
		}
	}
	
	public void setRotation( float pos )
	{
		// Only Y is kept; any X or Z tilt on the transform is reset to 0.
		Vector3 angle = new Vector3(0f , this.transform.eulerAngles.y + pos, 0f);
		this.transform.eulerAngles = angle;
	}

	/// <summary>
	/// Dresses the model with the user's league team. It applies the body uniform for the current
	/// m_bHome and the body variant of m_MainBat, then loads each equipment slot 0 to 5 with
	/// replacement forced. With new_equip, slots 0, 1, 3 and 4 come from m_MainBat.m_equipData_new
	/// and slot 2 is skipped; otherwise every filled team slot is used. An empty slot 5 falls back
	/// to the user's team index.
	/// </summary>
	public void CallBackWearReflash()
	{
		Texture tUniformTex = Util.Utility.GetInstance().Get_UniformTexture( ( (m_bHome == true) ? "H" : "A"), Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().db_idx);

		int iSize = m_playerBody.Length;

		for(int i = 0 ; i < iSize ; i += 2 )
		{
			m_playerBody[i].GetComponent<SkinnedMeshRenderer>().material.SetTexture( "_MainTex" , tUniformTex);
		}

		ApplyPlayerBody(m_MainBat.player.body);
		
		for(int i = 0 ; i < 6 ; i++ )
		{
			if(Data_Base.UserInfo.GetInstance().m_stUiConcept.new_equip == 1)
			{						
				if(i == 5)
				{
					if(Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().Get_Equip().nIndex[ i ] != 0)
					{
						// nParts is one-based here and is converted to the zero-based index that
						// SetItemLoad expects.
						SetItemLoad( (EnumList.ITEM_TYPE)i , Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().Get_Equip().nParts[ i ] - 1, true );
					}
					else if(Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().Get_Equip().nIndex[ i ] == 0)
					{
						// Fallback uniform: nTeamIndex 3 becomes item 2, and SetItemLoad adds 1
						// back to load uniform and helmet 3.
						SetItemLoad( (EnumList.ITEM_TYPE)i , Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIndex - 1, true );
					}
				}
				else
				{	
					if(i != 2)
					{
						// New-style parts are passed without subtracting 1, and each slot number
						// is mapped to its item type explicitly.
						if(m_MainBat.m_equipData_new.nIndex[ i ] != 0)
						{
							if(i == 0)
							{
								SetItemLoad( EnumList.ITEM_TYPE.GOGGLE , m_MainBat.m_equipData_new.nParts[ i ], true);
							}
							else if(i == 1)
							{
								SetItemLoad( EnumList.ITEM_TYPE.LEGGUARD , m_MainBat.m_equipData_new.nParts[ i ], true );
							}
							else if(i == 3)
							{
								SetItemLoad( EnumList.ITEM_TYPE.BAT , m_MainBat.m_equipData_new.nParts[ i ] , true);
							}
							else if(i == 4)
							{
								SetItemLoad( EnumList.ITEM_TYPE.HANDGLOVES ,m_MainBat.m_equipData_new.nParts[ i ] , true);
							}
						}
					}
				}
			}
			else 
			{
				if(Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().Get_Equip().nIndex[ i ] != 0)
				{
					SetItemLoad( (EnumList.ITEM_TYPE)i , Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().Get_Equip().nParts[ i ] - 1, true );
				}
				else if(Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().Get_Equip().nIndex[ i ] == 0 && i == 5)
				{
					SetItemLoad( (EnumList.ITEM_TYPE)i , Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIndex - 1, true );
				}
			}
		}
	}
	
	/// <summary>
	/// Same slot-by-slot reload as CallBackWearReflash, but for GetOtherTeam(_other). It always
	/// clears first, and it takes m_MainBat from Batter when given. An empty slot 5 falls back to
	/// that team's db_idx - 1. Unlike CallBackWearReflash, it does not retexture body meshes or
	/// change the body variant.
	/// </summary>
	public void CallBackWearReflash_Other(bool _other = false, Data_Base.BatterInfo Batter = null)
	{
		CallBackWearReflash2();
		
		if(Batter != null)
		{
			m_MainBat = Batter;
		}
		else
		{
			// Falls back to m_OtherTeam when the rival has no fourth batter, as MenuPitcher does.
			m_MainBat = Data_Base.PlayerData.GetInstance().GetOtherTeam(_other).m_tblBI[ 3 ] ?? Data_Base.PlayerData.GetInstance().m_OtherTeam.m_tblBI[ 3 ];
		}
		
		for(int i = 0 ; i < 6 ; i++ )
		{	
			if(Data_Base.UserInfo.GetInstance().m_stUiConcept.new_equip == 1)
			{				
				if(i == 5)
				{
					if(Data_Base.PlayerData.GetInstance().GetOtherTeam(_other).Get_Equip().nIndex[ i ] != 0)
					{
						SetItemLoad( (EnumList.ITEM_TYPE)i , Data_Base.PlayerData.GetInstance().GetOtherTeam(_other).Get_Equip().nParts[ i ] - 1, true );
					}
					else if(Data_Base.PlayerData.GetInstance().GetOtherTeam(_other).Get_Equip().nIndex[ i ] == 0)
					{
						SetItemLoad( (EnumList.ITEM_TYPE)i , Data_Base.PlayerData.GetInstance().GetOtherTeam(_other).db_idx - 1, true );
					}
				}
				else
				{	
					if(i != 2)
					{
						if(m_MainBat.m_equipData_new.nIndex[ i ] != 0)
						{
							if(i == 0)
							{
								SetItemLoad( EnumList.ITEM_TYPE.GOGGLE , m_MainBat.m_equipData_new.nParts[ i ], true);
							}
							else if(i == 1)
							{
								SetItemLoad( EnumList.ITEM_TYPE.LEGGUARD , m_MainBat.m_equipData_new.nParts[ i ], true );
							}
							else if(i == 3)
							{
								SetItemLoad( EnumList.ITEM_TYPE.BAT , m_MainBat.m_equipData_new.nParts[ i ] , true);
							}
							else if(i == 4)
							{
								SetItemLoad( EnumList.ITEM_TYPE.HANDGLOVES ,m_MainBat.m_equipData_new.nParts[ i ] , true);
							}
						}
					}
				}
			}
			else 
			{
				if(Data_Base.PlayerData.GetInstance().GetOtherTeam(_other).Get_Equip().nIndex[ i ] != 0)
				{
					SetItemLoad( (EnumList.ITEM_TYPE)i , Data_Base.PlayerData.GetInstance().GetOtherTeam(_other).Get_Equip().nParts[ i ] - 1, true );
				}
				else if(Data_Base.PlayerData.GetInstance().GetOtherTeam(_other).Get_Equip().nIndex[ i ] == 0 && i == 5)
				{
					SetItemLoad( (EnumList.ITEM_TYPE)i , Data_Base.PlayerData.GetInstance().GetOtherTeam(_other).db_idx - 1, true );
				}
			}
		}
	}

	/// <summary>
	/// Returns every slot to its default: event meshes are destroyed, goggle and leg guard meshes
	/// are destroyed, and bat, glove and uniform textures are reset only where a slot held an item.
	/// </summary>
	public void CallBackWearReflash2()
	{
		RemoveEventItems();

		SetItemLoad( EnumList.ITEM_TYPE.BAT , -1 , false);
		SetItemLoad( EnumList.ITEM_TYPE.HANDGLOVES , -1 , false);
		SetItemLoad( EnumList.ITEM_TYPE.LEGGUARD , -1 , false);
		SetItemLoad( EnumList.ITEM_TYPE.GOGGLE , -1 , false);
		SetItemLoad( EnumList.ITEM_TYPE.UNIFORM , -1 , false);
	}
	
	/// <summary>
	/// Applies or clears one equipment slot. GOGGLE and LEGGUARD are meshes instantiated and bound
	/// to bones; the other types only swap textures. _itemIndex is zero-based, and -1 clears the
	/// slot. Without _bchange, a slot that already holds an item is left unchanged. The item index
	/// is recorded in m_SkinItem.
	/// </summary>
	public void SetItemLoad( EnumList.ITEM_TYPE _index , int _itemIndex, bool _bchange = false )
	{
		if( _index == EnumList.ITEM_TYPE.LEGGUARD || _index == EnumList.ITEM_TYPE.GOGGLE )
		{
			if( _itemIndex == -1 )
			{
				// A slot is cleared only when both its record and its object exist; if the object
				// is already gone, the record is left as it was.
				if( m_SkinItem[ 0 , ( int )_index ] > -1 )
				{
					if( m_loadItem[ 0 , (int)_index ] != null )
					{
						Destroy( m_loadItem[ 0 , (int)_index ] );
						m_loadItem[ 0 , (int)_index ] = null;
						m_SkinItem[ 0 , ( int )_index ] = -1;
					}
				}
			}
			else
			{
				bones.Clear();
				
				// Loads when the slot is empty or when replacement is forced; a forced load first
				// destroys the current mesh.
				if( ( m_SkinItem[ 0 , ( int )_index ] == -1 && m_loadItem[ 0 , ( int )_index ] == null ) || _bchange == true )
				{
					if( _bchange == true )
					{
						if( m_SkinItem[ 0 , ( int )_index ] > -1 )
						{
							if( m_loadItem[ 0 , (int)_index ] != null )
							{
								Destroy( m_loadItem[ 0 , (int)_index ] );
								m_loadItem[ 0 , (int)_index ] = null;
								m_SkinItem[ 0 , ( int )_index ] = -1;
							}
						}
					}
					
					if(_index == EnumList.ITEM_TYPE.GOGGLE)
					{
						if(Data_Base.UserInfo.GetInstance().m_stUiConcept.new_equip == 1)
						{
							
							// With new_equip, the prefab number and texture come from the
							// equipment table entry for m_MainBat's slot 0; _itemIndex is only
							// recorded.
							m_loadItem[ 0 , ( int )_index ] = Instantiate( AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("c_playeritem/goggle{0:D2}", Data_Base.PlayerData.GetInstance().m_dicEquipTable[m_MainBat.m_equipData_new.nIndex[ 0 ]].image_3d_type  )), new Vector3(0f, 0f, 0f), Quaternion.identity);
							m_loadItem[ 0 , ( int )_index ].GetComponent<SkinnedMeshRenderer>().material.SetTexture( "_MainTex" , AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_equip_image3d/{0}", Data_Base.PlayerData.GetInstance().m_dicEquipTable[m_MainBat.m_equipData_new.nIndex[ 0 ]].image_3d) ));
						}
						else
						{
							// Legacy naming is one-based: _itemIndex 2 loads
							// "c_playeritem/goggle03".
							m_loadItem[ 0 , ( int )_index ] = Instantiate( AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("c_playeritem/goggle{0:00}", (_itemIndex + 1) )), new Vector3(0f, 0f, 0f), Quaternion.identity);
						}
						
						m_loadItem[ 0 , ( int )_index ].layer = 9;
						// Goggles are skinned to the head bone alone.
						_Bip_transform = m_tBattingBall[ 2 ]; 
						bones.Add( m_tBattingBall[ 2 ].transform );
						
						m_loadItem[ 0 , ( int )_index ].GetComponent<SkinnedMeshRenderer>().bones = bones.ToArray();
					}
					else if(_index == EnumList.ITEM_TYPE.LEGGUARD)
					{
						if(Data_Base.UserInfo.GetInstance().m_stUiConcept.new_equip == 1)
						{
							m_loadItem[ 0 , ( int )_index ] = Instantiate( AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("c_playeritem/legguard{0:D2}",  Data_Base.PlayerData.GetInstance().m_dicEquipTable[m_MainBat.m_equipData_new.nIndex[ 1 ]].image_3d_type )), new Vector3(0f, 0f, 0f), Quaternion.identity);
							m_loadItem[ 0 , ( int )_index ].GetComponent<SkinnedMeshRenderer>().material.SetTexture( "_MainTex" , AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_equip_image3d/{0}", Data_Base.PlayerData.GetInstance().m_dicEquipTable[m_MainBat.m_equipData_new.nIndex[ 1 ]].image_3d) ));
						}
						else
						{
							m_loadItem[ 0 , ( int )_index ] = Instantiate( AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("c_playeritem/legguard{0:00}", (_itemIndex + 1) )), new Vector3(0f, 0f, 0f), Quaternion.identity);
						}
						
						m_loadItem[ 0 , ( int )_index ].layer = 9;
						// Leg guards are rooted on R Calf and take six bones from row _itemIndex
						// of legBones, so that row must exist even on the new_equip path.
						_Bip_transform = m_tBattingBall[ 6 ]; 
						for( int i = 0; i < 6; i++)
						{
							bones.Add( m_tBattingBall[ EnumList.legguardData.legBones[ _itemIndex , i ] ].transform );
						}

						m_loadItem[ 0 , ( int )_index ].GetComponent<SkinnedMeshRenderer>().bones = bones.ToArray();
					}
					
					// Created at the origin and then parented, so the mesh follows and is
					// destroyed with this batter.
					m_loadItem[ 0 , ( int )_index ].transform.parent = this.transform;
					m_loadItem[ 0 , ( int )_index ].GetComponent<SkinnedMeshRenderer>().rootBone = _Bip_transform;
					
					// Recording the index stops later unforced calls from reloading the same slot.
					m_SkinItem[ 0 , ( int )_index ] = _itemIndex;
				}
			}
		}
		else
		{	
			if( _itemIndex == -1 )
			{
				if( m_SkinItem[ 0 , ( int )_index ] > -1 )
				{
					// In this branch _itemIndex is -1, so the bat texture index is -1 + 2 = 1, the
					// default bat.
					if(_index == 0)
					{
						Texture tBatTex = Util.Utility.GetInstance().Get_BatTexture(_itemIndex + 2);
						
						skinrenderer[4].material.SetTexture( "_MainTex" , tBatTex);
						skinrenderer[5].material.SetTexture( "_MainTex" , tBatTex);
					}
					else if( _index == EnumList.ITEM_TYPE.HANDGLOVES )
					{
						skinrenderer[3].material.SetTexture( "_MainTex" , Util.Utility.GetInstance().Get_HandTexture());
					}
					else if(_index == EnumList.ITEM_TYPE.UNIFORM )
					{
						// The default uniform and helmet use the user's nTeamIndex directly, with
						// "H" or "A" chosen by m_bHome.
						int idx = Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIndex;
						
						Texture tHelmetTex = Util.Utility.GetInstance().Get_HelmetTexture(idx);
						Texture tUniformTex = Util.Utility.GetInstance().Get_UniformTexture( ( (m_bHome == true) ? "H" : "A"), idx);
						
						skinrenderer[0].material.SetTexture( "_MainTex" , tUniformTex);
						
						skinrenderer[6].material.SetTexture( "_MainTex" , tHelmetTex);
						skinrenderer[1].material.SetTexture( "_MainTex" , tHelmetTex);
					}
					
					m_SkinItem[ 0 , ( int )_index ] = -1;
				}
			}
			else
			{
				// All candidate textures are computed up front with one-based indexes; _itemIndex
				// 5 loads helmet, uniform and bat 6 and glove sheet 5/4 = 1.
				Texture tHelmetTex = Util.Utility.GetInstance().Get_HelmetTexture(_itemIndex + 1);
				Texture tUniformTex = Util.Utility.GetInstance().Get_UniformTexture( ( (m_bHome == true) ? "H" : "A"), _itemIndex + 1);
				Texture tbatglove = Util.Utility.GetInstance().Get_BatGloveTexture( _itemIndex/4 );
				Texture tBatTex = Util.Utility.GetInstance().Get_BatTexture(_itemIndex + 1);
				
				if( m_SkinItem[ 0 , ( int )_index ] == -1 || _bchange == true )
				{
					if(_index == EnumList.ITEM_TYPE.BAT )
					{
						if(Data_Base.UserInfo.GetInstance().m_stUiConcept.new_equip == 1)
						{
							// With new_equip, the bat texture comes from the equipment table entry
							// for m_MainBat's slot 3 instead of from _itemIndex.
							tBatTex = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_equip_image3d/{0}", Data_Base.PlayerData.GetInstance().m_dicEquipTable[m_MainBat.m_equipData_new.nIndex[3]].image_3d));
						}
						
						skinrenderer[4].material.SetTexture( "_MainTex" , tBatTex);
						skinrenderer[5].material.SetTexture( "_MainTex" , tBatTex);
					}
					else if( _index == EnumList.ITEM_TYPE.HANDGLOVES )
					{
						if(Data_Base.UserInfo.GetInstance().m_stUiConcept.new_equip == 1)
						{
							string ImageName =  Data_Base.PlayerData.GetInstance().m_dicEquipTable[m_MainBat.m_equipData_new.nIndex[4]].image_3d;
							// The number after the last underscore is the glove's image index.
							// Four gloves share one texture sheet: index 6 loads sheet 0002 ((6-1)/4 +
							// 1) and uses cell (6-1)%4 = 1, giving offset (0.5, 0).
							int ImageIdx = System.Int32.Parse(ImageName.Substring(ImageName.LastIndexOf('_') + 1));
							string rename = ImageName.Replace( ImageName.Substring(ImageName.LastIndexOf('_') + 1), string.Format("{0:D4}",(ImageIdx - 1)/4 + 1 ));

							tbatglove = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_equip_image3d/{0}", rename));
							skinrenderer[3].material.SetTexture( "_MainTex" , tbatglove);
							skinrenderer[3].material.mainTextureOffset = new Vector2( ((ImageIdx -1)%4%2)*0.5f , 			((ImageIdx -1)%4/2)*-0.5f );
						}
						else
						{							
							skinrenderer[3].material.SetTexture( "_MainTex" , tbatglove);
							// Four gloves share a sheet: _itemIndex 5 uses cell 5%4 = 1, giving
							// offset (0.5, 0).
							skinrenderer[3].material.mainTextureOffset = new Vector2( (_itemIndex%4%2)*0.5f , (_itemIndex%4/2)*-0.5f );
						}
					}
					else if(_index == EnumList.ITEM_TYPE.UNIFORM )
					{
						int max = m_playerBody.Length;

						// Without body meshes the uniform goes on skinrenderer[0]; otherwise only
						// the even body meshes receive it.
						if(max == 0)
						{
							skinrenderer[0].material.SetTexture( "_MainTex" , tUniformTex);
						}
						else
						{						
							for(int i = 0 ; i < max ; i+=2 )
							{
								m_playerBody[i].GetComponent<SkinnedMeshRenderer>().material.SetTexture( "_MainTex" , tUniformTex);
							}
						}
						
						skinrenderer[6].material.SetTexture( "_MainTex" , tHelmetTex);
						skinrenderer[1].material.SetTexture( "_MainTex" , tHelmetTex);
					}
							
					m_SkinItem[ 0 , ( int )_index ] = _itemIndex;
				}
			}
		}
	}

	public void CallBackTouchBatter1()
	{
		// Press: both positions start at the current x, so an immediate release measures zero
		// movement.
		m_fTouchPos = Input.mousePosition.x;
		m_fTouchBeforPos = m_fTouchPos;
		
		m_bTouch = true;
	}

	/// <summary>
	/// Release: ends the drag and treats movement under 20 px as a tap. The distance uses the x
	/// last sampled by Update, not the release position: a press at 100 that reaches 130 measures
	/// 30 and is not a tap.
	/// </summary>
	public void CallBackTouchBatter2()
	{		
		m_bTouch = false;
		
		float value = m_fTouchBeforPos - m_fTouchPos;
		
		if(value < 0f)
			value *= -1f;
		
		if(value < 20f)
		{
			if (m_Anim != null)
			{
				// A random expression is picked only when the batter was idle (Touch -1), so
				// repeated taps during a reaction keep the same face.
				if (m_Anim.GetInteger("Touch") == -1)
				{
					setFace(1);
				}
				// Integer Range excludes 16, so the animator receives a reaction number from 0 to
				// 15.
				m_Anim.SetInteger("Touch", UnityEngine.Random.Range(0, 16));
			}	
		}		
		
		if(UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.MGR_LOBBY)
		{
			// In the lobby the page is told of the touch whether it was a tap or a drag.
			MainLobbyPage.GetInstance().Set_ChrTouch();
		}		
	}
	
	/// <summary>
	/// Same tap reaction as a short release, without touch tracking or the lobby notice.
	/// </summary>
	public void TouchMaguDole()
    {
        if (m_Anim != null)
        {
            if (m_Anim.GetInteger("Touch") == -1)
            {
                setFace(1);
            }
            m_Anim.SetInteger("Touch", UnityEngine.Random.Range(0, 16));
        }
    }
	
	/// <summary>
	/// Ends the drag without checking for a tap.
	/// </summary>
	public void CallBackTouchBatter3()
	{		
		m_bTouch = false;		
	}
	
    /// <summary>
    /// Sets up the model for an equipment view. Null restores defaults: base controller, layout 0,
    /// skin 0, not swinging and all slots cleared. A batter becomes m_MainBat and supplies form,
    /// batting hand, skin and equipment.
    /// </summary>
    public void SetEquipModel(Data_Base.BatterInfo pBat)
    {
		if (pBat == null)
        {
            SpecialFormManager(0, 0);
            SetEquipHand(0);
            SetEquipSkinHand(0);
            setEquipFace(0);
			m_Anim.SetBool("isSwing", false);

			// With no batter only the clearing is done; the user's equipment is not reloaded.
			CallBackWearReflash2();
        }
        else
        {
			m_MainBat = pBat;
				
            
            SpecialFormManager(pBat.form, pBat.hand1);
            SetEquipHand(pBat.hand1);
            // Skin is one-based on the player and zero-based in the atlas helpers.
            SetEquipSkinHand(pBat.player.skin - 1);
            setEquipFace(pBat.player.skin - 1);
			m_Anim.SetBool("isSwing", true);

			CallBackWearReflash2();
			CallBackWearReflash();
        }
    }

    /// <summary>
    /// Maps the hand value to a layout: 2 gives layout 1 and any other value gives layout 0. The
    /// layout enables the matching helmet and bat object, sets the animator's hand parameter and
    /// places the model at its fixed local position.
    /// </summary>
    private void SetEquipHand(int nHand = 0)
    {
        int nH = 0;
        if (nHand == 1)
            nH = 0;
        else if (nHand == 2)
            nH = 1;
        else
            nH = 0;

        // Both objects of each pair are hidden first, so exactly one of each is visible
        // afterwards.
        m_BatUse[0].SetActive(false);
        m_BatUse[1].SetActive(false);

        m_HelmetUse[0].SetActive(false);
        m_HelmetUse[1].SetActive(false);

        if (nH == 0)
        {
            m_HelmetUse[0].SetActive(true);
            m_BatUse[0].SetActive(true);
            m_Anim.SetFloat("hand", 0);
            transform.localPosition = new Vector3(-70, -60, 0);
            transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
        }
        else
        {
            m_HelmetUse[1].SetActive(true);
            m_BatUse[1].SetActive(true);
            m_Anim.SetFloat("hand", 1);
            transform.localPosition = new Vector3(-90, -60, 0);
            transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
        }
    }

    private void SetEquipSkinHand(int skinColor)
    {
        // Same 2x2 skin atlas as SetHomerunSkinHand, but applied whether or not gloves are
        // equipped.
        float offset_X = skinColor % 2 * 0.5f;
        float offset_Y = (skinColor / 2) * -0.5f;

        Texture handTex = Util.Utility.GetInstance().Get_HandTexture();

                if (skinrenderer[3].material.mainTexture == null)
                {
                	skinrenderer[3].material.mainTexture = handTex;
                }

        skinrenderer[3].material.mainTextureOffset = new Vector2(offset_X, offset_Y);
    }

    private void setEquipFace(int _skin)
    {
        int _skinidx = 0;

        // Same face-cell formula as setHomerunFace, with the expression cell fixed at 0.
        float offset_X = _skin % 2 * 0.5f + (_skinidx % 2) * 0.25f;
        float offset_Y = (_skin / 2) * -0.5f + (_skinidx / 2) * -0.125f;

        if (skinrenderer[2].material.mainTexture == null)
        {
            skinrenderer[2].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_FaceTexture());
        }
        skinrenderer[2].material.mainTextureOffset = new Vector2(offset_X, offset_Y);

    }

    /// <summary>
    /// A form above 0 loads special stance clips for hand 1 (right), 2 (left) or 3 (both); other
    /// hand values load none. A form of 0 or less resets the Animator to a plain override of the
    /// base controller. Random reaction clips are then layered on top for hands 1 to 3.
    /// </summary>
    private void SpecialFormManager(int form, int hand)
    {
        if (form > 0)
        {
            if (hand == 1)
            {
                SpecialLoad(form, true);
            }
            else if (hand == 2)
            {
                SpecialLoad(form, false);
            }
            else if (hand == 3)
            {
                SpecialLoad(form, true, true);
            }
            m_Anim.SetFloat("specialForm", 0);
        }
        else
        {
            // A fresh override over myController drops every clip replaced by earlier calls.
            AnimatorOverrideController animatorOverride = new AnimatorOverrideController();
            animatorOverride.runtimeAnimatorController = myController;
            m_Anim.runtimeAnimatorController = animatorOverride;
            m_Anim.SetFloat("specialForm", 0);

        }
        // BatterAniLoad builds on the controller now on the Animator, so these clips stack on any
        // special stance loaded above.
        if (hand == 1)
        {
            BatterAniLoad(true);
        }
        else if (hand == 2)
        {
            BatterAniLoad(false);
        }
        else if (hand == 3)
        {
            BatterAniLoad(true, true);
        }
    }

    /// <summary>
    /// Replaces the idle, take-back and three swing clips with those of special form index,
    /// building on myController so earlier overrides are dropped. For example index 12 on the left
    /// side loads "g_playerspecial_kr_batter/12_Idle" into Idle_L. Any exception is swallowed, and
    /// if it occurs before the final assignment the previous controller stays.
    /// </summary>
    private void SpecialLoad(int index, bool bHand, bool bswitch = false)
    {
        string sHand = "L";
        if (bHand)
            sHand = "R";

        if (bswitch)
        {
            sHand = "R";
            try
            {
                AnimationClip idle = AssetBundleManager.GetInstance().LoadAsset_AnimationClip(string.Format("g_playerspecial_kr_batter/{0}_Idle_R", index));
                AnimationClip swing_upper = AssetBundleManager.GetInstance().LoadAsset_AnimationClip(string.Format("g_playerspecial_kr_batter/{0}_Swing_Upper_R", index));
                AnimationClip swing_level = AssetBundleManager.GetInstance().LoadAsset_AnimationClip(string.Format("g_playerspecial_kr_batter/{0}_Swing_Level_R", index));
                AnimationClip swing_down = AssetBundleManager.GetInstance().LoadAsset_AnimationClip(string.Format("g_playerspecial_kr_batter/{0}_Swing_Down_R", index));
                AnimationClip take_back = AssetBundleManager.GetInstance().LoadAsset_AnimationClip(string.Format("g_playerspecial_kr_batter/{0}_TakeBack_R", index));

                AnimationClip idle1 = AssetBundleManager.GetInstance().LoadAsset_AnimationClip(string.Format("g_playerspecial_kr_batter/{0}_Idle_L", index));
                AnimationClip swing_upper1 = AssetBundleManager.GetInstance().LoadAsset_AnimationClip(string.Format("g_playerspecial_kr_batter/{0}_Swing_Upper_L", index));
                AnimationClip swing_level1 = AssetBundleManager.GetInstance().LoadAsset_AnimationClip(string.Format("g_playerspecial_kr_batter/{0}_Swing_Level_L", index));
                AnimationClip swing_down1 = AssetBundleManager.GetInstance().LoadAsset_AnimationClip(string.Format("g_playerspecial_kr_batter/{0}_Swing_Down_L", index));
                AnimationClip take_back1 = AssetBundleManager.GetInstance().LoadAsset_AnimationClip(string.Format("g_playerspecial_kr_batter/{0}_TakeBack_L", index));

                AnimatorOverrideController animatorOverride = new AnimatorOverrideController();
                animatorOverride.runtimeAnimatorController = myController;

                sHand = "R";
                animatorOverride[string.Format("Idle_{0}", sHand)] = idle;
                animatorOverride[string.Format("TakeBack_{0}", sHand)] = take_back;
                animatorOverride[string.Format("Swing_Down_{0}", sHand)] = swing_down;
                animatorOverride[string.Format("Swing_Level_{0}", sHand)] = swing_level;
                animatorOverride[string.Format("Swing_Upper_{0}", sHand)] = swing_upper;

                sHand = "L";
                animatorOverride[string.Format("Idle_{0}", sHand)] = idle1;
                animatorOverride[string.Format("TakeBack_{0}", sHand)] = take_back1;
                animatorOverride[string.Format("Swing_Down_{0}", sHand)] = swing_down1;
                animatorOverride[string.Format("Swing_Level_{0}", sHand)] = swing_level1;
                animatorOverride[string.Format("Swing_Upper_{0}", sHand)] = swing_upper1;

                m_Anim.runtimeAnimatorController = animatorOverride;
            }
            catch
            {
            }
        }
        else
        {
            try
            {
                AnimationClip idle = AssetBundleManager.GetInstance().LoadAsset_AnimationClip(string.Format("g_playerspecial_kr_batter/{0}_Idle", index));
                AnimationClip swing_upper = AssetBundleManager.GetInstance().LoadAsset_AnimationClip(string.Format("g_playerspecial_kr_batter/{0}_Swing_Upper", index));
                AnimationClip swing_level = AssetBundleManager.GetInstance().LoadAsset_AnimationClip(string.Format("g_playerspecial_kr_batter/{0}_Swing_Level", index));
                AnimationClip swing_down = AssetBundleManager.GetInstance().LoadAsset_AnimationClip(string.Format("g_playerspecial_kr_batter/{0}_Swing_Down", index));
                AnimationClip take_back = AssetBundleManager.GetInstance().LoadAsset_AnimationClip(string.Format("g_playerspecial_kr_batter/{0}_TakeBack", index));

                AnimatorOverrideController animatorOverride = new AnimatorOverrideController();
                animatorOverride.runtimeAnimatorController = myController;
                animatorOverride[string.Format("Idle_{0}", sHand)] = idle;
                animatorOverride[string.Format("TakeBack_{0}", sHand)] = take_back;
                animatorOverride[string.Format("Swing_Down_{0}", sHand)] = swing_down;
                animatorOverride[string.Format("Swing_Level_{0}", sHand)] = swing_level;
                animatorOverride[string.Format("Swing_Upper_{0}", sHand)] = swing_upper;
                m_Anim.runtimeAnimatorController = animatorOverride;
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Picks random variant clips for swing-and-miss, strikeout, hit-by-pitch and base-on-balls and
    /// puts them in place of the 01 clips, building on the current controller. For example a roll
    /// of 7 loads "SwingAndMiss07_R" in place of "SwingAndMiss01_R". Any exception is swallowed.
    /// </summary>
    private void BatterAniLoad(bool bHand, bool bswitch = false)
    {
        string sHand = "L";

        if (bHand)
            sHand = "R";

        if (bswitch)
        {

            sHand = "R";
            try
            {
                AnimatorOverrideController animatorOverride = new AnimatorOverrideController();
                animatorOverride.runtimeAnimatorController = m_Anim.runtimeAnimatorController;
                // Integer Range excludes the upper bound, so the variants are 1 to 11, then 1 to
                // 15, 1 to 9 and 1 to 5.
                int nRan = UnityEngine.Random.Range(1, 12);
                AnimationClip swmiss = AssetBundleManager.GetInstance().LoadAsset_AnimationClip(string.Format("g_batter_ani/SwingAndMiss{0:D2}_R", nRan));
                // A switch hitter uses the same variant number on both sides.
                AnimationClip swmiss1 = AssetBundleManager.GetInstance().LoadAsset_AnimationClip(string.Format("g_batter_ani/SwingAndMiss{0:D2}_L", nRan));
                nRan = UnityEngine.Random.Range(1, 16);
                AnimationClip strout = AssetBundleManager.GetInstance().LoadAsset_AnimationClip(string.Format("g_batter_ani/StrikeOut_Swing{0:D2}_R", nRan));
                AnimationClip strout1 = AssetBundleManager.GetInstance().LoadAsset_AnimationClip(string.Format("g_batter_ani/StrikeOut_Swing{0:D2}_L", nRan));
                nRan = UnityEngine.Random.Range(1, 10);
                AnimationClip hitpitch = AssetBundleManager.GetInstance().LoadAsset_AnimationClip(string.Format("g_batter_ani/HitByPitch{0:D2}_R", nRan));
                AnimationClip hitpitch1 = AssetBundleManager.GetInstance().LoadAsset_AnimationClip(string.Format("g_batter_ani/HitByPitch{0:D2}_L", nRan));
                nRan = UnityEngine.Random.Range(1, 6);
                AnimationClip baseon = AssetBundleManager.GetInstance().LoadAsset_AnimationClip(string.Format("g_batter_ani/BaseOnBalls{0:D2}_R", nRan));
                AnimationClip baseon1 = AssetBundleManager.GetInstance().LoadAsset_AnimationClip(string.Format("g_batter_ani/BaseOnBalls{0:D2}_L", nRan));

                animatorOverride[string.Format("SwingAndMiss01_R")] = swmiss;
                animatorOverride[string.Format("StrikeOut_Swing01_R")] = strout;
                animatorOverride[string.Format("HitByPitch01_R")] = hitpitch;
                animatorOverride[string.Format("BaseOnBalls01_R")] = baseon;

                animatorOverride[string.Format("SwingAndMiss01_L")] = swmiss1;
                animatorOverride[string.Format("StrikeOut_Swing01_L")] = strout1;
                animatorOverride[string.Format("HitByPitch01_L")] = hitpitch1;
                animatorOverride[string.Format("BaseOnBalls01_L")] = baseon1;

                m_Anim.runtimeAnimatorController = animatorOverride;
            }
            catch
            {
            }
        }
        else
        {
            try
            {
                AnimatorOverrideController animatorOverride = new AnimatorOverrideController();
                animatorOverride.runtimeAnimatorController = m_Anim.runtimeAnimatorController;
                int nRan = UnityEngine.Random.Range(1, 12);
                AnimationClip swmiss = AssetBundleManager.GetInstance().LoadAsset_AnimationClip(string.Format("g_batter_ani/SwingAndMiss{0:D2}_{1}", nRan, sHand));
                nRan = UnityEngine.Random.Range(1, 16);
                AnimationClip strout = AssetBundleManager.GetInstance().LoadAsset_AnimationClip(string.Format("g_batter_ani/StrikeOut_Swing{0:D2}_{1}", nRan, sHand));
                nRan = UnityEngine.Random.Range(1, 10);
                AnimationClip hitpitch = AssetBundleManager.GetInstance().LoadAsset_AnimationClip(string.Format("g_batter_ani/HitByPitch{0:D2}_{1}", nRan, sHand));
                nRan = UnityEngine.Random.Range(1, 6);
                AnimationClip baseon = AssetBundleManager.GetInstance().LoadAsset_AnimationClip(string.Format("g_batter_ani/BaseOnBalls{0:D2}_{1}", nRan, sHand));

                animatorOverride[string.Format("SwingAndMiss01_{0}", sHand)] = swmiss;
                animatorOverride[string.Format("StrikeOut_Swing01_{0}", sHand)] = strout;
                animatorOverride[string.Format("HitByPitch01_{0}", sHand)] = hitpitch;
                animatorOverride[string.Format("BaseOnBalls01_{0}", sHand)] = baseon;

                m_Anim.runtimeAnimatorController = animatorOverride;
            }
            catch
            {
            }

        }
    }
	
	/// <summary>
	/// Destroys every event mesh and empties the list. DestroyImmediate removes them at once, so
	/// HomeRunEventItem can create the new set in the same frame.
	/// </summary>
	public void RemoveEventItems()
	{
		if(m_EventItems == null)
			return;
		
		foreach(GameObject go in m_EventItems)
		{
			DestroyImmediate(go);
		}
		
		m_EventItems.Clear();
	}
	
	/// <summary>
	/// Moves every loaded item in row 0 to the Default layer; null or destroyed entries test false
	/// and are skipped. It needs OnEnable to have created m_loadItem.
	/// </summary>
	public void ChangeDefaultLayer()
	{
		for( int i = 0 ; i < 7 ; i++ )
		{
			if(m_loadItem[ 0 , i ])
			{
				m_loadItem[ 0 , i ].layer = LayerMask.NameToLayer("Default");
			}
		}	
	}
	
	/// <summary>
	/// Shows only body pair idxBody. An index without a full pair returns before anything is
	/// hidden: with 6 meshes, idxBody 2 needs entry 5 and works, while idxBody 3 needs entry 7 and
	/// leaves the current body showing.
	/// </summary>
	private void ApplyPlayerBody(int idxBody)
	{
		if(idxBody * 2 + 1 >= m_playerBody.Length)
			return;
		
		for(int i=0; i < m_playerBody.Length; ++i)
		{		
			m_playerBody[i].SetActive(false);
		}
		
		idxBody *= 2;	
		m_playerBody[idxBody].SetActive(true);
		m_playerBody[idxBody + 1].SetActive(true);
	}
}
