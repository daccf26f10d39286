/*
 * Runs a formation picker. Button 0 shows the current formation sprite and toggles a child list of
 * the other four; picking one of those sends its number through the packet sender and closes the
 * list. Each formation number is carried in a sprite name of the form ingame_po_N.
 */
using Network;
using UnityEngine;

public class PvpForamtionScript : MonoBehaviour {

	private bool m_visible;
	public UISprite[] BtnDesc;
	public GameObject childFormation;

	public int basicFormation;
	private int[] formation_Index = new int[5];

	// Use this for initialization
	void Start () {
		setVisible( false );
		basicFormation = 0;	
		BtnDesc[0].spriteName = string.Format( "ingame_po_{0}", basicFormation );
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void setVisible( bool bVisible )
	{
		m_visible = bVisible;

		if( m_visible == true )
		{
			this.gameObject.SetActive (bVisible);
			this.gameObject.GetComponent<UIAnchor> ().relativeOffset.x = 0.054f;
		}
		else
		{
			this.gameObject.GetComponent<UIAnchor> ().relativeOffset.x = -0.9f;
			this.gameObject.SetActive (bVisible);
		}
	}
	public bool getVisible()
	{
		return m_visible;
	}


	//---------------------------------------------------------------
	public void callbackBtn( GameObject _obj )
	{
		// Button object names must be integers, because int.Parse throws otherwise.
		int intex = int.Parse (_obj.name);

		if( intex == 0 )
		{
			if( childFormation.activeSelf==true )
			{
				childFormation.SetActive(false);
			}
			else
			{
				childFormation.SetActive(true);
				{
					int index = 0;

					// Fills buttons 1 to 4 with formations 0 to 4, skipping the current one. For
					// example, basicFormation 2 gives 0, 1, 3, 4.
					for( int i = 0 ; i < 4 ; i++ )
					{
						if( basicFormation == index ) 
						{
							index++;
						}

						BtnDesc[i+1].spriteName = string.Format( "ingame_po_{0}", index );

						index++;
					}
				}
			}
		}
		else
		{
			int changeFormationIndex = 0;

			// Reads the single character after the ten-character prefix, so only formations 0 to 9
			// parse.
			changeFormationIndex = int.Parse(BtnDesc[intex].spriteName.Substring (10, 1));

			CPacketProcessFunction.GetInstance().SendSetFormation( changeFormationIndex );
			childFormation.SetActive(false);
		}

	}

	public void SetFormation( int _index )
	{
		basicFormation = _index;
		BtnDesc[0].spriteName = string.Format( "ingame_po_{0}", basicFormation);
	}

	//---------------------------------------------------------------
}
