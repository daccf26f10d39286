/*
 * Caches downloaded face textures by URL so the same picture is not fetched twice, inside a
 * MonoBehaviour singleton that survives scene loads. Entries go into three dictionaries used in
 * rotation: Save fills the current one up to m_ListMaxSize and then moves on, clearing the oldest,
 * while lookups search all three. GetTexture returns a cached texture or the empty-profile
 * placeholder when it can. Otherwise it starts the load coroutine, which stores either the
 * downloaded texture or the placeholder under that URL.
 */
using UnityEngine;
using System.Collections;
using System;
using Network_Web;
using System.Collections.Generic;

namespace Data_Base
{
public class PicturePool : MonoBehaviour {
    private Texture m_pEmpty = null;

    // 온라인 링크가 들어간 얼굴이미지들을 로드하여 담아두는 곳[ 중복 다운로드 방지 ]
    private int m_ListIndex = 0;
    /// <summary>
    /// Entry limit for one dictionary, not for the whole cache.
    /// </summary>
    private int m_ListMaxSize = 100;
    private Dictionary<string, Texture> m_PictureList1 = new Dictionary<string, Texture>();
    private Dictionary<string, Texture> m_PictureList2 = new Dictionary<string, Texture>();
    private Dictionary<string, Texture> m_PictureList3= new Dictionary<string, Texture>();

    #region Singliton
    static PicturePool pInstance = null;
    /// <summary>
    /// Reuses a PicturePool already in the scene, or creates a GameObject for one and marks it
    /// DontDestroyOnLoad so the cache survives scene changes.
    /// </summary>
    public static PicturePool GetInstance()
    {
        if (pInstance == null)
        {

            pInstance = FindObjectOfType(typeof(PicturePool)) as PicturePool;
            if (pInstance == null)
            {
                GameObject pRoot = new GameObject();
                pRoot.name = "PicturePool";
                pInstance = pRoot.AddComponent<PicturePool>();
                DontDestroyOnLoad(pRoot);
            }
        }
        return pInstance;
    }
    #endregion
    public Dictionary<string,Texture> Get_CurrentPoolIndex()
    {
        return Get_PoolIndex(m_ListIndex);
    }
    /// <summary>
    /// Any index outside 0 to 2 falls back to the third dictionary.
    /// </summary>
    public Dictionary<string,Texture> Get_PoolIndex(int _index)
    {
        switch(_index)
        {
            case 0:
                return m_PictureList1;
            case 1:
                return m_PictureList2;
            case 2:
                return m_PictureList3;
        }
        return m_PictureList3;
    }
    /// <summary>
    /// Moves to the next dictionary (0, 1, 2, then back to 0) and empties the one after it, which
    /// is the oldest. When pool 1 fills, pool 2 becomes current and pool 0 is cleared, so pool 1's
    /// 100 entries stay reachable while pool 2 fills. The cache therefore holds at most about 200
    /// textures.
    /// </summary>
    public void Add_PoolIndex()
    {
        m_ListIndex++;

        if (m_ListIndex > 2)
        {
            m_ListIndex = 0;
        }
        Get_PoolIndex((m_ListIndex + 1) % 3).Clear();
    }
    /// <summary>
    /// A null URL, or one already present in any dictionary, is ignored, so the first texture saved
    /// for a URL wins. That includes the placeholder stored after a failed download.
    /// </summary>
    public void Save(string url, Texture tex)
    {
        if (null == url) return;

        if(false == Check_ContainsKey(url))
        {
            if(Get_CurrentPoolIndex().Count < m_ListMaxSize)
            {
                Get_CurrentPoolIndex().Add(url , tex);
            }else{
                Add_PoolIndex();

                Get_CurrentPoolIndex().Add(url , tex);
            }
        }
    }
    /// <summary>
    /// 현재 풀의 url 이 존재하는지 확인
    /// </summary>
    public bool Check_ContainsKey(string url)
    {
        if (m_PictureList1.ContainsKey(url))
        {
            return true;
        }
        if (m_PictureList2.ContainsKey(url))
        {
            return true;
        }
        if (m_PictureList3.ContainsKey(url))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Searches the pools in order 1, 2, 3; on a miss _texture is left null.
    /// </summary>
    public bool Get_LoadTexture(string url, out Texture _texture)
    {
        if (m_PictureList1.TryGetValue(url, out _texture))
        {
            return true;
        }
        if (m_PictureList2.TryGetValue(url, out _texture))
        {
            return true;
        }
        if (m_PictureList3.TryGetValue(url, out _texture))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Loaded from the asset bundle on first request and reused afterwards.
    /// </summary>
    public Texture GetEmptyTexture()
    {
        if (m_pEmpty == null)
        {
            m_pEmpty = AssetBundleManager.GetInstance().LoadAsset_Texture("c_image/empty_profile");
        }
        return m_pEmpty;
    }


    /// <summary>
    /// Returns the cached texture if there is one. Otherwise it returns the placeholder for a null,
    /// empty or shorter-than-5-character URL, which is treated as having no picture. For any other
    /// URL it returns null, meaning the picture still has to be downloaded.
    /// </summary>
    public Texture GetRoadTexture(string url)
    {
        Texture _texture;
        if((null != url) && Get_LoadTexture( url , out _texture))
        {
            return _texture;
        }
        if ((url != null && url.Length < 5) || (url == string.Empty) || (url == null))
        {
            return GetEmptyTexture();
        }

        return null;
    }

    /// <summary>
    /// Like GetRoadTexture, but any uncached URL gets the placeholder instead of null, and nothing
    /// is downloaded.
    /// </summary>
    public Texture GetRoadNEmptyTexture(string url)
    {
        Texture _texture;
        if ((null != url) && Get_LoadTexture(url, out _texture))
        {
            return _texture;
        }
        return GetEmptyTexture();
    }

    public Texture GetTexture(string url)
    {
      
         Texture r = GetRoadTexture(url);
        
         if (r != null)
         {
            
             return r;
         }



            StopCoroutine("load");
            StartCoroutine(load(url));



         // StartCoroutine runs load only up to its first yield, so this second lookup finds a
         // texture only if the request finished in that first step. Otherwise it returns null and
         // the caller has to ask again later.
         return GetRoadTexture(url);
    }

    /// <summary>
    /// Waits frame by frame for the request and gives up after about 4 seconds of accumulated frame
    /// time. On a timeout or error it stores the placeholder under the URL, so later lookups return
    /// the placeholder and the URL is not fetched again.
    /// </summary>
    public IEnumerator load(string uid)
    {

        WWW www = new WWW(uid);
        

        float  elapsedTime = 0.0f;	
	
	    while(!www.isDone)
	    {
		    elapsedTime += Time.deltaTime;

            if (elapsedTime >= 4.0f)
		    {
			    break;
		    }

		    yield return null;
	    }

        if (www.isDone == false || false == string.IsNullOrEmpty(www.error))
        {
            PicturePool.GetInstance().Save(uid, GetEmptyTexture());
            yield break;
        }

          Texture2D _Texture2d = www.texture  ;
          // Compresses the downloaded texture in place in high-quality mode before it is cached.
          _Texture2d.Compress(true);

          PicturePool.GetInstance().Save( uid , _Texture2d);

          www.Dispose();
   
          www = null;
  
       


        yield return null;
    }
    }
}
