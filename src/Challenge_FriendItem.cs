/*
 * Friend list entry: Init_FriendItem writes the given text into the label, and Get_FriendPhoto
 * returns the picture texture for a caller to fill.
 */
using UnityEngine;
using Network_Web;
using Data_Base;

public class Challenge_FriendItem : MonoBehaviour 
{
    
    public UITexture m_picture;
    public UILabel m_number_label;

    public void Init_FriendItem(string _name)
    {
        m_number_label.text = _name;
    }

    public UITexture Get_FriendPhoto()
    {
        return m_picture;
    }
}
