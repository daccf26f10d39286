/*
 * Sets up strike-zone guide markers for power or normal batting. Power mode stacks guides 1-3 at
 * the origin and tints the shared material orange; normal mode spreads them out and tints it grey.
 * This object is then placed on a 3x3 grid chosen by the hit zone.
 */
using UnityEngine;

public class BallZoneInfo : MonoBehaviour {
	public Transform[]		guide;
	public Material			guideMat;
	public bool				m_power;

	public void setZone(bool _power, int hittZone)
	{
		if(_power){
			guide[0].localPosition	= new Vector3(0.4f,0.4f, 0);
			guide[1].localPosition	= Vector3.zero;
			guide[2].localPosition	= Vector3.zero;
			guide[3].localPosition	= Vector3.zero;
			guideMat.color			= new Color32(212, 145, 0, 255);
		}else{
			guide[0].localPosition	= new Vector3(0.33f,0.47f, 0);
			guide[1].localPosition	= new Vector3(0.14f,0f, 0);
			guide[2].localPosition	= new Vector3(0f,0f, -0.14f);
			guide[3].localPosition	= new Vector3(0.14f,0f, -0.14f);
			guideMat.color			= new Color32(137, 137, 137, 255);
		}
		m_power = _power;
		setHittZone(hittZone);
	}

	public void setHittZone(int hitZone)
	{
		// Zones are read row by row: column = hitZone % 3, row = hitZone / 3, with a step of 0.06.
		// For example, zone 5 gives column 2, row 1, so (0.06, 0, 0); zone 4 is the centre (0, 0).
		transform.localPosition  = new Vector3((-0.06f + 0.06f *(hitZone % 3)), 0.06f - 0.06f *(hitZone / 3), 0);
	}
}
