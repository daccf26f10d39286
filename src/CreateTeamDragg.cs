/*
 * Tracks which of nine logo panels is near full scale as the team index, and when a logo drifts
 * too far, reassigns all nine to fixed slots in a wrapping order.
 */
using UnityEngine;

public class CreateTeamDragg : MonoBehaviour
{
	public UIPanel[] m_Logo;
	public int m_nTeam;
	/// <summary>
	/// Slot heights rise from index 0 to 4, then continue from the lowest at 5 up to 8, forming a
	/// vertical ring.
	/// </summary>
	private Vector3[] LogoPos ={
		new Vector3(1.3f, 0.1f, 0),
		new Vector3(1.3f, 0.4111111f, 0),
		new Vector3(1.3f, 0.7222222f, 0),
		new Vector3(1.3f, 1.0333333f, 0),
		new Vector3(1.3f, 1.3222222f, 0),
		new Vector3(1.3f, -1.1222222f, 0),
		new Vector3(1.3f, -0.83333325f, 0),
		new Vector3(1.3f, -0.52222216f, 0),
		new Vector3(1.3f, -0.2111111f, 0)
	};
	
	private float m_fvalue;
	private float m_fPos_Y;
	private int m_nCnt;
	private int m_nCnt2;
	private int i;
	private int j;

	void Start()
	{
		m_nTeam = 0;
	}
	void Update ()
	{
		for(i = 0 ; i  < 9; i++)
		{
			if(m_Logo[i].transform.localScale.y >= 0.9f)
			{
				m_nTeam = i;
				break;
			}
		}
		for(i = 0 ; i  < 9; i++)//충돌체크
		{
			m_fPos_Y = m_Logo[i].transform.position.y - 0.09114496f;
			if( m_fPos_Y < 0)
			{
				m_fPos_Y *= -1;
			}
			m_fvalue = 1 - ( m_fPos_Y - m_fPos_Y/3 );

			// Negative means over 1.5 units from the reference height; a logo above restarts at
			// the lowest slot 5, one below at the highest slot 4.
			if( m_fvalue < 0 )
			{
				if(m_Logo[i].transform.position.y > 0)
				{
					m_nCnt = 5;
				}
				else if( m_Logo[i].transform.position.y <0 )
				{
					m_nCnt = 4;
				}

				m_nCnt2 = i;
				if( m_nCnt == 4)
				{
					// Logos and slots advance together, wrapping at 9, so neighbours keep their
					// order.
					for( i = 0 ; i < 9 ; i++)
					{
						m_Logo[m_nCnt2].transform.position = LogoPos[m_nCnt];
						m_nCnt++;
						m_nCnt2++;
						if( m_nCnt >= 9)
						{
							m_nCnt =0;
						}
						if( m_nCnt2 >= 9)
						{
							m_nCnt2 = 0;
						}
						if(m_Logo[m_nCnt2].transform.localScale.y >= 0.97f)
						{
							m_nTeam = m_nCnt2;
						}
					}
				}
				else
				{
					for( i = 0 ; i < 9 ; i++)
					{
						m_Logo[m_nCnt2].transform.position = LogoPos[m_nCnt];
						m_nCnt--;
						m_nCnt2--;
						if( m_nCnt < 0)
						{
							m_nCnt = 8;
						}
						if( m_nCnt2 < 0)
						{
							m_nCnt2 = 8;
						}
					}
				}
				return;
			}
		}
	}
}
