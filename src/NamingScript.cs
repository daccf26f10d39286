/*
 * Floats name labels over players. Label slots 1-9 follow defenders 1-9 and slots 10-13 follow
 * runners 0-3, so m_Names needs at least 14 entries. Each position is converted from world to
 * viewport through the main camera, then to the UI camera's world space. Labels are hidden by
 * moving them off-screen rather than deactivating them.
 */
using UnityEngine;

public class NamingScript : MonoBehaviour {

	public UILabel[]	m_Names;

	/// <summary>
	/// A field shared as the loop counter by Update's loops.
	/// </summary>
	private int i;

	void Start () {
		setVisible(false);
	}
	
	void Update () {
		// With the name option off, only defender labels are moved away; runner labels keep their
		// last position.
		if(!Data_Base.Database.GetInstance().m_stOption.bPlayNameView)
		{			
			for(i = 1; i<10;i++){
				m_Names[i].transform.position		= new Vector3(-1000f , 0f, 0f);
			}
			return;
		}

		Vector3 tPos	= Vector3.zero;

		if(null != baseBallManager.CDEFENDER(2))
		{
			for(i = 1; i<10;i++){
				tPos	= Camera.main.WorldToViewportPoint(baseBallManager.CDEFENDER(i).transform.position	+ new Vector3(0f, 2.8f, 0f));
				
				
				//카메라 매니저로 카메라 가져오는 타이밍 이슈
				if(null == UICamera.currentCamera)
				{
					m_Names[i].transform.position		= new Vector3(-1000f , 0f, 0f);
				}
				else
				{
					m_Names[i].transform.position		= UICamera.currentCamera.ViewportToWorldPoint(tPos);
				
					// Scale shrinks with local z. For example, z = 6000 gives 0.9.
					float fScale = 1.0f - (m_Names[i].transform.localPosition.z / 60000f);
					m_Names[i].transform.localScale		= new Vector3(fScale, fScale, fScale);
				}
			}

			for(i = 10; i<14;i++){
				// A runner label shows only if the runner's data index is above -1 and its object
				// is active.
				if(baseBallManager.CRUNNER(i - 10).m_data.m_idx > -1 && baseBallManager.CRUNNER(i - 10).gameObject.activeSelf)
				{
					tPos	= Camera.main.WorldToViewportPoint(baseBallManager.CRUNNER(i - 10).transform.position	+ new Vector3(0f, -0.2f, 0f));
					if(null == UICamera.currentCamera)
					{
						m_Names[i].transform.position		= new Vector3(-1000f , 0f, 0f);
					}
					else
					{
						m_Names[i].transform.position		= UICamera.currentCamera.ViewportToWorldPoint(tPos);
						
						float fScale = 1.0f - (m_Names[i].transform.localPosition.z / 60000f);
						m_Names[i].transform.localScale		= new Vector3(fScale, fScale, fScale);
					}
				}else{
					m_Names[i].transform.position		= new Vector3(1000f , 0f, 0f);
				}	
			}
		}
	}
	
	public void setVisible(bool bVisible)
	{
		this.gameObject.SetActive(bVisible);
	}
	
	public void NameSetting(int index, string _name, Color _color)
	{
		m_Names[index].text		= _name;
		m_Names[index].color	= _color;
	}
	
	/// <summary>
	/// Fills slots 1-9 with each defender's name and grade colour.
	/// </summary>
	public void DefNameSetting()
	{
		for(int i = 1 ; i < 10; i ++){
			 m_Names[i].text		= baseBallManager.CDEFENDER(i).m_name;
			 m_Names[i].color		= baseBallManager.CDEFENDER(i).m_gradeColor;
		}
	}
}
