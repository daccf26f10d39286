using UnityEngine;

public class DrawVersion : MonoBehaviour
{
    public UILabel m_Ver;

	// Use this for initialization
	void Start ()
	{
        // The label shows the version text with argument 0 once, when the object starts.
        m_Ver.text = Game_Setting.Get_VersionText( 0 );
    }
}
