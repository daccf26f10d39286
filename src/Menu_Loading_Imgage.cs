/*
 * Activates the image loading panel, sets its title from a text key, loads the help texture from
 * the asset bundle, and sizes the UITexture to that texture's width and height.
 */
using UnityEngine;

public class Menu_Loading_Imgage : MonoBehaviour
{
    public UILabel m_title_label;
    public UITexture m_loading_img;


    public void Init_Loading()
    {
        gameObject.SetActive(true);

        m_title_label.text = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_Loading_Bonus_text6");

        Texture img = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("m_image/popuphelp_{0}",6));
        m_loading_img.mainTexture = img;
        m_loading_img.height = img.height;
        m_loading_img.width = img.width;

    }
}
