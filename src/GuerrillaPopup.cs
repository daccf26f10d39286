///
/// 미션에서 게릴라 팝업관련된 스크립트이다.
/// 

using UnityEngine;
using Data_Base;

public class GuerrillaPopup : MonoBehaviour {

	Data_Base.ST_ACHIEVE_DATA m_guerrilladata;
	
	/// <summary>
	/// The data must be stored before SetGuerrillaGuide runs, because that method reads it for the
	/// message and the shortcut check.
	/// </summary>
	public void ShowGuerrillaGuide (Data_Base.ST_ACHIEVE_DATA data)
	{
		m_guerrilladata = data;
		SetGuerrillaGuide();
		SetCheerData();
	}
	/// <summary>
	/// Hides the lobby guerrilla icon only when nCheckReward is 1. It then destroys this popup and
	/// resets nGuerrillaCheck to -1, and the method keeps running after the destroy.
	/// </summary>
	public void CallBackCancel()
	{
		if(m_guerrilladata.nCheckReward == 1)
		{
			MainLobbyPage.GetInstance().ActiveGuerrillaIcon(false);
		}

		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);
		DestroyImmediate(gameObject);
		Network_Web.Net_Data.GetInstance().nGuerrillaCheck = -1;
	}
	/// <summary>
	/// Closes this popup and every other popup before MissionGuerrilla navigates to the shortcut
	/// target.
	/// </summary>
	public void CallBackShortCuts()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_23);
		DestroyImmediate(gameObject);
		Util.PopupBox.GetInstance().DeletePopupAll();
		MissionGuerrilla.GetInstance().GotoShortCuts();
		Network_Web.Net_Data.GetInstance().nGuerrillaCheck = -1;
	}
	/// <summary>
	/// An unfinished mission shows its name and reward name, and keeps the shortcut only when
	/// Check_GotoShortCuts allows it. A finished one switches the scene's mark sprite to the
	/// completed mark, shows a fixed message and always hides the shortcut.
	/// </summary>
	private void SetGuerrillaGuide()
	{
		string message = string.Empty;
		bool bLasted = false;
		// 완료상태가 0인상태인경우
		if(m_guerrilladata.nComplete == 0)
		{
			string[] param ={m_guerrilladata.strName,Util.Utility.GetItemBasicName(m_guerrilladata.stRewardInfo,0,false)};
			message = BpTextResourceManager.GetInstance().GetStringWithKey("missionPopup_text1",param);
			string botomMessage = BpTextResourceManager.GetInstance().GetStringWithKey("PopupBox_text77");

			bLasted = !MissionGuerrilla.GetInstance().Check_GotoShortCuts();
		}
		else
		{
			bLasted = true;
			
			// 완료인상태의 경우는 메세지가 다름
			// 아이콘 체크표시로 다시채워준다.
			GameObject.Find("3.marksprite").GetComponent<UISprite>().spriteName = MissionGuerrilla.GetInstance().Get_GuerrillaMarkName(true);
			message = string.Format(BpTextResourceManager.GetInstance().GetStringWithKey("missionPopup_text2"));
		}
		if(bLasted)
		{
			GameObject.Find("3.ShortCuts").SetActive(false);
		}
		// The message is written to the "1.Description" label under this popup's "2.Balloon"
		// child.
		Transform Balloon = ObjectTools.findChild (gameObject, "2.Balloon").transform;
		UILabel txtTitle = ObjectTools.findChild (Balloon.gameObject, "1.Description").GetComponent<UILabel>();
		txtTitle.text = message;
		
		
	}
	/// <summary>
	/// Reuses an existing "cheer_new(Clone)" child, the name Instantiate gives the prefab copy.
	/// This keeps repeated calls from stacking cheer objects, and only a new one gets the fixed
	/// position, scale and rotation.
	/// </summary>
	private void SetCheerData()
	{
		Transform Cheering = ObjectTools.findChild (gameObject, "1.MenuCheer").transform;
		//응원 오브젝트를 찾는다 
		GameObject cheerObj = ObjectTools.findChild (Cheering.gameObject , "cheer_new(Clone)");

		if(cheerObj == null)
		{
			cheerObj = Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject("c_cheer/cheer_new"));
			cheerObj.transform.parent = Cheering;

			cheerObj.transform.localPosition = new Vector3(-260f,-367f,-500f);
			cheerObj.transform.localScale = new Vector3(130f,130f,130f);
			cheerObj.transform.localRotation = Quaternion.Euler(new Vector3(0,-174f,0));
		}
	}
}
