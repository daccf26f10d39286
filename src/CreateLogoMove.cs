/*
 * Each frame, scales and fades the object by its absolute vertical distance from a fixed height,
 * placing its panel in one of four depth bands.
 */
using UnityEngine;

public class CreateLogoMove : MonoBehaviour
{
	public GameObject targetOBJ;
	public UIPanel m_myDepth;
	public UISprite m_Logo;

	private float m_fMyPos_Y;
	private float m_fvalue;
	
	// Update is called once per frame
	void Update () {

		m_fMyPos_Y = (transform.position.y - 0.09114496f);
		if(transform.position.y < 0)
		{
			m_fMyPos_Y *= -1;
		}
		if(m_fMyPos_Y < 0)
		{
			m_fMyPos_Y *= -1;
		}
		// Scale is one minus two thirds of the distance: 0.3 gives 0.8, which falls in the second
		// band as depth 9 and alpha 0.6.
		m_fvalue = 1 - ( m_fMyPos_Y - m_fMyPos_Y/3 );

		transform.localScale = new Vector3( m_fvalue, m_fvalue, 1 );

		if(m_fMyPos_Y < 0.2370371f )
		{
			m_myDepth.depth = 10;
			m_myDepth.alpha = m_fvalue;
		}
		else if( m_fMyPos_Y >= 0.2370371f && m_fMyPos_Y < 0.4740741f)
		{
			m_myDepth.depth = 9;
			m_myDepth.alpha =m_fvalue-0.2f;
		}
		else if( m_fMyPos_Y >= 0.4740741f && m_fMyPos_Y <0.7629629f)
		{
			m_myDepth.depth = 8;
			m_myDepth.alpha =m_fvalue-0.4f;
		}
		else if( m_fMyPos_Y >= 0.7629629f)
		{
			m_myDepth.depth = 7;
			m_myDepth.alpha =m_fvalue-0.6f;
		}
	}

	void ViewMove()
	{

	}
}
