/*
 * Shows one friend's photo and game name, read by index from the shared friend list in Net_Data.
 * If the photo is not yet in PicturePool, the empty texture stands in while a coroutine loads the
 * photo and then swaps it in.
 */
using UnityEngine;
using System.Collections;

using Data_Base;
using Network_Web;

public class Friend_BatInfoBox : MonoBehaviour
{
	public UITexture m_Friend_Photo;	//친구사진
	public UILabel m_Friend_Name;		//친구 이름

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void SetFriend_Info(int nIndex)
	{
		string friend_url;
		friend_url = Net_Data.GetInstance().m_stHomerunFriend[nIndex].strURL;
		
		m_Friend_Photo.mainTexture = PicturePool.GetInstance ().GetRoadTexture ( friend_url );
		if ( m_Friend_Photo.mainTexture == null )
		{
			m_Friend_Photo.mainTexture = PicturePool.GetInstance ().GetEmptyTexture ();
			StartCoroutine (DownloadKakaoImage ( friend_url, m_Friend_Photo ));
		}
		m_Friend_Name.text = Net_Data.GetInstance().m_stHomerunFriend[nIndex].strGameName;
	}

	private IEnumerator DownloadKakaoImage( string _url, UITexture _target)
	{	
		// Waits for the pool's load to finish before reading the texture back.
		yield return StartCoroutine( PicturePool.GetInstance().load( _url ) );
		_target.mainTexture = PicturePool.GetInstance().GetRoadNEmptyTexture( _url );
	}
}
