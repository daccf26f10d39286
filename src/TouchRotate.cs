/*
 * Swaps two panels between the batter and pitcher spots with GoKit tweens along curved paths. Init
 * builds one tween config for each direction. Each CallBack sends both panels along their next
 * path at once and raises the panel headed for the batter spot above the other. Calls made while a
 * swap is running are ignored until a tween's completion clears the move flag.
 */
using UnityEngine;

public class TouchRotate : MonoBehaviour
{
    enum State
    {
        Home = 0,
        Away
        ,Max
    }

    /// <summary>
    /// Index 0 moves from the batter spot to the pitcher spot and shrinks to 0.85; index 1 moves
    /// back and returns to scale 1.
    /// </summary>
    GoTweenConfig[] m_gtChange;

    /// <summary>
    /// For each panel, the config it runs on the next CallBack; the two entries always differ,
    /// starting at 0 for the home panel and 1 for the away panel.
    /// </summary>
    int[] m_eStaet;

    GameObject[] m_gObject;
    UIPanel[] m_upObject;

    float m_fMoveTime = 0.5f;

    bool m_bMove;

    int m_iBasicDepth = 5;

	// Use this for initialization
	void Start ()
    {
        
	}
	
	// Update is called once per frame
	void Update ()
    {
	}

    public void Init( GameObject _gHome , GameObject _gAway )
    {
        m_gtChange = new GoTweenConfig[ 2 ];

        m_upObject = new UIPanel[ 2 ];
        m_upObject[ 0 ] = _gHome.GetComponent<UIPanel>();
        m_upObject[ 1 ] = _gAway.GetComponent<UIPanel>();

        m_gObject = new GameObject[2];
        m_gObject[ 0 ] = _gHome;
        m_gObject[ 1 ] = _gAway;

        m_eStaet = new int[2];
        m_eStaet[ ( int )State.Home ] = ( int )State.Home;
        m_eStaet[ ( int )State.Away ] = ( int )State.Away;

        // 포지션
        Vector3[] vPos = new Vector3[ 3 ];
        vPos[ 0 ] = new Vector3( 88.0f, -60.0f , 200.0f ); // 타자 기본 포지션
        vPos[ 1 ] = new Vector3( 120.0f , -41.0f , 350.0f ); // 중간 지점
        vPos[ 2 ] = new Vector3( 245.0f , -41.0f , 200.0f ); // 투수 기본 포지션
        GoSpline gsPath = new GoSpline( vPos );
        PositionPathTweenProperty pptPath = new PositionPathTweenProperty( gsPath, false , true , GoLookAtType.None );
        m_gtChange[ ( int )( State.Home ) ] = new GoTweenConfig();
        m_gtChange[ ( int )( State.Home ) ].tweenProperties.Add( pptPath );
        m_gtChange[ ( int )( State.Home ) ].scale( new Vector3( 0.85f , 0.85f , 0.85f ) );
        m_gtChange[ ( int )( State.Home ) ].onComplete( MoveEnd );

        vPos[ 0 ] = new Vector3( 245.0f, -41.0f , 200.0f ); // 투수 기본 포지션
        vPos[ 1 ] = new Vector3( 200.0f , -80.0f , 50.0f ); // 중간 지점
        vPos[ 2 ] = new Vector3( 88.0f , -60.0f , 200.0f ); // 타자 기본 포지션
        gsPath = new GoSpline( vPos );
        pptPath = new PositionPathTweenProperty( gsPath, false , true , GoLookAtType.None );

        m_gtChange[ ( int )( State.Away ) ] = new GoTweenConfig();
        m_gtChange[ ( int )( State.Away ) ].tweenProperties.Add( pptPath );
        m_gtChange[ ( int )( State.Away ) ].scale( new Vector3( 1.0f , 1.0f , 1.0f ) );
        m_gtChange[ ( int )( State.Away ) ].onComplete( MoveEnd );    
    }

    /// <summary>
    /// Each panel's depth is its config index plus 5, taken before toggling, so the panel heading
    /// to the batter spot gets 6 and draws above the one heading to the pitcher spot at 5. On the
    /// first call home takes config 0 and away takes config 1; the next call reverses them.
    /// </summary>
    public void CallBack()
    {
        if( m_bMove )
            return;

        Go.to( m_gObject[ ( int )State.Home ].transform , m_fMoveTime , m_gtChange[ m_eStaet[ ( int )State.Home ] ] );
        m_upObject[ ( int ) State.Home ].depth = m_eStaet[( int )State.Home] + m_iBasicDepth;
        m_eStaet[ ( int )State.Home ] += 1;
        m_eStaet[ ( int )State.Home ] %= ( int )State.Max;

        Go.to( m_gObject[ ( int )State.Away ].transform , m_fMoveTime , m_gtChange[ m_eStaet[ ( int )State.Away ] ] );
        m_upObject[ ( int )State.Away ].depth = m_eStaet[ ( int )State.Away ] + m_iBasicDepth;
        m_eStaet[ ( int )State.Away ] += 1;
        m_eStaet[ ( int )State.Away ] %= ( int )State.Max;

        m_bMove = true;
    }

    /// <summary>
    /// Both tweens run 0.5 seconds, and whichever finishes first clears the flag.
    /// </summary>
    public void MoveEnd( AbstractGoTween onComplete )
    {
        m_bMove = false;
    }
}
