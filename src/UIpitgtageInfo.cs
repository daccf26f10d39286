/*
 * Draws four gauge bars whose widths scale a 0 to 1 value against a 183-unit maximum. setAllGage
 * places bar 2 so it starts where bar 1 ends. setPerfect_effect positions an animated marker by a
 * percentage along the same scale.
 */
using UnityEngine;
using GameManager;

public class UIpitgtageInfo : MonoBehaviour {

	public UISprite[] bars;
	public GameObject eff;

	float uiMaxbar;
	public bool m_visible;

	// Use this for initialization
	void Start () {
		uiMaxbar = 183;	
	}
	
	public void setAllGage(float a, float b, float c, float d)
	{
		setGage (0, a);		
		setGage (1, b);
		// Needs setGage(1, b) first, because it reads bar 1's new width and alpha; a hidden bar 1
		// uses its own x instead.
		float cStartPos = bars [1].transform.localPosition.x - bars [1].width;	// sprite의 width 0 시작하기 때문에 이 길이만큼 뺀값을 사용한다.
		if (bars [1].alpha == 0)	cStartPos = bars [1].transform.localPosition.x;	// Pit실패시 startPos 마지막 배팅 스크롤바 기준으로
		setStartPos(2, cStartPos);
		setGage (2, c);
        // Overrides the alpha just set by setGage(2, c); bar 2 shows only when b is below 0.5.
        bars[2].alpha = b >= 0.50f ? 0 : 1;
		setGage (3, d);
    }

	public void setGage(int index, float _value)
	{
		// Width is truncated, so 0.5 gives 91; only an exact 0 hides the bar.
		bars[index].width = (int)(uiMaxbar * _value);
		bars[index].alpha = (_value==0 ? 0 : 1);
	}

	public void setStartPos(int index, float _x)
	{
		bars[index].transform.localPosition = new Vector3(_x,0,0);
	}


    public void setVisible(bool visible)
    {
        m_visible = visible;
		eff.SetActive (false);
		if (m_visible) {
            transform.localPosition = new Vector3(0, 82.0f, 0);
		} else {
			transform.localPosition = new Vector3(0,500,0);	
		}
    }

	// 퍼팩트 성공시 이펙트
	public void setPerfect_effect(int type, float posX)
	{
		eff.SetActive (true);
		eff.gameObject.GetComponent<Animator> ().SetInteger ("nType", type);
		// posX is a percentage: 50 puts the effect at -189 + 183 * 0.5 = -97.5.
		eff.transform.localPosition = new Vector3(-189.00f+uiMaxbar*posX*(float)0.01,-93.82f,0);
	}
}
