/*
 * Animates a panel of six buttons. Each button has a matching sprite, label and grade element.
 * Showing the panel fans every button out from one shared point to its own slot, with button 0
 * drawn on top. Pressing a button brings it to the front and slides every button from where it is
 * now to the pressed button's slot. Both animations reuse each button's TweenPosition by rewriting
 * its from/to values and replaying it.
 */
using UnityEngine;

public class ArsenalInfo : MonoBehaviour {

	/// <summary>
	/// Button i pairs with sprite[i], label[i] and grade[i]. The depth loops index all four arrays
	/// with the same i, so the other three must be at least as long as this one.
	/// </summary>
	public GameObject[] arsenalBtn;
	public UISprite[] sprite;
	public UILabel[] label;
	public UISprite[] grade;

	private bool m_visible;
	
	/// <summary>
	/// Only showing replays the fan-out. Hiding just deactivates the object.
	/// </summary>
	public void setVisible(bool flag)
	{			
		this.gameObject.SetActive(flag);
		m_visible = flag;
		if(m_visible){
			StartTween();
		}
		
	}

	private void StartTween()
	{
		// Button 0 gets depth 10/11 and the rest get 2/3 in the loop, so button 0 covers the
		// others while they share the start point.
		arsenalBtn[0].GetComponent<UISprite>().depth = 10;
		sprite[0].GetComponent<UISprite>().depth = 11;
		label[0].GetComponent<UILabel>().depth = 11;
		grade[0].GetComponent<UISprite>().depth = 11;

		// These are fixed slot targets, so at least six buttons are required. Button 0's target
		// equals the common start (-60,150), so it stays in place.
		arsenalBtn[0].GetComponent<TweenPosition>().to = new Vector3(-60f, 150f, 0f);
		arsenalBtn[1].GetComponent<TweenPosition>().to = new Vector3(-60f, 60f, 0f);
		arsenalBtn[2].GetComponent<TweenPosition>().to = new Vector3(-140f, 105f, 0f);
		arsenalBtn[3].GetComponent<TweenPosition>().to = new Vector3(-140f, 200f, 0f);
		arsenalBtn[4].GetComponent<TweenPosition>().to = new Vector3(-60f, 240f, 0f);
		arsenalBtn[5].GetComponent<TweenPosition>().to = new Vector3(-140f, 295f, 0f);
		for(int i = 0 ; i < arsenalBtn.Length; i++){
			arsenalBtn[i].GetComponent<TweenPosition>().from = new Vector3(-60f, 150f, 0f);
			if(i>0){
				arsenalBtn[i].GetComponent<UISprite>().depth = 2;
				sprite[i].GetComponent<UISprite>().depth = 3;
				label[i].GetComponent<UILabel>().depth = 3;
				grade[i].GetComponent<UISprite>().depth = 3;
			}
			// Resetting before PlayForward makes the tween replay from `from` even if it has
			// already finished.
			arsenalBtn[i].GetComponent<TweenPosition>().ResetToBeginning();
			arsenalBtn[i].GetComponent<TweenPosition>().PlayForward();
		}
	}

	public void PressTween(int index)
	{
		// The pressed button's last target becomes every button's destination. For example,
		// pressing index 2 sends all six to (-140,105).
		Vector3 currPos = arsenalBtn[index].GetComponent<TweenPosition>().to;
		arsenalBtn[index].GetComponent<UISprite>().depth = 10;
		sprite[index].GetComponent<UISprite>().depth = 11;
		label[index].GetComponent<UILabel>().depth = 11;
		grade[index].GetComponent<UISprite>().depth = 11;
		for(int i = 0 ; i < arsenalBtn.Length; i++){
			if(i != index){
				arsenalBtn[i].GetComponent<UISprite>().depth = 2;
				sprite[i].GetComponent<UISprite>().depth = 3;
				label[i].GetComponent<UILabel>().depth = 3;
				grade[i].GetComponent<UISprite>().depth = 3;
			}
			// Starting from the current localPosition instead of the old `from` avoids a jump when
			// a press interrupts a running tween.
			arsenalBtn[i].GetComponent<TweenPosition>().from = arsenalBtn[i].transform.localPosition;
			arsenalBtn[i].GetComponent<TweenPosition>().to = currPos;
			arsenalBtn[i].GetComponent<TweenPosition>().ResetToBeginning();
			arsenalBtn[i].GetComponent<TweenPosition>().PlayForward();
		}
	}

}
