/*
 * Drives one camera rig for a baseball game. The rig has a pivot that is placed or moved, an
 * offset pushed along the pivot's forward axis by a zoom amount and turned for short event shots,
 * a shake transform jittered on impact, and the Camera, whose field of view and near clip are set
 * per shot. Callers choose a shot through SetPixedCamera (fixed spots), SetMoveCamera (following a
 * target) or SetViewCamera (snaps, GoKit tweens or spline paths loaded from Resources); each of
 * these first destroys any running tweens. Each tick, Update or FixedUpdate (chosen by
 * useFixedUpdate) runs CameraUpdate for zoom and event rotation and then CameraUpdate1 for follow
 * and look-at, while shake always runs in Update. The state they share is m_movetype,
 * target_transform and the zoom and look-at fields, which the setters write and the per-tick code
 * reads.
 */
using UnityEngine;

namespace GameManager
{
	class CameraManager : MonoBehaviour
	{       
        /// <summary>
        /// Pitch limits for _currentCameraRotation.x, enforced in CalculateCameraUpdates and kept
        /// just inside ±90 degrees.
        /// </summary>
        const float MAXROTATIONXAXIS = 89.0f;
        const float MINROTATIONXAXIS = -89.0f;

        /// <summary>
        /// Holds the pivot, offset, offset2 and shake transforms and the Camera that every method
        /// here writes to; none of them is null-checked, so all must be assigned before any shot is
        /// set.
        /// </summary>
        public Camera_Requirements requirements = new Camera_Requirements();
        /// <summary>
        /// Supplies the zoom goal, zoom rate and min/max bounds that CalculateCameraZoom and
        /// CalculateCameraUpdates read, plus the rotation rates.
        /// </summary>
        public Camera_Settings settings = new Camera_Settings();
        /// <summary>
        /// Decides whether CameraUpdate and CameraUpdate1 run from Update or from FixedUpdate;
        /// exactly one of the two runs them each tick, and shake stays in Update either way.
        /// </summary>
        public bool useFixedUpdate;

        /// <summary>
        /// Current motion mode. CameraUpdate1 moves the pivot only for TARGET_MOVE, TARGET_MOVE_OPP
        /// and TARGET_LOOKAT, and ActionCamera acts only on NOW_MOVE, NOW_POS_MOVE, POS_MOVE and
        /// PATH_MOVE.
        /// </summary>
        public SETMOVE_TYPE m_movetype;

        /// <summary>
        /// Last shot requested; SetPixedCamera reads it before overwriting it, so a repeated
        /// PIXED_HOMEBASE_OVER keeps its current rotation.
        /// </summary>
        public VIEW_TYPE m_viewtype;
        /// <summary>
        /// Object that is followed and/or looked at; CameraUpdate1 returns at once while it is
        /// null.
        /// </summary>
        private Transform target_transform;
        /// <summary>
        /// When true, CameraUpdate1 turns the pivot each tick toward a smoothed point: m_lookAtPos
        /// eases toward m_lookAtPos_target, which is the target position plus m_LookAtVector.
        /// </summary>
        bool m_bLookAt;
        Vector3 m_LookAtVector;
        public Vector3 m_lookAtPos;
        Vector3 m_lookAtPos_target;

        #region 이벤트카메라 연출

        /// <summary>
        /// Shot index passed to SetEvent_Camera, or 30 from PiexdCameara_ZoomSet; a value below 100
        /// marks an event shot that has not yet been sent to return stage 100 or 101.
        /// </summary>
        int m_eventCamera_type;
        /// <summary>
        /// Rate at which the offset rotation eases toward m_offset_roration; SetEvent_Camera resets
        /// it to 4, and some shots override it.
        /// </summary>
        float m_eventCamera_lookAtDampSpeed;

        /// <summary>
        /// Time.timeScale as read at the start of every SetEvent_Camera call.
        /// </summary>
        float m_eventCamera_pretimeScale;
        
        #endregion
       

        #region 이벤트카메라 연출오브젝트
        /// <summary>
        /// While true, CameraUpdate eases the offset rotation and counts m_curZoomTime up toward
        /// m_zoomTime.
        /// </summary>
        bool m_offset_bLookAt;
        Vector3 m_offset_lookAtPos_target;

        Transform target_offset_transform;

        Vector3 m_offset_lookAtPos;
        /// <summary>
        /// Goal local rotation for the offset. offset2 is turned with LookAt and its local rotation
        /// is copied here.
        /// </summary>
        Quaternion m_offset_roration;

        /// <summary>
        /// Seconds since the last SetEvent_Camera call, and the length of the current event stage;
        /// once the count passes the length, CameraUpdate ends the stage.
        /// </summary>
        float m_curZoomTime = 0;
        float m_zoomTime = 0;

        /// <summary>
        /// Pivot endpoints for snapped and tweened shots. SetViewCamera resets only the two
        /// rotations on each call, so a shot that does not assign finishPosition reuses the
        /// previous one.
        /// </summary>
        Vector3 startPosition;
        Vector3 finishPosition;
        Vector3 startRotation;
        Vector3 finishRotation;

        /// <summary>
        /// Spline points for the pivot (movePath) and for the look object (lookPath), loaded from a
        /// LookPosPath prefab for PATH_MOVE shots.
        /// </summary>
        Vector3[] movePath;
        Vector3[] lookPath;

        /// <summary>
        /// Follow offsets: CameraUpdate1 keeps the pivot relativeHeigth above the target and
        /// zDistance behind it (TARGET_MOVE) or in front of it (TARGET_MOVE_OPP).
        /// </summary>
        private float relativeHeigth = 10f;
        private float zDistance = 5f;
        /// <summary>
        /// dampSpeed is a per-second lerp rate in CameraUpdate1 but the duration in seconds of the
        /// GoKit tweens in ActionCamera; each shot setter may overwrite it.
        /// </summary>
        public float dampSpeed = 2f;
        public float lookSpeed = 2f;
        public float lookAtDampSpeed = 2f;

        /// <summary>
        /// Running tweens: currentgotween moves the pivot, currentgotween1 tweens the field of view
        /// and lookgotween moves the look object. Every shot setter destroys the ones still running
        /// so that an old tween does not keep moving the pivot.
        /// </summary>
        private GoTween currentgotween;
        private GoTween currentgotween1;
        private GoTween lookgotween;
        /// <summary>
        /// Helper transform that the pivot aims at during PATH_MOVE; Init creates it once.
        /// </summary>
        private Transform lookobject;
        /// <summary>
        /// Fixed world point for TARGET_LOOKAT. The local variables of the same name in
        /// CameraUpdate1's other branches shadow this field.
        /// </summary>
        private Vector3 targetPos;

        /// <summary>
        /// Prefab name under Resources/g_camerapath used for PATH_MOVE; set by
        /// SetViewCameraPathName or by the scoreboard, menu and home-run cases.
        /// </summary>
        private string m_pospathname = "";

        /// <summary>
        /// Which of four pitcher-view placements PITCHER and PITCHER1 use; SetPitCameraSubSetting
        /// sets it from the pitcher's and batter's hand codes.
        /// </summary>
        public int m_subPitcherView = 0;

        /// <summary>
        /// Distance of the offset along the pivot's forward axis; it eases toward
        /// settings.zoom.zoomValue.
        /// </summary>
        public float _currentZoomAmount = 0;
        /// <summary>
        /// Setting through this property also raises changeInCamera, so CalculateCameraUpdates
        /// repositions the offset on the next tick; writing the field directly does not.
        /// </summary>
        public float currentZoomAmount
        {
            get { return _currentZoomAmount; }
            set
            {
                _currentZoomAmount = value;
                changeInCamera = true;
            }
        }

        /// <summary>
        /// Ease type, loop type and loop count for each tween, filled from the path prefab in
        /// SetViewCamera before ActionCamera reads them; the PingPong and -1 initializers apply
        /// only until a path has been loaded.
        /// </summary>
        private GoEaseType[] goeasetype = new GoEaseType[2];
        private GoLoopType[] golooptype = new GoLoopType[2]{ GoLoopType.PingPong,GoLoopType.PingPong};
        private int[] goloopcount = new int[2] { -1, -1 };

        /// <summary>
        /// Pitch and yaw stored as a Vector2; the Vector3 property drops z on set and returns z as
        /// 0.
        /// </summary>
        private Vector2 _currentCameraRotation = (Vector2)Vector3.zero;
        public Vector3 currentCameraRotation
        {
            get { return _currentCameraRotation; }
            set
            {
                _currentCameraRotation = (Vector2)value;
                changeInCamera = true;
            }
        }

        /// <summary>
        /// Dirty flag. CalculateCameraUpdates skips clamping and offset placement while it is false
        /// and clears it after running; it starts true so the first tick places the offset.
        /// </summary>
        private bool changeInCamera = true;

        /// <summary>
        /// Field of view that ActionCamera applies for the shot chosen in SetViewCamera.
        /// </summary>
        float endFieldofView = 20f;
        #endregion
       
        #region 카메라 흔들림

        /// <summary>
        /// Shake state; m_camerabasicpos is the shake transform's rest position, restored when
        /// shaking stops.
        /// </summary>
        private bool m_iscamerashake;
        private float m_camerashake_time;
        /// <summary>
        /// Total shake length in seconds (overwritten by each Set_ShakeCamera call) and the
        /// interval between new random offsets; with the defaults of 0.3 and 0.03, about ten
        /// offsets are drawn per shake.
        /// </summary>
        private float m_camerashake_timeMax = 0.3f;
        private float m_camerashake_timeIdle;
        private float m_camerashake_IdleMax = 0.03f;
        private Vector3 m_camerabasicpos;

        /// <summary>
        /// Half-widths of the random shake offset on x and y.
        /// </summary>
        private float m_cameraMoveGapx;
        private float m_cameraMoveGapy;
        #endregion

        /// <summary>
        /// Cached instance returned by GetInstance; OnDestroy clears it so a destroyed component is
        /// not handed out.
        /// </summary>
        private static CameraManager m_cameramanager = null;
		/// <summary>
		/// Lazy lookup: first any CameraManager in the scene, then ObjectTools.findObjectScript
		/// with "Camera_pivot". Init runs when the cache is filled here.
		/// </summary>
		public static CameraManager GetInstance()
		{
			if (null == m_cameramanager)
			{
                
                m_cameramanager = FindObjectOfType(typeof(CameraManager)) as CameraManager;
                if (m_cameramanager == null)
                {
                    m_cameramanager = ObjectTools.findObjectScript<CameraManager>("Camera_pivot");
                }
                m_cameramanager.Init();
			}
			return m_cameramanager;
		}

        /// <summary>
        /// The null check makes a repeat call reuse the existing look object instead of creating a
        /// second one; look-at is switched off on each call.
        /// </summary>
        void Init()
        {
            if (lookobject == null)
            {
                GameObject lookTargetObject = new GameObject();
                lookTargetObject.name = "LookPahtObejct";
                lookobject = lookTargetObject.transform;
            }

            m_bLookAt = false;
        }

        void OnDestroy()
        {
            if ( m_cameramanager != null)
            {
                m_cameramanager = null;
            }
        }

        /// <summary>
        /// Registers this component when no earlier GetInstance call has, and runs Init at that
        /// point.
        /// </summary>
        void Start()
        {
            if (m_cameramanager == null)
            {
                m_cameramanager = GetComponent<CameraManager>();
                Init();
            }
        }

        /// <summary>
        /// Stores the path name before delegating, so a PATH_MOVE shot such as FIND_PATH, which
        /// sets no name of its own, loads this one.
        /// </summary>
        public void SetViewCameraPathName(VIEW_TYPE _type, string _name, Transform _trans = null)
        {
            m_pospathname = _name;
            SetViewCamera(_type, _trans);
        }

        /// <summary>
        /// Picks the frame of the batted ball's trajectory at which the play is decided. If that
        /// point lies more than 50 units from the pivot, it starts a zoom of 30 along the pivot's
        /// forward axis.
        /// </summary>
        void PiexdCameara_ZoomSet()
        {
            int pathcnt = 0;
            
            // The fence frame wins when it is set (above 1) and comes before the bounce, unless a
            // catch comes earlier still; otherwise a catch before the bounce wins, else the bounce
            // frame. For example, fence 40, bound 60, catch 0 gives 40, and fence 0, bound 60,
            // catch 35 gives 35.
            if (baseBallManager.CBALL().m_Ball.m_fenceframe > 1 && baseBallManager.CBALL().m_Ball.m_boundframe > baseBallManager.CBALL().m_Ball.m_fenceframe)
            {
                if (baseBallManager.CBALL().m_Ball.m_catchframe > 0 && baseBallManager.CBALL().m_Ball.m_fenceframe > baseBallManager.CBALL().m_Ball.m_catchframe)
                {
                    pathcnt = baseBallManager.CBALL().m_Ball.m_catchframe;
                }
                else
                    pathcnt = baseBallManager.CBALL().m_Ball.m_fenceframe;
            }
            else if (baseBallManager.CBALL().m_Ball.m_catchframe > 0 && baseBallManager.CBALL().m_Ball.m_boundframe > baseBallManager.CBALL().m_Ball.m_catchframe)
            {
                pathcnt = baseBallManager.CBALL().m_Ball.m_catchframe;
            }
            else
                pathcnt = baseBallManager.CBALL().m_Ball.m_boundframe;

            // m_posT is indexed by the chosen frame, so that frame must lie inside the recorded
            // trajectory.
            float Dis = Vector3.Distance(requirements.pivot.position, baseBallManager.CBALL().m_Ball.m_posT[pathcnt]);
            // m_offset_bLookAt is not set here. Type 30 is below 100, so PiexdCam_zoomReturn
            // undoes this zoom; at zoomRate 10 per second the offset needs about 3 seconds to
            // travel from 0 to 30.
            if (Dis > 50f)
            {
                m_eventCamera_type = 30;
                requirements.offset2.transform.localPosition = Vector3.zero;

                settings.zoom.zoomValue = 30f;
                settings.zoom.zoomRate = 10f;
                m_zoomTime = 5f;

                // Runs one zoom step right away instead of waiting for the next tick.
                CameraUpdate();
            }
        }

        /// <summary>
        /// Sends shot 101, which sets the zoom goal and the offset rotation goal back to zero, but
        /// only while an event shot below 100 is current.
        /// </summary>
        public void PiexdCam_zoomReturn()
        {
            if (m_eventCamera_type < 100 )
                SetEvent_Camera(101, 0);
        }

        /// <summary>
        /// Puts the pivot at one of several fixed stadium spots. With m_movetype NONE,
        /// CameraUpdate1 never moves the pivot afterwards, but with a target it keeps turning
        /// toward it because look-at is switched on here.
        /// </summary>
        public void SetPixedCamera(VIEW_TYPE _type, Transform _trans = null, int _subobj = 0, int nZoom = 0)
        {
            target_transform = _trans;

            // The field-of-view tween is destroyed only together with a running pivot tween.
            if (currentgotween != null && currentgotween.state == GoTweenState.Running)
            {
                currentgotween.destroy();

                if (currentgotween1 != null)
                    currentgotween1.destroy();
            }

            if (lookgotween != null && lookgotween.state == GoTweenState.Running)
            {
                lookgotween.destroy();
            }


            m_bLookAt = true;
            m_LookAtVector = Vector3.zero;

            // Cancels any running shake and puts the shake transform back at its saved rest
            // position, which stays Vector3.zero until a shake has been started.
            m_camerashake_time = 0f;
            Set_ShakeCamera(false,0.01f,0.04f,0.3f);
            

            // Random height from 10 to 40 for the spots that use it; only heights above 20 can
            // trigger the far-ball zoom, so with nZoom 1 roughly two thirds of those shots
            // qualify.
            float addheigth = Random.Range(10f, 40f);
            #region 움직임 없는 카메라
            switch (_type)
            {
                case VIEW_TYPE.PIXED_BASE1_1:
                    requirements.pivot.localPosition = new Vector3(40.83f, 10.68f, 20.46f);
                    m_movetype = SETMOVE_TYPE.NONE;
                    requirements.camera.nearClipPlane = 13.0f;
                    requirements.camera.fieldOfView = 27.0f;
                    break;
                case VIEW_TYPE.PIXED_BASE3_1:
                    requirements.pivot.localPosition = new Vector3(-40.83f, 10.68f, 20.46f);
                    m_movetype = SETMOVE_TYPE.NONE;
                    requirements.camera.nearClipPlane = 13.0f;
                    requirements.camera.fieldOfView = 27.0f;
                    break;
                case VIEW_TYPE.PIXED_HOMEBASE_1:
                    requirements.pivot.localPosition = new Vector3(15.84f, addheigth, -30.57f);
                    requirements.pivot.localRotation = Quaternion.Euler(new Vector3(7.45f, -8.93f, 0.164f));
                    m_movetype = SETMOVE_TYPE.NONE;
                    requirements.camera.nearClipPlane = 13.0f;
                    requirements.camera.fieldOfView = 27.0f;
                    // Only this random-height group runs the far-ball check; the base and
                    // over-the-base spots use fixed heights and never run it.
                    if (addheigth > 20 && nZoom == 1)
                        PiexdCameara_ZoomSet();
                    break;
                case VIEW_TYPE.PIXED_HOMEBASE_3:
                    requirements.pivot.localPosition = new Vector3(-15.84f, addheigth, -30.57f);
                    requirements.pivot.localRotation = Quaternion.Euler(new Vector3(7.45f, 8.27f, 0.164f));
                    m_movetype = SETMOVE_TYPE.NONE;
                    requirements.camera.nearClipPlane = 13.0f;
                    requirements.camera.fieldOfView = 27.0f;
                    if (addheigth > 20 && nZoom == 1)
                        PiexdCameara_ZoomSet();
                    break;
                case VIEW_TYPE.PIXED_OUTSIDE_3:
                    requirements.pivot.localPosition = new Vector3(-68.11f, addheigth, 69.728f);
                    requirements.pivot.localRotation = Quaternion.Euler(new Vector3(7.45f, 96.16f, 0.164f));
                    m_movetype = SETMOVE_TYPE.NONE;
                    requirements.camera.nearClipPlane = 13.0f;
                    requirements.camera.fieldOfView = 27.0f;
                    if (addheigth > 20 && nZoom == 1)
                        PiexdCameara_ZoomSet();
                    break;
                case VIEW_TYPE.PIXED_OUTSIDE_1:
                    requirements.pivot.localPosition = new Vector3(68.11f, addheigth, 69.728f);
                    requirements.pivot.localRotation = Quaternion.Euler(new Vector3(7.45f, -96.16f, 0.164f));
                    m_movetype = SETMOVE_TYPE.NONE;
                    requirements.camera.nearClipPlane = 13.0f;
                    requirements.camera.fieldOfView = 27.0f;
                    if (addheigth > 20 && nZoom == 1)
                        PiexdCameara_ZoomSet();
                    break;
                case VIEW_TYPE.PIXED_HOMERUN_CENTER:
                    requirements.pivot.localPosition = new Vector3(0f, addheigth, 127.44f);
                    requirements.pivot.localRotation = Quaternion.Euler(new Vector3(7.45f, 179.8f, 0.164f));
                    m_movetype = SETMOVE_TYPE.NONE;
                    requirements.camera.nearClipPlane = 13.0f;
                    requirements.camera.fieldOfView = 27.0f;
                    if (addheigth > 20 && nZoom == 1)
                        PiexdCameara_ZoomSet();
                    break;
                case VIEW_TYPE.PIXED_HOMERUN_3:
                    requirements.pivot.localPosition = new Vector3(-41.75f, addheigth, 107.12f);
                    requirements.pivot.localRotation = Quaternion.Euler(new Vector3(7.45f, 144.7f, 0.164f));
                    m_movetype = SETMOVE_TYPE.NONE;
                    requirements.camera.nearClipPlane = 13.0f;
                    requirements.camera.fieldOfView = 27.0f;
                    if (addheigth > 20 && nZoom == 1)
                        PiexdCameara_ZoomSet();
                    break;
                case VIEW_TYPE.PIXED_HOMERUN_1:
                    requirements.pivot.localPosition = new Vector3(41.75f, addheigth, 107.12f);
                    requirements.pivot.localRotation = Quaternion.Euler(new Vector3(7.45f, -144.7f, 0.164f));
                    m_movetype = SETMOVE_TYPE.NONE;
                    requirements.camera.nearClipPlane = 13.0f;
                    requirements.camera.fieldOfView = 27.0f;
                    if (addheigth > 20 && nZoom == 1)
                        PiexdCameara_ZoomSet();
                    break;
                case VIEW_TYPE.PIXED_HOMEBASE_OVER:
                    requirements.pivot.localPosition = new Vector3(0, addheigth, -30f);

                        // The rotation is reset only when switching into this view, so a repeat
                        // call keeps whatever rotation look-at has given the pivot.
                        if(m_viewtype != _type)
                            requirements.pivot.localRotation = Quaternion.Euler(new Vector3(19.55f, 0f, 0f));
                    m_movetype = SETMOVE_TYPE.NONE;
                    requirements.camera.nearClipPlane = 11.0f;
                    requirements.camera.fieldOfView = 27.0f;
                    if (addheigth > 20 && nZoom == 1)
                        PiexdCameara_ZoomSet();
                    break;
                case VIEW_TYPE.PIXED_1BASE_OVER:
                    requirements.pivot.localPosition = new Vector3(19.11f, 8.92f, 21.63f);
                    requirements.pivot.localRotation = Quaternion.Euler(new Vector3(19.55f, 10f, -1.13f));
                    m_movetype = SETMOVE_TYPE.NONE;
                    requirements.camera.nearClipPlane = 13.0f;
                    requirements.camera.fieldOfView = 27.0f;
                    break;
                case VIEW_TYPE.PIXED_2BASE_OVER:
                    requirements.pivot.localPosition = new Vector3(0f, 8.9f, 40.6f);
                    requirements.pivot.localRotation = Quaternion.Euler(new Vector3(19.55f,  -0.7f, 1.55f));
                    m_movetype = SETMOVE_TYPE.NONE;
                    requirements.camera.nearClipPlane = 13.0f;
                    requirements.camera.fieldOfView = 27.0f;
                    break;
                case VIEW_TYPE.PIXED_3BASE_OVER:
                    requirements.pivot.localPosition = new Vector3(-19f, 8.9f, 21.65f);
                    requirements.pivot.localRotation = Quaternion.Euler(new Vector3(19.55f, -8.3f, 4.53f));
                    m_movetype = SETMOVE_TYPE.NONE;
                    requirements.camera.nearClipPlane = 13.0f;
                    requirements.camera.fieldOfView = 27.0f;
                    break;
            
            }
            #endregion
            // Stored after the switch so that the PIXED_HOMEBASE_OVER case above compares against
            // the previous view.
            m_viewtype = _type;

            // Without a target, the _subobj choice replaces any rotation set in the switch.
            // _subobj 2 also narrows the field of view to 20, and any value other than 1, 2 or 3
            // narrows it to 14.
            if (_trans == null)
            {
                if (_subobj == 1)
                {
                    requirements.pivot.localRotation = Quaternion.Euler(new Vector3(18.9f, -85.2f, 2.7f));
                } 
                else if( _subobj == 2)
                {
                    requirements.pivot.localRotation = Quaternion.Euler(new Vector3(15.2f, -76.4f, 6.11f));
                    requirements.camera.fieldOfView = 20;
                }
                else if (_subobj == 3)
                {
                    requirements.pivot.localRotation = Quaternion.Euler(new Vector3(18.9f, 85.2f, 2.7f));
                }
                else
                {
                    requirements.pivot.localRotation = Quaternion.Euler(new Vector3(12.3f, -110.09f, 1.7f));
                    requirements.camera.fieldOfView = 14.0f;
                }
            }

            // Applies look-at once right away; the call returns at once when there is no target.
            CameraUpdate1();
        }

        /// <summary>
        /// Switches to a following shot, after which CameraUpdate1 eases the pivot toward an offset
        /// from target_transform each tick. Follow distances and damp rates persist in fields, so a
        /// case that does not set one keeps the value from the earlier shot.
        /// </summary>
        public void SetMoveCamera(VIEW_TYPE _type, Transform _trans = null,bool _bLookAt = false)
        {
            m_LookAtVector = Vector3.zero;
            target_transform = _trans;
            if (currentgotween != null && currentgotween.state == GoTweenState.Running)
            {
                currentgotween.destroy();

                if (currentgotween1 != null)
                    currentgotween1.destroy();
            }

            if (lookgotween != null && lookgotween.state == GoTweenState.Running)
            {
                lookgotween.destroy();
            }


#region 움직임을 가진./카메라.
            m_viewtype = _type;
            m_bLookAt = _bLookAt;

            // Halts whatever the secondary camera is doing before this rig takes over.
            SubCameraManager.GetInstance().CameraAction_Stop();

            switch (_type)
            {
                case VIEW_TYPE.MOVETARGET:
                    m_movetype = SETMOVE_TYPE.TARGET_MOVE;
                    relativeHeigth = 20f;
                    zDistance = 36f;
                    dampSpeed = 2f;
                    requirements.camera.nearClipPlane = 15f;
                    requirements.pivot.localRotation = Quaternion.Euler(new Vector3(25f, 0.00f, 0f));
                    requirements.camera.fieldOfView = 25f;
                    m_lookAtPos = Vector3.zero;
                    break;
                case VIEW_TYPE.MOVETARGET2:
                    m_movetype = SETMOVE_TYPE.TARGET_MOVE;
                    relativeHeigth = 30f;
                    zDistance = 20f;
                    dampSpeed = 2f;
                    lookAtDampSpeed = 3f;
                    requirements.camera.nearClipPlane = 14f;
                    requirements.camera.fieldOfView = 40f;
                    // The look point is seeded from the ball when it is still zero. The offset
                    // then depends on which fielder made the catch: +8 z for the HOME action slot,
                    // -8 z with zDistance 30 for B2, (-10, 0, -1) for B1 and (10, 0, -1) for B3.
                    // Any other fielder leaves the offset at zero and jumps the look point to the
                    // ball.
                    if (_type == VIEW_TYPE.MOVETARGET2 && m_bLookAt)
                    {
                        if (m_lookAtPos == Vector3.zero)
                            m_lookAtPos = baseBallManager.CBALL().m_transform.position;

                        if (baseBallManager.CDEFENDAI().Get_ActionPlayer(EnumList.DEF_ACTION.HOME) == (int)baseBallManager.CBALL().m_Ball.m_catchplayer)
                        {
                            m_LookAtVector = new Vector3(0, 0, 8f);
                        }
                        else if(  baseBallManager.CDEFENDAI().Get_ActionPlayer(EnumList.DEF_ACTION.B2) == (int)baseBallManager.CBALL().m_Ball.m_catchplayer )
                        {
                            m_LookAtVector = new Vector3(0f ,0f,-8f);
                            zDistance = 30f; 
                        }
                        else if(baseBallManager.CDEFENDAI().Get_ActionPlayer(EnumList.DEF_ACTION.B1) == (int)baseBallManager.CBALL().m_Ball.m_catchplayer )
                        {
                            m_LookAtVector = new Vector3(-10f, 0f,-1f);
                        }
                        else if(baseBallManager.CDEFENDAI().Get_ActionPlayer(EnumList.DEF_ACTION.B3) == (int)baseBallManager.CBALL().m_Ball.m_catchplayer )
                        {
                            m_LookAtVector = new Vector3(10f, 0f, -1f);
                        }
                        else    // 내야수는 공 바로 타라가게.
                        {
                            m_lookAtPos = baseBallManager.CBALL().m_transform.position;
                        }

                    }   

                    break;
                case VIEW_TYPE.MOVETARGET3:
                    m_movetype = SETMOVE_TYPE.TARGET_MOVE;
                    relativeHeigth = 50f;
                    zDistance = 70f;
                    dampSpeed = 2f;
                    requirements.camera.nearClipPlane = 7f;
                    requirements.pivot.localRotation = Quaternion.Euler(new Vector3(25f, 0.00f, 0f));
                    requirements.camera.fieldOfView = 25f;
                    break;
                // Moves the pivot toward the fixed point in the targetPos field instead of
                // following the target, while still looking at the target.
                case VIEW_TYPE.MOVETARGET_DEFENCE:
                    m_movetype = SETMOVE_TYPE.TARGET_LOOKAT;
                    targetPos = new Vector3(0, 46.2f, -29.56f);
                    m_bLookAt = true;
                    dampSpeed = 1f;
                    requirements.camera.fieldOfView = 40f;
                    requirements.camera.nearClipPlane = 20f;
                    break;
                // Sets the pivot's world position directly and turns it 180 degrees in yaw;
                // TARGET_MOVE_OPP then keeps the pivot zDistance in front of the target rather
                // than behind it.
                case VIEW_TYPE.MOVETARGET_WILDPITCH:
                    m_movetype = SETMOVE_TYPE.TARGET_MOVE_OPP;
                    requirements.pivot.position = new Vector3(0, 20.2f, 60.56f);
                    m_bLookAt = true;
                    relativeHeigth = 10f;
                    zDistance = 36f;
                    dampSpeed = 2f;
                    requirements.camera.nearClipPlane = 15f;
                    requirements.pivot.localRotation = Quaternion.Euler(new Vector3(25f, 180f, 0f));
                    requirements.camera.fieldOfView = 25f;
                    m_lookAtPos = Vector3.zero;
                    break;
            }

#endregion 움직임을 가진.카메라.
            // Seeds the look target so that the first smoothed look-at step has an end point.
            if (target_transform != null)
                m_lookAtPos_target = target_transform.position + m_LookAtVector;
            
        }

        /// <summary>
        /// Chooses a snapped, tweened or path shot by filling m_movetype and the endpoint fields,
        /// loads a spline path when needed, then starts the shot through ActionCamera. m_bLookAt
        /// starts false here, and only START_2, DEFENSE and HR_MOVETARGET turn it on.
        /// </summary>
        public void SetViewCamera(VIEW_TYPE _type, Transform _trans = null)
        {

            
            target_transform = _trans;
			startRotation = Vector3.zero;
            finishRotation = Vector3.zero;

            if (currentgotween != null && currentgotween.state == GoTweenState.Running)
            {
                currentgotween.destroy();

                if (currentgotween1 != null)
                    currentgotween1.destroy();
            }

            if (lookgotween != null && lookgotween.state == GoTweenState.Running)
            {
                lookgotween.destroy();
            }

#region 움직임을 가진카메라2.

            m_viewtype = _type;
            m_bLookAt = false;

            SubCameraManager.GetInstance().CameraAction_Stop();

            #region 가장 껏날 카메라.
            switch (_type)
            {
                case VIEW_TYPE.START_0:
                    m_movetype = SETMOVE_TYPE.POS_MOVE;
                    startPosition = new Vector3(0, 1f, 0);
                    finishPosition = new Vector3(0, 1.92f, -8.44f);

                    dampSpeed = 2.5f;
                    endFieldofView = 30f;
                    requirements.camera.nearClipPlane = 10f;
                    break;
                case VIEW_TYPE.START_1:
                    m_movetype = SETMOVE_TYPE.POS_MOVE;
                    startPosition = new Vector3(0, 22f, -8.44f);
                    finishPosition = new Vector3(0, 1.92f, -8.44f);
                    startRotation = new Vector3(40f, 0, 0);
                    finishRotation = Vector3.zero;
                    dampSpeed = 3f;
                    endFieldofView = 30f;
                    requirements.camera.nearClipPlane = 10f;
                    break;
                case VIEW_TYPE.START_2:
                    m_movetype = SETMOVE_TYPE.POS_MOVE;
                    m_bLookAt = true;
                    startPosition = new Vector3(10.63f, 41.17f, -28.9f);
                    finishPosition = new Vector3(0, 1.92f, -8.44f);
                    // Replaces any target passed in with the object tagged Tpitcher, which must
                    // exist or the .transform access throws.
                    target_transform = GameObject.FindGameObjectWithTag("Tpitcher").transform;
                    dampSpeed = 4f;
                    endFieldofView = 30f;
                    requirements.camera.nearClipPlane = 10f;
                    break;
                // Uses whatever m_pospathname was stored last, normally through
                // SetViewCameraPathName; the near clip plane ends at 10.
                case VIEW_TYPE.FIND_PATH:
                    m_movetype = SETMOVE_TYPE.PATH_MOVE;
                    requirements.camera.nearClipPlane = 0.03f;
                    endFieldofView = 64.0f;
                    requirements.camera.nearClipPlane = 10f;
                    break;
                case VIEW_TYPE.SCOREBOARD_0:
                case VIEW_TYPE.SCOREBOARD_1:
                case VIEW_TYPE.SCOREBOARD_2:
                case VIEW_TYPE.SCOREBOARD_3:
                case VIEW_TYPE.MENU:
                    // Maps each of the four scoreboard shots and the menu to its own path prefab
                    // name.
                    m_pospathname = "CameraLookPosPath1";
                    if ( _type == VIEW_TYPE.SCOREBOARD_0)
                    {
                        m_pospathname = "CameraLookPosPath1";
                    }
                    else if(_type == VIEW_TYPE.SCOREBOARD_1)
                    {
                        m_pospathname = "CameraLookPosPath2";
                    }
                    else if (_type == VIEW_TYPE.SCOREBOARD_2)
                    {
                        m_pospathname = "CameraLookPosPath3";
                    }
                    else if (_type == VIEW_TYPE.SCOREBOARD_3)
                    {
                        m_pospathname = "CameraLookPosPath4";
                    }
                    else if (_type == VIEW_TYPE.MENU)
                    {
                        m_pospathname = "CameraLookPosPath_main";
                    }
                    m_movetype = SETMOVE_TYPE.PATH_MOVE;
                    endFieldofView = 35f;
                    requirements.camera.nearClipPlane = 15f;
                    break;
                case VIEW_TYPE.CARDBATTLE_START:
                    m_movetype = SETMOVE_TYPE.NOW_MOVE;
                    finishPosition = new Vector3(0f, 86.4f, -61.8f);
                    finishRotation = new Vector3(44.3f, 0f, 0f);
                    endFieldofView = 25f;
                    requirements.camera.nearClipPlane = 10f;
                    break;
                case VIEW_TYPE.BATTER:
                    m_movetype = SETMOVE_TYPE.NOW_MOVE;
                    finishPosition = new Vector3(0, 1.8f, -9f);
                    finishRotation = Vector3.zero;
                    endFieldofView = 25f;

                    requirements.camera.nearClipPlane = 2f;
                    break;
                case VIEW_TYPE.BATTER1:
                    m_movetype = SETMOVE_TYPE.NOW_MOVE;
                    finishPosition = new Vector3(0, 2.7f, -7f);
                    finishRotation = new Vector3(3.7f, 0, 0);
                    endFieldofView = 40f;
                    requirements.camera.nearClipPlane = 2f;
                    break;
                case VIEW_TYPE.BATTER2:
                    m_movetype = SETMOVE_TYPE.NOW_MOVE;
                    finishPosition = new Vector3(0, 1.26f, -9.2f);
                    finishRotation = new Vector3(-3.68f, -0, 0);
                    endFieldofView = 25f;
                    requirements.camera.nearClipPlane = 2;
                    break;
                case VIEW_TYPE.BATTER_HIT:
                    // Unlike NOW_MOVE, this tweens to the close view together with the field of
                    // view, over dampSpeed, which here is 0.2 seconds.
                    m_movetype = SETMOVE_TYPE.NOW_POS_MOVE;
                    finishPosition = new Vector3(0, 0.5762f, -2.2f);
                    finishRotation = new Vector3(-11.72f, -0, 0);
                    endFieldofView = 52f;

                    requirements.camera.nearClipPlane = 0.1f;
                    dampSpeed = 0.2f;
                    break;
                case VIEW_TYPE.BATTER_HRREADY:
                    m_pospathname = "hr_readycamera";
                    m_movetype = SETMOVE_TYPE.PATH_MOVE;
                    endFieldofView = 40.0f;
                    requirements.camera.nearClipPlane = 0.5f;
                    break;
                case VIEW_TYPE.BATTER_HR_END:
                    m_movetype = SETMOVE_TYPE.NOW_MOVE;
                    finishPosition = new Vector3(-1.644078f, 1.185856f, -5.022142f);
                    finishRotation = new Vector3(0.1742489f, 20.07162f, 0.00765487f);
                    endFieldofView = 35f;
                    requirements.camera.nearClipPlane = 1.2f;
                    break;
                case VIEW_TYPE.BATTER_HR:
                    m_movetype = SETMOVE_TYPE.NOW_MOVE;
                    // Indices 0 to 3 select one of four batter placements. Any other index leaves
                    // finishPosition, endFieldofView and the near clip from earlier calls, while
                    // finishRotation stays at the zero set above.
                    switch (GameManager.HRBattleManager.GetInstance().iCameraViewIndex)
                    {
                        case 2:
                            finishPosition = new Vector3(0, 1.77f, -3.39f);
                            finishRotation = Vector3.zero;
                            endFieldofView = 64.0f;
                            requirements.camera.nearClipPlane = 1.2f;
                            break;
                        case 1:
                            finishPosition = new Vector3(0, 1.8f, -9f);
                            finishRotation = Vector3.zero;
                            endFieldofView = 25f;
                            requirements.camera.nearClipPlane = 2f;
                            break;
                        case 0:
                            finishPosition = new Vector3(0, 2.7f, -7f);
                            finishRotation = new Vector3(3.7f, 0, 0);
                            endFieldofView = 40f;
                            requirements.camera.nearClipPlane = 2f;
                            break;
                        case 3:
                            finishPosition = new Vector3(0, 1.26f, -9.2f);
                            finishRotation = new Vector3(-3.68f, -0, 0);
                            endFieldofView = 25f;
                            requirements.camera.nearClipPlane = 2;
                            break;
                    }

                    break;
                case VIEW_TYPE.BATTER_HR_BOUNS:
                    m_pospathname = "Homerun_Camera";
                    m_movetype = SETMOVE_TYPE.PATH_MOVE;
                    endFieldofView = 64.0f;
                    requirements.camera.nearClipPlane = 1.2f;
                    break;
                case VIEW_TYPE.HR_MOVETARGET:
                    m_movetype = SETMOVE_TYPE.TARGET_MOVE;
                    m_bLookAt = true;
                    dampSpeed = 2f;
                    requirements.camera.nearClipPlane = 1.2f;

                    m_LookAtVector = Vector3.zero;
                    break;


                case VIEW_TYPE.PITCHER:
                    m_movetype = SETMOVE_TYPE.NOW_MOVE;
                    
                    // m_subPitcherView comes from SetPitCameraSubSetting; any value other than 0,
                    // 1 and 2 falls through to the last placement.
                    if (m_subPitcherView == 0)
                    {
                        finishPosition = new Vector3(3.0f, 1.73f, 36.74f);
                        finishRotation = new Vector3(359f, -174f, 0f);
                    }
                    else if (m_subPitcherView == 1)
                    {
                        finishPosition = new Vector3(4.5f, 1.73f, 36.74f);
                        finishRotation = new Vector3(359f, -169.5f, 0f);
                    }
                    else if (m_subPitcherView == 2)
                    {
                        finishPosition = new Vector3(-5f, 1.73f, 36.74f);
                        finishRotation = new Vector3(359f, 170f, 0f);
                    }
                    else
                    {
                        finishPosition = new Vector3(-2.9f, 1.73f, 36.74f);
                        finishRotation = new Vector3(359f, 175.15f, 0f);
                    }
                    endFieldofView = 12f;
                    requirements.camera.nearClipPlane = 10f;
                    break;
                case VIEW_TYPE.PITCHER1:
                    m_movetype = SETMOVE_TYPE.NOW_MOVE;
                    if (m_subPitcherView == 0)
                    {
                        finishPosition = new Vector3(3.0f, 3.2f, 36.74f);
                        finishRotation = new Vector3(3.76f, -174f, 0f);    
                    }
                    else if (m_subPitcherView == 1)
                    {
                        finishPosition = new Vector3(4.5f, 3.2f, 36.74f);
                        finishRotation = new Vector3(3.76f, -169.5f, 0f);
                    }
                    else if (m_subPitcherView == 2)
                    {
                        finishPosition = new Vector3(-5f, 3.2f, 36.74f);
                        finishRotation = new Vector3(3.76f, 170f, 0f);
                    }
                    else
                    {
                        finishPosition = new Vector3(-2.9f, 3.2f, 36.74f);
                        finishRotation = new Vector3(3.76f, 175.15f, 0f);
                    }

                    endFieldofView = 12.0f;
                    requirements.camera.nearClipPlane = 10f;
                    break;

                case VIEW_TYPE.DEFENSE:
                    m_movetype = SETMOVE_TYPE.POS_MOVE;

                    // Starts from the pivot's current pose and tweens to a point offset from the
                    // target, so target_transform must not be null for this shot.
                    startPosition = requirements.pivot.localPosition;
                    startRotation = requirements.pivot.localEulerAngles;
                    finishPosition = target_transform.position + new Vector3(0f, 46.9f, -77.2f);
                    finishRotation = new Vector3(359f, 175.15f, 0f);
                    endFieldofView = 9.0f;
                    requirements.camera.nearClipPlane = 10f;
                    m_bLookAt = true;
                    break;
                // Differs from SetMoveCamera's MOVETARGET: zDistance 30, damp 1, a 20-degree
                // pitch, no near-clip or field-of-view change, and look-at stays off.
                case VIEW_TYPE.MOVETARGET:
                    m_movetype = SETMOVE_TYPE.TARGET_MOVE;
                    relativeHeigth = 20f;
                    zDistance = 30f;
                    dampSpeed = 1f;
                    requirements.pivot.localRotation = Quaternion.Euler(new Vector3(20, 0, 0));
                    break;
            }
#endregion 움직임을 가진카메라2.

            #endregion 움직임을 가진.카메라.

            // The prefab named by m_pospathname must exist under Resources and carry LookPosPath.
            // The pivot later runs the move path with dampSpeed as its duration, and the look
            // object runs the look path with lookSpeed.
            if (m_movetype == SETMOVE_TYPE.PATH_MOVE)
            {
                GameObject pathPrefab = (GameObject)Resources.Load(string.Format("g_camerapath/{0}",m_pospathname));
                LookPosPath lookpath = pathPrefab.GetComponent<LookPosPath>();
                movePath = lookpath.Get_Pathpos(LOOKPATH_TYPE.MOVE);
                lookPath = lookpath.Get_Pathpos(LOOKPATH_TYPE.LOOK);

                // The endpoints are copied from the first and last move points, so the move path
                // needs at least one point.
                startPosition = movePath[0];
                finishPosition = movePath[movePath.Length - 1];


                dampSpeed = lookpath.Get_CameraSpeed(LOOKPATH_TYPE.MOVE);
                lookSpeed = lookpath.Get_CameraSpeed(LOOKPATH_TYPE.LOOK);

                // 0번 인덱스 = 룩오브젝트용 , 1번 인덱스 : 패스용
                goeasetype[1] = lookpath.Get_Goeasetype(LOOKPATH_TYPE.MOVE);
                golooptype[1] = lookpath.Get_Golooptypep(LOOKPATH_TYPE.MOVE);
                goloopcount[1] = lookpath.Get_Goloopcount(LOOKPATH_TYPE.MOVE);
                goeasetype[0] = lookpath.Get_Goeasetype(LOOKPATH_TYPE.LOOK);
                golooptype[0] = lookpath.Get_Golooptypep(LOOKPATH_TYPE.LOOK);
                goloopcount[0] = lookpath.Get_Goloopcount(LOOKPATH_TYPE.LOOK);
            }

          // Applies the shot at once; for NOW_MOVE the pivot is already in place when this method
          // returns.
          ActionCamera();  
        }

        /// <summary>
        /// Changes the followed or looked-at object without touching the current shot or its
        /// tweens.
        /// </summary>
        public void SetTarget(Transform _tran)
        {
            target_transform = _tran;
        }

        #region 팀플,카메라(using tween)
        /// <summary>
        /// Starts the shot that SetViewCamera chose. Modes outside the four cases, such as
        /// TARGET_MOVE, do nothing here and are driven per tick by CameraUpdate1.
        /// </summary>
        private void ActionCamera()
        {
            switch (m_movetype)
            {
                case SETMOVE_TYPE.NOW_MOVE:
                        requirements.pivot.localPosition = finishPosition;
                        requirements.pivot.localRotation = Quaternion.Euler(finishRotation);
                        requirements.camera.fieldOfView = endFieldofView;
                    break;
                case SETMOVE_TYPE.NOW_POS_MOVE:
                    GoTweenConfig gottweenconfig;
                    // Rotation joins the tween only when it differs from startRotation.
                    // SetViewCamera zeroes startRotation and BATTER_HIT sets a non-zero finish, so
                    // that shot tweens both position and rotation.
                    if (startRotation != finishRotation)
                        gottweenconfig = new GoTweenConfig().eulerAngles(finishRotation).position(finishPosition);
                    else
                        gottweenconfig = new GoTweenConfig().position(finishPosition);

                    // Two parallel tweens of the same length: one for the pivot pose, one for the
                    // camera's fieldOfView.
                    currentgotween = Go.to(requirements.pivot, dampSpeed, gottweenconfig);
                    currentgotween1 = Go.to(requirements.camera, dampSpeed, new GoTweenConfig().floatProp("fieldOfView", endFieldofView));
                    break;
                // Snaps to the start pose and the final field of view, then tweens the pivot to
                // the finish pose. For START_1 this starts 22 units up with a 40-degree pitch and
                // descends to height 1.92 while levelling out, over 3 seconds.
                case SETMOVE_TYPE.POS_MOVE:
                        requirements.pivot.localPosition = startPosition;
                        requirements.pivot.localRotation = Quaternion.Euler(startRotation);
                        requirements.camera.fieldOfView = endFieldofView;

                        if (startRotation != finishRotation)
                            gottweenconfig = new GoTweenConfig().eulerAngles(finishRotation).position(finishPosition);
                        else
                            gottweenconfig = new GoTweenConfig().position(finishPosition);

                        currentgotween = Go.to(requirements.pivot, dampSpeed, gottweenconfig);
                    break;
                case SETMOVE_TYPE.PATH_MOVE:
						requirements.camera.fieldOfView = endFieldofView;

                        // 0번 인덱스 = 룩오브젝트, 1번 인덱스 : 패스용
                        GoSpline gspline = new GoSpline(movePath);
                        GoTweenConfig gotwconfig;
                        // A single look point whose x or y is -1000 selects
                        // GoLookAtType.TargetTransform with lookobject; otherwise lookobject is
                        // first placed at the first look point and TargetInitalRotation is used
                        // instead.
                        if (lookPath.Length == 1 && (lookPath[0].x == -1000f || lookPath[0].y == -1000f))
                            gotwconfig = new GoTweenConfig().setIterations(goloopcount[1], golooptype[1]).positionPath(gspline, false, GoLookAtType.TargetTransform, lookobject.transform).setEaseType(goeasetype[1]);
                        else
                        {
                        lookobject.transform.position = lookPath[0];
                        gotwconfig = new GoTweenConfig().setIterations(goloopcount[1], golooptype[1]).positionPath(gspline, false, GoLookAtType.TargetInitalRotation, lookobject.transform).setEaseType(goeasetype[1]);   
                        }

                        
                        currentgotween = Go.to(requirements.pivot, dampSpeed, gotwconfig);

                        // With two or more look points, the look object travels its own spline
                        // over lookSpeed seconds, so the pivot's aim moves apart from its
                        // position; with a single point the look object is simply placed there.
                        if (lookPath.Length > 1)
                        {
                            gspline = new GoSpline(lookPath);
                            gotwconfig = new GoTweenConfig().setIterations(goloopcount[0], golooptype[0]).positionPath(gspline, false, GoLookAtType.Forward).setEaseType(goeasetype[0]);

                            lookgotween = Go.to(lookobject.transform, lookSpeed, gotwconfig);
                        }
                        else
                        {
                            lookobject.transform.position = lookPath[0];
                        }
                    break;
            }
        }

#endregion 스위치로 카메라

        public bool Get_isShakeCamera()
        {
            return m_iscamerashake;
        }

        /// <summary>
        /// Starting a shake captures the shake transform's current local position as the rest
        /// point, and stopping restores it; a call with true while a shake is already running
        /// recaptures the displaced position as the new rest point.
        /// </summary>
        public void Set_ShakeCamera(bool _isActive,float _movex = 0.01f,float _movey = 0.04f,float _usetime = 0.3f)
        {
            m_iscamerashake = _isActive;
            m_cameraMoveGapx = _movex;
            m_cameraMoveGapy = _movey;
            m_camerashake_timeMax = _usetime;

            if (!m_iscamerashake)
            {
                requirements.shake.localPosition = m_camerabasicpos;
            }
            else
                m_camerabasicpos = requirements.shake.localPosition;
        }

        /// <summary>
        /// 카메라 흔들기
        /// </summary>
        void Update_ShakeCamera()
        {
            if (m_iscamerashake)
            {
                // Every m_camerashake_IdleMax seconds (0.03 by default) the shake transform jumps
                // to a new random offset from its rest point, within ±0.01 on x and ±0.04 on y
                // with the defaults.
                m_camerashake_timeIdle += Time.deltaTime;
                if (m_camerashake_timeIdle > m_camerashake_IdleMax)
                {
                    m_camerashake_timeIdle = 0f;
                    requirements.shake.localPosition = m_camerabasicpos + new Vector3(Random.Range(-m_cameraMoveGapx, m_cameraMoveGapx), Random.Range(-m_cameraMoveGapy, m_cameraMoveGapy), 0f);
                }

                // After m_camerashake_timeMax seconds the shake stops itself and restores the rest
                // point; this also resets the length and range to the defaults for the next start.
                m_camerashake_time += Time.deltaTime;
                if (m_camerashake_time > m_camerashake_timeMax)
                {
                    m_camerashake_time = 0f;
                    Set_ShakeCamera(false, 0.01f, 0.04f, 0.3f);
                }
            }
        }

        /// <summary>
        /// CameraUpdate runs before CameraUpdate1, so the offset is placed against the pivot pose
        /// from before this tick's follow step.
        /// </summary>
        void Update()
        {
            
            if (!useFixedUpdate)
            {
                CameraUpdate();

                CameraUpdate1();
            }


            // Shake runs once per frame whatever useFixedUpdate says.
            Update_ShakeCamera();
        }
        void FixedUpdate()
        {
            if (useFixedUpdate)
            {
                CameraUpdate();

                CameraUpdate1();
            }
        }
        

        /// <summary>
        /// Per-tick follow and look-at. Each follow mode moves the pivot by Time.deltaTime *
        /// dampSpeed of the remaining gap, so it slows as it nears the goal. With MOVETARGET
        /// (height 20, distance 36, damp 2) and a target at (0, 0, 10), the goal is (0, 20, -26),
        /// and at 0.02 s per frame the pivot covers 4% of the gap each frame.
        /// </summary>
        void CameraUpdate1()
        {
            if (target_transform == null)
                return;

            if (m_movetype == SETMOVE_TYPE.TARGET_MOVE)
            {
                Vector3 targetPos = target_transform.position + new Vector3(0f, relativeHeigth,-zDistance);
                requirements.pivot.position = Vector3.Lerp(requirements.pivot.position, targetPos, Time.deltaTime * dampSpeed);
            }
            else if (m_movetype == SETMOVE_TYPE.TARGET_MOVE_OPP)
            {
                Vector3 targetPos = target_transform.position + new Vector3(0f, relativeHeigth, zDistance);
                requirements.pivot.position = Vector3.Lerp(requirements.pivot.position, targetPos, Time.deltaTime * dampSpeed);
            }
            else if( m_movetype == SETMOVE_TYPE.TARGET_LOOKAT )
            {
                // Uses the targetPos field, the fixed point set by MOVETARGET_DEFENCE, rather than
                // the target's position.
                requirements.pivot.position = Vector3.Lerp(requirements.pivot.position, targetPos, Time.deltaTime * dampSpeed);
            }
            
			// The look point is itself smoothed by lookAtDampSpeed, so the aim trails a moving
			// target instead of snapping onto it; m_LookAtVector shifts the aim off the target.
			if( m_bLookAt )
			{
                m_lookAtPos_target = target_transform.position + m_LookAtVector;
				m_lookAtPos = Vector3.Lerp( m_lookAtPos, m_lookAtPos_target,Time.deltaTime * lookAtDampSpeed );
				requirements.pivot.LookAt( m_lookAtPos );
			}
            
        }

        #region 홈런팀플카메라
        /// <summary>
        /// 홈런 카메라 번수 세팅.
        /// </summary>
        public void HrSetCamera(float _fieldOfView,float _zDistance ,Vector3 _Vector3)
        {
            requirements.camera.fieldOfView = _fieldOfView;
            zDistance = _zDistance;
            requirements.pivot.localPosition = _Vector3;
        }
        #endregion 홈런팀플카메라

        /// <summary>
        /// 팀플 카메라 세팅 변수 값들
        /// </summary>
        public void SetCamera_MoveOption(float _fieldOfView, float _zDistance, float _relationHei, Vector3 _Vector3,bool _blookAt = false)
        {
            requirements.camera.fieldOfView = _fieldOfView;
            zDistance = _zDistance;
            relativeHeigth = _relationHei;
            requirements.pivot.localPosition = _Vector3;
            m_bLookAt = _blookAt;
        }

#region 투수카메라 남여 선회 구분.
        /// <summary>
        /// Maps the hand codes to m_subPitcherView: pitcher hand 1 gives 0 with batter hand 1 and 1
        /// otherwise; any other pitcher hand gives 2 with batter hand 1 and 3 otherwise.
        /// </summary>
        public void SetPitCameraSubSetting()
        {
            int nBatHand = baseBallManager.CBATTER().m_nHand;
            int nPitHand = baseBallManager.CPITCHER().m_nHand;

            if (nPitHand == 1)
            {
                m_subPitcherView = (nBatHand == 1) ? 0 : 1;
            }
            else
            {
                m_subPitcherView = (nBatHand == 1) ? 2 : 3;
            }
        }
#endregion

        #region 이벤트 카메라 연출

        /// <summary>
        /// 연출 카메라 초기화
        /// </summary>
        public void ResetEvent_Camera()
        {
            settings.zoom.zoomValue = 0;
            _currentZoomAmount = 0;
            m_offset_bLookAt = false;
            requirements.offset2.transform.LookAt(new Vector3(0, 0, 0));
            m_offset_roration = Quaternion.Euler(Vector3.zero);

            requirements.offset.transform.localPosition = Vector3.zero;
            requirements.offset.transform.localRotation = Quaternion.Euler(Vector3.zero);
            m_zoomTime = 0f;
        }

        /// <summary>
        /// Starts one stage of an event shot. Indices 0 to 3 aim the offset through offset2 and set
        /// a zoom goal and a duration; when that duration passes, CameraUpdate calls index 100,
        /// which eases zoom and rotation back to zero over 2 seconds and then ends easing. Index
        /// 101 clears the goals but leaves m_offset_bLookAt as it was.
        /// </summary>
        public void SetEvent_Camera(int index,int _defenderIndex)
        {
            m_eventCamera_type = index;
            m_curZoomTime = 0f;
            m_eventCamera_pretimeScale = Time.timeScale;
            m_eventCamera_lookAtDampSpeed = 4f;
            switch ( index )
            {
                case 0:     // 타자의 배팅 쳤을때
                    m_offset_bLookAt = true;
                    requirements.offset2.transform.localPosition = Vector3.zero;
                    // offset2 sits at the rig's local origin and is aimed at a fixed world point;
                    // its resulting local rotation becomes the goal the offset eases to, at rate
                    // 10 for this shot.
                    requirements.offset2.transform.LookAt(new Vector3(0, 1.1f, 0.45f));
                    m_offset_roration = requirements.offset2.transform.localRotation;

                    settings.zoom.zoomValue = 3f;
                    settings.zoom.zoomRate = 10f;
                    m_eventCamera_lookAtDampSpeed = 10f;
                    m_zoomTime = 5f;
                    break;
                case 1:     // 타자의 배팅 쳤을때
                    m_offset_bLookAt = true;
                    requirements.offset2.transform.localPosition = Vector3.zero;
                    requirements.offset2.transform.LookAt(new Vector3(0, 1.2f, 18.4f));
                    m_offset_roration = requirements.offset2.transform.localRotation;

                    settings.zoom.zoomValue = 15f;
                    settings.zoom.zoomRate = 15f;
                    m_zoomTime = 2f;
                    break;
                case 2:     // 타자의 배팅 쳤을때
                    m_offset_bLookAt = true;
                    requirements.offset2.transform.localPosition = Vector3.zero;
                    // Aims at the chosen defender 1.2 units above its position, and sets
                    // Time.timeScale to Util.Utility.G_GetFloat of the match's basic game speed
                    // minus 0.5.
                    requirements.offset2.transform.LookAt(baseBallManager.CDEFENDER(_defenderIndex).m_transform.position + new Vector3(0, 1.2f, 0f));
                    m_offset_roration = requirements.offset2.transform.localRotation;

                    settings.zoom.zoomValue = 15f;
                    settings.zoom.zoomRate = 15f;
                    m_zoomTime = 2f;
                    Time.timeScale = Util.Utility.G_GetFloat(MatchManager.GetInstance().m_BasicGameSpeed) - 0.5f;
                    break;
                case 3:
                    m_offset_bLookAt = true;
                    requirements.offset2.transform.localPosition = Vector3.zero;
                    requirements.offset2.transform.LookAt(new Vector3(0, 1.1f, 0.45f));
                    m_offset_roration = requirements.offset2.transform.localRotation;

                    settings.zoom.zoomValue = 1f;
                    settings.zoom.zoomRate = 25f;
                    // A near-zero damp rate keeps the offset rotation almost still for the 3
                    // seconds while the zoom goes to 1 at rate 25.
                    m_eventCamera_lookAtDampSpeed = 0.001f;
                    m_zoomTime = 3f;
                    break;
                // Return stage: the zoom goal goes back to zero and the rotation goal to identity.
                // Easing stays on for 2 more seconds, after which CameraUpdate switches it off,
                // since this type is not below 100.
                case 100:
                    m_offset_bLookAt = true;
                    settings.zoom.zoomValue = 0f;
                    requirements.offset2.transform.LookAt(new Vector3(0, 0, 0));
                    m_offset_roration = Quaternion.Euler(Vector3.zero);
                    m_zoomTime = 2f;
                    Time.timeScale = m_eventCamera_pretimeScale;
                    break;
                case 101:
                    settings.zoom.zoomValue = 0f;
                    m_offset_roration = Quaternion.Euler(Vector3.zero);
                    m_zoomTime = 2f;
                    break;
            }
        }
        /// <summary>
        /// Unclamped linear interpolation: lerp(0.25, 2, 10) gives 2 + 0.25 * 8 = 4, and t outside
        /// 0 to 1 extrapolates.
        /// </summary>
        float lerp(float t, float a, float b)
        {
            return a + t * (b - a);
        }

        /// <summary>
        /// Per-tick zoom and event step: zoom amount first, then offset placement, then the offset
        /// rotation ease and the stage timer.
        /// </summary>
        void CameraUpdate()
        {
            CalculateCameraZoom();

            CalculateCameraUpdates();

            if (m_offset_bLookAt)
            {
                requirements.offset.transform.localRotation = Quaternion.Lerp(requirements.offset.transform.localRotation, m_offset_roration, Time.deltaTime * m_eventCamera_lookAtDampSpeed);

                m_curZoomTime += Time.deltaTime;

                // A stage below 100 moves on to the return stage, and a return stage ends easing.
                // For example, shot 1 lasts 2 s and its return 2 s more, so easing stops about 4 s
                // after the shot starts.
                if (m_curZoomTime > m_zoomTime)
                {
                    if (m_eventCamera_type < 100)
                        SetEvent_Camera(100, 0);
                    else
                        m_offset_bLookAt = false;
                }
            }
        }

        /// <summary>
        /// Moves _currentZoomAmount in two steps: mouse-wheel input (as ±1 or the raw axis,
        /// depending on constZoomRate) scaled by zoomRate, then a fixed-rate step toward
        /// settings.zoom.zoomValue. With zoomValue 15, rate 15 and 0.02 s frames, the amount grows
        /// by 0.3 per frame and reaches 15 after 50 frames, about 1 s.
        /// </summary>
        void CalculateCameraZoom()
        {
            float zoomTime = 0;
            int zoomAmount = 1;

            float zoom = Input.GetAxis("Mouse ScrollWheel");

            if (zoom != 0)
            {
                changeInCamera = true;
                if (settings.zoom.constZoomRate)
                {
                    if (zoom != 0)
                    {
                        if (zoom > 0)
                            zoomTime = 1;
                        else
                            zoomTime = -1;
                    }
                }
                else
                    zoomTime = zoom;
                _currentZoomAmount += zoomTime * settings.zoom.zoomRate * zoomAmount * Time.deltaTime;
            }
            // This pull toward zoomValue runs every tick, so wheel zoom is drawn back to the goal
            // at zoomRate and holds only while scrolling outpaces it.
            if (settings.zoom.zoomValue != _currentZoomAmount)
            {
                bool bZoomIncreasing = (settings.zoom.zoomValue > _currentZoomAmount) ? true : false;

                changeInCamera = true;
                if (settings.zoom.zoomValue > _currentZoomAmount)
                    zoomTime = 1;
                else
                    zoomTime = -1;
                _currentZoomAmount += zoomTime * settings.zoom.zoomRate * zoomAmount * Time.deltaTime;

                // Clamps overshoot on the side the amount was moving toward, so it lands exactly
                // on zoomValue instead of oscillating around it.
                if (bZoomIncreasing == false)
                {
                    if (_currentZoomAmount < settings.zoom.zoomValue)
                    {
                        _currentZoomAmount = settings.zoom.zoomValue;
                    }
                }
                else
                {
                    if (_currentZoomAmount > settings.zoom.zoomValue)
                    {
                        _currentZoomAmount = settings.zoom.zoomValue;
                    }
                }
            }
        }


        /// <summary>
        /// Both rotation inputs are zero, so the stored rotation does not change; the method also
        /// sets Screen.lockCursor to false.
        /// </summary>
        void CalculateCameraRotation()
        {
                float verticalRotation = 0;
                float horizontalRotation = 0;
                
                Screen.lockCursor = false;
                _currentCameraRotation.y += horizontalRotation * settings.rotation.cameraRotationRate.y * Time.deltaTime;
                _currentCameraRotation.x += verticalRotation * settings.rotation.cameraRotationRate.x * Time.deltaTime;
            
        }

        void CalculateCameraMovement()
        {
        }

        /// <summary>
        /// Runs only when changeInCamera is set. It clamps zoom to [minZoom, maxZoom], first
        /// raising maxZoom to minZoom + 1 if the bounds are inverted, clamps pitch to ±89, then
        /// places the offset zoom units along the pivot's forward axis. A pivot at (0, 10, -30)
        /// facing +z with zoom 15 puts the offset at (0, 10, -15).
        /// </summary>
        void CalculateCameraUpdates()
        {
            if (changeInCamera == false)
            {
                return;
            }
            if (settings.zoom.maxZoom < settings.zoom.minZoom)
            {
                settings.zoom.maxZoom = (settings.zoom.minZoom + 1);
            }
            if (_currentZoomAmount < settings.zoom.minZoom)
            {
                _currentZoomAmount = settings.zoom.minZoom;
            }
            if (_currentZoomAmount > settings.zoom.maxZoom)
            {
                _currentZoomAmount = settings.zoom.maxZoom;
            }

            if (_currentCameraRotation.x > MAXROTATIONXAXIS)
            {
                _currentCameraRotation.x = MAXROTATIONXAXIS;
            }
            else if (_currentCameraRotation.x < MINROTATIONXAXIS)
            {
                _currentCameraRotation.x = MINROTATIONXAXIS;
            }


            // Forward is taken in world space from the pivot, so a negative zoom amount places the
            // offset behind the pivot.
            Vector3 pivotForward = requirements.pivot.transform.TransformDirection(Vector3.forward);
            requirements.offset.position = pivotForward * _currentZoomAmount + requirements.pivot.position;

            
            changeInCamera = false;
        }

        #endregion 이벤트 카메라 연출
        /// <summary>
        /// Returns the rig's Camera, so other code reads the same object this class changes.
        /// </summary>
        public Camera GetCamera()
        {
            return requirements.camera;
        }
        /// <summary>
        /// Returns the pivot that all shot setters and follow modes move.
        /// </summary>
        public Transform GetTransform()
        {
            return requirements.pivot;
        }
    }
}
