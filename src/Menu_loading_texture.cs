using UnityEngine;

public class Menu_loading_texture : MonoBehaviour {
	public UITexture texture_img;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Activates the object before assigning the texture. MakePixelPerfect then sizes the widget to
	/// the loaded image.
	/// </summary>
	public void Init_Loading() {
		gameObject.SetActive (true);
		texture_img.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture (string.Format("m_image/loading_01"));
		texture_img.MakePixelPerfect ();
	}
}
