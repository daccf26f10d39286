/*
 * Drives the sub camera through its Animator. Each action method jumps to one of four states at
 * time 0 and sets blend parameters. The singleton is resolved lazily from "Camera_Sub" by
 * GetInstance, or by the object itself in Start. Update reactivates the main camera once the
 * current state reaches 90% of its normalized time.
 */
using UnityEngine;
using GameManager;

public class SubCameraManager : MonoBehaviour {

	[HideInInspector]
	public Animator am;
	private AnimatorStateInfo		currentBaseState;
	
	
	/// <summary>
	/// These hashes must match the state paths in the Animator controller.
	/// </summary>
	static public int					BaseState  = Animator.StringToHash("Base Layer.Ani_Camearabase");
	static public int					CameraActionState	= Animator.StringToHash("Base Layer.CameraAction");
	static public int					DefenderActionState	= Animator.StringToHash("Base Layer.defenderAction");
	static public int					HomeRunActionState	= Animator.StringToHash("Base Layer.HomeRunAction");

    
	static private SubCameraManager m_subCameramanager = null;


	/// <summary>
	/// The first call locates the object by name and caches its Animator through Init.
	/// </summary>
	public static SubCameraManager GetInstance ()
	{
		if (m_subCameramanager == null){
			m_subCameramanager = ObjectTools.findObjectScript<SubCameraManager>("Camera_Sub");
            m_subCameramanager.Init();
		}
		return m_subCameramanager;
	}

	void Init()
    {
        am = gameObject.GetComponent<Animator>();
    }

	void Start()
	{
		// If GetInstance already registered an instance, Start does nothing.
		if (m_subCameramanager == null){
			m_subCameramanager = gameObject.GetComponent<SubCameraManager>();
		
			Init();
		}
	}

	// Update is called once per frame
	void Update () {
		currentBaseState	= am.GetCurrentAnimatorStateInfo(0);
		if (!CameraManager.GetInstance().requirements.camera.gameObject.activeSelf){
            // normalizedTime 0.9 means 90% through one pass of the current state.
            if (currentBaseState.normalizedTime >= 0.9f)
            {
                CameraManager.GetInstance().requirements.camera.gameObject.SetActive(true);
            }
		}
	}

	public void CameraAction(int _hand, int _index)
	{
		// Playing at normalized time 0 restarts the state even if it is already running. The
		// floats are set afterward to select the clip.
		am.Play(CameraActionState,0,0f);
		am.SetFloat("hand", _hand);
        am.SetFloat("AniType", _index);
	}

	public void CameraAction_defender(int _index, int _random = 0)
	{
        am.Play(DefenderActionState, 0, 0f);
        am.SetFloat("AniType", _index);
        am.SetFloat("RandomType", _random);
	}

	public void CameraAction_Homrun(int _index, int _random )
	{
		am.Play(HomeRunActionState,0,0f);
		am.SetFloat("AniType", _index);
		am.SetFloat("RandomType", _random);
	}

	public void CameraAction_Stop()
	{
		am.Play (BaseState,0,0f);
	}
}
