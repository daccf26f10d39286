/*
 * Draws the strike zone outline every frame while visible, follows the pitched ball with a marker
 * on the zone plane, and forwards power-zone updates to PowerZone and BallZoneInfo. Start builds
 * the mesh, runs PowerZone.Init and hides the power zone. Update returns early when m_bVisible is
 * false, so SetVisible controls both the drawing and the marker logic. Set_point and Del_point arm
 * and disarm the marker, and Update shows it once a pitched ball is between z 13 and 0.45.
 */
using UnityEngine;
using Data_Base;

public class StrikeZone : MonoBehaviour {

	public GameObject[] Point;
	public GameObject ScalePoint;
	public PowerZone m_PowerZone = null;
	public BallZoneInfo m_BallZone = null;
    public bool m_bVisible = false;

	public GameObject PowerZoneEff;
	
	private bool bScalepoint;
	
	/////////////////////////////////////////////////////////////////////
	private Mesh mesh;
	private Material mat;
	private Vector3[] newVertices;
	
	
	/////////////////////////////////////////////////////////////////////
	
	private Mesh mesh1;
	private Material mat1;
	private Vector3[] newVertices1;

	/////////////////////////////////////////////////////////////////////
	private Vector3 m_ball_pos;
	public GameObject m_ball_tween_pos;
	/// <summary>
	/// Either tutorial branch sets this flag, so at most one of the two popups fires per instance.
	/// </summary>
	bool bTutorial = false; // 튜토리얼 중복호출

/////////////////////////////////////////////////////////////////////
// function	: Start
// param	: none
// return	: none
/////////////////////////////////////////////////////////////////////
	void Start () {
		// Uses the same position and 0.8 square as PowerZone.Init.
		transform.position = new Vector3( -0.4f, 0.27f, 0.45f );

		mat = new Material(Shader.Find("Self-Illumin/VertexLit"));
		mat.color = new Color(1, 1, 1);
		
		//Vertices
		newVertices = new Vector3[4];
		
		newVertices[0] = new Vector3((0),(0),0);
		newVertices[1] = new Vector3((0),(0.8f),0);
		newVertices[2] = new Vector3((0.8f),(0.8f),0);
		newVertices[3] = new Vector3((0.8f),(0),0);
		
		//indices	
		int[] newIndices = {
			0,1,2,3,0
		};
		mesh = new Mesh();
		mesh.vertices = newVertices;
		mesh.normals = newVertices;
		mesh.uv = new Vector2[] {   Vector2.one,
									Vector2.one,
									Vector2.one,
									Vector2.one
		};
		
		mesh.SetIndices(newIndices, MeshTopology.LineStrip, 0);
		mesh.RecalculateBounds();

		Point[0].SetActive( false );
		bScalepoint = false;
		ScalePoint.SetActive( false );

		// PowerZone.Init must run before the power zone's Update draws its mesh.
		m_PowerZone.Init();
		PowerZone_Visible( false );

		m_bVisible = false;
	}
	
/////////////////////////////////////////////////////////////////////
// function	: Update
// param	: none
// return	: none
/////////////////////////////////////////////////////////////////////
	void Update () {
        if (m_bVisible == false)
        {
            return;
        }


		//Draw 
		Graphics.DrawMesh(mesh, transform.localToWorldMatrix, mat, 0);

		m_ball_pos = baseBallManager.CBALL().m_transform.position;
		
		// The marker is armed only through Set_point, whose arguments are ignored.
		if( bScalepoint && ScalePoint.activeSelf == false && baseBallManager.CBALL().get_BallType() == BALL_TYPE.PITCHING && m_ball_pos.z < 13.0f && m_ball_pos.z > 0.45f )
		{
			ScalePoint.SetActive( true );
		}

		if( ScalePoint.activeSelf == true && baseBallManager.CBALL().get_BallType() == BALL_TYPE.PITCHING )
		{
			if( m_ball_pos.z < 13.0f && m_ball_pos.z > 0.45f ) // ボールが投げられている
			{
				ScalePoint.transform.position = new Vector3( m_ball_pos.x, m_ball_pos.y, 0.45f );

				// The marker shrinks as the ball nears the zone plane: z 12 gives 0.1, z 6 gives
				// 0.058, and z 0.45 gives about 0.019.
				float scalefix = 0.1f - (12.0f - m_ball_pos.z) * 0.007f;

				ScalePoint.transform.localScale = new Vector3( scalefix, scalefix, scalefix );
			}
			else if( m_ball_pos.z <= 0.45f ) // ボールがストライクゾーンに達した
			{
				// At the zone, the marker uses the ball's distance x and y raised by 0.67 instead
				// of the ball's live position.
				ScalePoint.transform.position = new Vector3( baseBallManager.CBALL().distance.x, baseBallManager.CBALL().distance.y+0.67f, 0.45f );
				
				// 튜토리얼일 경우에는 ボール位置を fix (the single game's step; the home-run derby has its own)
				if( bTutorial == false
				   && GameManager.MatchManager.GetInstance().matchInfo.type != EnumList.MATCH_TYPE.HOMERUN_BATTLE
				   && GameManager.MatchManager.GetInstance().Match_isMyAttack() == true
				   && Util.TutorialMgr.GetInstance().IsTutorial(EnumList.eTUTORIAL.GAME_SINGLE_2) == false )
				{
					// Both tutorial branches move the ball to (0, 0.57, 1.0) and pause the
					// pitching tween, so the popup appears with the ball held in place.
					Util.TutorialMgr.GetInstance().ShowTutorialPop( EnumList.eTUTORIAL.GAME_SINGLE_2, 0 );
					
					float ball_z = 1.0f;
					
					baseBallManager.CBALL().m_transform.position = new Vector3( 0.0f, 0.57f, ball_z );
					baseBallManager.CBALL().pitchingTween.pause();
					bTutorial = true;
				}
				else if( bTutorial == false
				        && Director.MenuDirector.GetInstance().m_bTutorial == true
				        && GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.CARDBATTLE
				        && CB_Manager.GetInstance().m_isJoinGame == true )
				{
					Database.GetInstance().m_stTutorial.bTutorialData[23] = false;
					Util.TutorialMgr.GetInstance().ShowTutorialPop( EnumList.eTUTORIAL.GAME_SINGLE_2_1, 0 );
					
					float ball_z = 1.0f;
					baseBallManager.CBALL().m_transform.position = new Vector3( 0.0f, 0.57f, ball_z );
					baseBallManager.CBALL().pitchingTween.pause();
					bTutorial = true;
				}
			}
		}

		// 블록 업데이트
		if( baseBallManager.CBALL().get_BallType() == BALL_TYPE.PITCHING 
		   && baseBallManager.CDEFENDER(1).gameObject.activeSelf == true )
		{
			// Defender 1's catching position follows the tween object's local x and y on every
			// pitching frame while that defender is active.
			baseBallManager.CDEFENDER(1).SetCatchingPos( new Vector3( m_ball_tween_pos.transform.localPosition.x, m_ball_tween_pos.transform.localPosition.y, 0.0f ) );
		}
	}
	
    public void SetVisible( bool _flag )
    {
        m_bVisible = _flag;
        // The flag and the active state are set together, and Update checks the flag.
        this.gameObject.SetActive( _flag );
    }

    public void Set_point(int index, Vector3 pos)
	{
		bScalepoint = true;
	}
	
	public void Del_point(int index)
	{
		bScalepoint = false;
		ScalePoint.SetActive( false );
	}

/////////////////////////////////////////////////////////////////////
// function	: PowerZone_Scale
// return	: none
/////////////////////////////////////////////////////////////////////
	public void PowerZone_Scale( bool _power, float index, int hittZone )
	{
		// 강공 : 1~1.5
		if( m_PowerZone.gameObject.activeSelf == true )
		{
			// Runs only while the power zone object is active, and the effect shows only when
			// _power is true.
			m_PowerZone.PowerZone_Scale( index, hittZone );
			m_BallZone.setZone( _power, hittZone );

			PowerZoneEff.SetActive( _power );
		}
	}

/////////////////////////////////////////////////////////////////////
// function	: PowerZone_Visible
// return	: none
/////////////////////////////////////////////////////////////////////
	public void PowerZone_Visible( bool _flag )
	{
		m_PowerZone.gameObject.SetActive( _flag );
		m_BallZone.gameObject.SetActive( _flag );

		// Showing the power zone does not re-enable the effect; PowerZone_Scale turns it on.
		if( _flag == false )
		{
			PowerZoneEff.SetActive( false );
		}
	}
}
