/*
 * Turns a row of logo objects under an NGUI panel into an endless carousel. Init lays the objects
 * out left to right at a fixed spacing, sizes the panel's clip region to the item count and places
 * the arrow objects beside it. Each frame Update snaps the panel's clip offset to the nearest unit
 * and, for each unit scrolled, moves the leftmost or rightmost object to the other end so the row
 * wraps. It then scales, layers and fades every object by its distance from the clip center. The
 * arrow callbacks step the centered index with wraparound and send OnClick to the neighbour.
 */
using UnityEngine;

public class SelectTeamScroll : MonoBehaviour
{
    const float m_fMulScale = 0.8f;
    const float m_fBaseScale = 0.8f;
    const float m_fMulDepth = 3.0f;
    const float m_fMulAlpha = 1.0f;

    UIPanel m_upScrollPanel;
    /// <summary>
    /// Clip offset, in whole units, at which the row was last wrapped; starts at 0.
    /// </summary>
    float m_vLastOffsetX;

    Transform[] m_tObjects;
    UITexture[] m_utObjects;
    int m_iMaxGameObject;
    /// <summary>
    /// Indices in m_tObjects of the objects currently at the left and right ends of the row; they
    /// start at 0 and at the last index because Init places the objects in array order.
    /// </summary>
    int m_iLeftIdx;
    Vector3 m_vLeftPos;
    int m_iRightIdx;
    Vector3 m_vRightPos;

    int m_iWidth; // 한 유닛당 가로길이
    int m_iHalfWidth; // 절반 가로길이 ( 패널 중앙 계산용 )
    int m_iHalfPanelWidth; // 패널 절반 길이

    float m_fDiviMulScale; // 1차 함수 구하기용
    float m_fDiviMulDepth;
    float m_fBaseDepth;
    float m_fDiviMulAlpha; // 알파용

    public void Init( GameObject[] _gObjects , UIPanel _upPanel , int _iWidth , int _iHeight , UISprite[] _usBG  = null , string _sCenterBG = null , string _sNormalBG = null , GameObject[] _gArrow = null )
    {
        m_iWidth = _iWidth;
        m_iHalfWidth = (int)( m_iWidth * 0.5f );
        m_iMaxGameObject = _gObjects.Length;
        int iHalfPanel = 0;
        // iHalfPanel holds the full clip width: five units for seven or more objects, three for
        // four to six, two otherwise; e.g. 8 objects of width 70 give 350, so m_iHalfPanelWidth is
        // 175.
        if( m_iMaxGameObject >= 7 )
            iHalfPanel = _iWidth * 5;
        else if( m_iMaxGameObject >= 4 )
            iHalfPanel = _iWidth * 3;
        else
            iHalfPanel = _iWidth * 2;

        m_iHalfPanelWidth = iHalfPanel / 2;

        // Slopes of the linear falloffs used in Update: scale and alpha each fall by 0.8, and
        // depth by 3, across the distance m_iHalfPanelWidth.
        m_fDiviMulScale = m_fMulScale / m_iHalfPanelWidth;
        m_fDiviMulAlpha = ( 1.0f / m_iHalfPanelWidth ) * m_fMulScale; 

        m_fDiviMulDepth = m_fMulDepth / m_iHalfPanelWidth;

        m_tObjects = new Transform[ m_iMaxGameObject ];
        m_utObjects = new UITexture[ m_iMaxGameObject ];

        m_iLeftIdx = 0;
        m_iRightIdx = m_iMaxGameObject - 1;

        m_upScrollPanel = _upPanel;

        // The clip region is centered on the panel and is 1.8 times the item height tall.
        m_upScrollPanel.baseClipRegion = new Vector4( 0 , 0 , iHalfPanel , _iHeight * 1.8f );

        if( _gArrow != null )
        {
            Vector3 vPanelPos = m_upScrollPanel.transform.localPosition;

            // The arrow array needs at least two entries; the arrows sit 20 units beyond each clip
            // edge, at the panel's height.
            _gArrow[ 0 ].transform.localPosition = new Vector3( vPanelPos.x - m_iHalfPanelWidth - 20 , vPanelPos.y , vPanelPos.z );
            _gArrow[ 1 ].transform.localPosition = new Vector3( vPanelPos.x + m_iHalfPanelWidth + 20 , vPanelPos.y , vPanelPos.z );
        }

        // Integer division sets the start: 8 objects of width 70 run from -280 to 210, while an
        // odd count such as 5 runs evenly from -140 to 140.
        int iStartX = -1 * ( m_iMaxGameObject / 2 * _iWidth );

        for( int i=0 ; i<m_iMaxGameObject ; ++i )
        {
            m_tObjects[ i ] = _gObjects[ i ].transform;
            m_tObjects[ i ].localPosition = new Vector3( iStartX + ( _iWidth * i ) , 0 , 0 );
            m_utObjects[ i ] = _gObjects[ i ].GetComponent<UITexture>();
        }
        // The first texture's depth is the base for every depth computed in Update.
        m_fBaseDepth = m_utObjects[0].depth;
    }

	// Update is called once per frame
	void Update () 
    {
        // Does nothing until Init has supplied a panel.
        if( m_upScrollPanel != null )
        {
            float fPanelOffsetX = m_upScrollPanel.clipOffset.x;
            // The C# remainder keeps the sign of the offset, so both branches round to the nearest
            // multiple of m_iWidth: with width 70, offset 100 snaps to 70, 110 to 140 and -110 to
            // -140.
            int iValue = (int)m_upScrollPanel.clipOffset.x % m_iWidth;
            int iCount = 0;
            int iDiviX = 0;
            if( iValue != 0 )
            {
                iCount = (int)m_upScrollPanel.clipOffset.x / m_iWidth;
                if( iValue > 0 )
                {
                    if( iValue > m_iWidth * 0.5f )
                        fPanelOffsetX = ( iCount + 1 ) * m_iWidth;
                    else
                        fPanelOffsetX = ( iCount + 0 ) * m_iWidth;
                }
                else
                {
                    if( iValue < ( m_iWidth * 0.5f * -1 ) )
                        fPanelOffsetX = ( iCount - 1 ) * m_iWidth;
                    else
                        fPanelOffsetX = ( iCount + 0 ) * m_iWidth;
                }
            }

            // Whole units scrolled since the last wrap; a positive count moves the leftmost object
            // past the right end once per unit, a negative count moves the rightmost object past
            // the left end, and the sound plays once for each frame in which this happens.
            iDiviX = (int)( fPanelOffsetX - m_vLastOffsetX ) / m_iWidth;
            if( iDiviX >= 1 )
            {
                Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_20 );
                // Records the snapped offset so the same movement is not counted again on the next
                // frame.
                m_vLastOffsetX = (int)( fPanelOffsetX / m_iWidth ) * m_iWidth;
                for( int i=0 ; i<iDiviX ; ++i )
                {
                    m_vRightPos = m_tObjects[ m_iRightIdx ].localPosition;
                    m_vRightPos.x += m_iWidth;
                    // The object is placed one unit to the right of the current rightmost object,
                    // becomes the new right end, and the left index then advances with wraparound.
                    m_tObjects[ m_iLeftIdx ].localPosition = m_vRightPos;

                    m_iRightIdx = m_iLeftIdx;
                    m_iLeftIdx++;
                    if( m_iLeftIdx >= m_tObjects.Length )
                        m_iLeftIdx = 0;
                }
            }
            else if( iDiviX <= -1 )
            {
                Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_20 );
                m_vLastOffsetX = (int)( fPanelOffsetX / m_iWidth ) * m_iWidth;
                iDiviX *= -1;
                for( int i=0 ; i<iDiviX ; ++i )
                {
                    m_vLeftPos = m_tObjects[ m_iLeftIdx ].localPosition;
                    m_vLeftPos.x -= m_iWidth;
                    m_tObjects[ m_iRightIdx ].localPosition = m_vLeftPos;

                    m_iLeftIdx = m_iRightIdx;
                    m_iRightIdx--;
                    if( m_iRightIdx < 0 )
                        m_iRightIdx = m_tObjects.Length - 1;
                }
            }
            
            // Distance uses the raw clip offset, not the snapped one. Scale is 1.6 minus the slope
            // times distance, plus 0.4 within half a unit of the center; with a half panel of 175,
            // an item at the center scales to 2.0, one unit (70) away to 1.28, and at 175 to 0.8.
            for( int i=0 ; i<m_tObjects.Length ; ++i )
            {
                float fValue = Mathf.Abs( m_upScrollPanel.clipOffset.x - m_tObjects[ i ].localPosition.x );
                float fScale = -1 * m_fDiviMulScale * fValue + ( m_fMulScale + m_fBaseScale );
                if( fValue < m_iHalfWidth )
                    fScale += m_fBaseScale / 2;

                m_tObjects[ i ].localScale = new Vector3( fScale , fScale , fScale );

                // Depth falls ten times faster than its slope alone: with base 6 and half panel
                // 175, distance 0 gives 9, 35 gives 3 and 70 gives -3; the int cast truncates
                // toward zero.
                int iDepth = (int)( m_fDiviMulDepth *  fValue * -10 + ( m_fMulDepth + m_fBaseDepth ) );
                m_utObjects[ i ].depth = iDepth;

                // Alpha is 1 at the center and 0.2 at the distance m_iHalfPanelWidth.
                float fAlpha = -1 * m_fDiviMulAlpha * fValue + m_fMulAlpha;
                m_utObjects[ i ].alpha = fAlpha;
            }
        }
	}

    /// <summary>
    /// Needs a UICenterOnChild on this same object whose centered object has an index as its name.
    /// The next index wraps from the last to 0, and OnClick on that logo lets its UICenterOnClick
    /// center it, which in turn fires the page's centering callback.
    /// </summary>
    public void CallBackRightArrow()
    {
        int iCenterNuber = int.Parse( GetComponent<UICenterOnChild>().centeredObject.name );

        iCenterNuber += 1;
        if( iCenterNuber > m_iMaxGameObject - 1 )
            iCenterNuber = 0;

        m_tObjects[ iCenterNuber ].gameObject.SendMessage( "OnClick" , null , SendMessageOptions.DontRequireReceiver );
    }

    /// <summary>
    /// Mirror of CallBackRightArrow: the previous index wraps from 0 to the last.
    /// </summary>
    public void CallBackLeftArrow()
    {
        int iCenterNuber = int.Parse( GetComponent<UICenterOnChild>().centeredObject.name );

        iCenterNuber -= 1;
        if( iCenterNuber < 0 )
            iCenterNuber = m_iMaxGameObject - 1;

        m_tObjects[ iCenterNuber ].gameObject.SendMessage( "OnClick" , null , SendMessageOptions.DontRequireReceiver );
    }
}
