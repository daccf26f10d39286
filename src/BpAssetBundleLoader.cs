/*
 * Loads asset bundles listed in a patch list through Unity's WWW cache-or-download call, in two
 * styles. The Request_ methods look up a patch entry by bundle file name or by the name of an
 * asset inside it, then report the bundle, or null, to the caller's delegate when a coroutine
 * finishes; those bundles are not kept. Get_AssetBundle instead returns a bundle already held in a
 * dictionary, or else starts a background download that stores it there for a later call.
 * SetPatchList must run before any lookup, and Unload and All_UnLoad release the stored bundles.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class BpAssetBundleLoader : MonoBehaviour
{
    /// <summary>
    /// Callback that receives a bundle name and the loaded bundle; the bundle is null when the
    /// lookup or the load fails.
    /// </summary>
    public delegate void	BpAssetBundleLoadDelegate(string sAssetBundleName, AssetBundle loadedAssetBundle);

    /// <summary>
    /// Every lookup dereferences this, so SetPatchList must be called first.
    /// </summary>
    private BpAssetBundlePatchList                  m_PatchList                 = null;

	/// <summary>
	/// Bundles stored by downloadAssetBundle, keyed by the unit's AssetFileName; only that
	/// coroutine adds to it, and Unload and All_UnLoad remove entries.
	/// </summary>
	private Dictionary<string, AssetBundle> dictAssetBundleRefs= new Dictionary<string, AssetBundle>();

	/// <summary>
	/// Names whose download coroutine is still running; the coroutine removes its name when it
	/// stores the bundle, hits an error, or finds the bundle already stored.
	/// </summary>
	private HashSet<string> m_DownloadingNames = new HashSet<string>();

    public void Request_LoadAssetFileWithFileName(string sAssetFileName, BpAssetBundleLoadDelegate loadCompleteDelegate)
    {
        BpAssetBundlePatchDataUnit unit     = m_PatchList.FindDataUnitWithAssetFileName(sAssetFileName);
        // On a miss the delegate is called synchronously with the requested name and a null
        // bundle, so the caller still gets an answer although no coroutine starts.
        if(unit == null)
        {
            if(loadCompleteDelegate != null)
            {
                loadCompleteDelegate(sAssetFileName, null);
            }

            return;
        }

        StartCoroutine(Cor_LoadAssetBundle(unit, loadCompleteDelegate));
    }
    
    public void Request_LoadAssetFileWithPrefabName(string sSubPrefabName, BpAssetBundleLoadDelegate loadCompleteDelegate)
    {
        BpAssetBundlePatchDataUnit unit     = m_PatchList.FindDataUnitWithSubFileName(sSubPrefabName);
        if(unit == null)
        {
            if(loadCompleteDelegate != null)
            {
                // Unlike the file-name variant, a miss reports a null name as well as a null
                // bundle.
                loadCompleteDelegate(null, null);
            }
            return;
        }

        StartCoroutine(Cor_LoadAssetBundle(unit, loadCompleteDelegate));
    }

    public void SetPatchList(BpAssetBundlePatchList patchList)
    {
        m_PatchList	= patchList;
    }
    
    private IEnumerator Cor_LoadAssetBundle(BpAssetBundlePatchDataUnit unit, BpAssetBundleLoadDelegate loadCompleteDelegate)
    {
        string		sPatchFileURL			= unit.URLForLoad;
        uint		nCRC					= unit.CRC;

        // Passes version 0 with the entry's CRC; Unity serves the bundle from its cache when it
        // has a matching entry and downloads it otherwise.
        WWW			wwwData					= WWW.LoadFromCacheOrDownload(sPatchFileURL , 0 , nCRC); // 일반적으로 숫자 0
        yield return wwwData;

        // A transport error and a null bundle both count as failure; the delegate then gets the
        // entry's AssetFileName and null.
        if(!string.IsNullOrEmpty(wwwData.error) || wwwData.assetBundle == null )
        {
            if(loadCompleteDelegate != null)
            {
                loadCompleteDelegate(unit.AssetFileName, null);
            }
            yield break;
        }

        if(loadCompleteDelegate != null)
        {
            loadCompleteDelegate(unit.AssetFileName, wwwData.assetBundle);
        }
    }
	/// <summary>
	/// Returns a stored bundle at once; otherwise it starts a download and returns null, so callers
	/// must call again later. Example: assetName "hero" gives the key "hero.asset".
	/// </summary>
	public AssetBundle Get_AssetBundle(string assetName){
		string key = string.Format("{0}.asset",assetName);
		// 이미 있으면 리턴
		AssetBundle data;
		
		if(dictAssetBundleRefs.TryGetValue(key, out data))
			return data;
		BpAssetBundlePatchDataUnit unit     = m_PatchList.FindDataUnitWithAssetFileName(key);
		
		StartCoroutine(downloadAssetBundle(unit));
		return null;
	}
	public IEnumerator downloadAssetBundle(BpAssetBundlePatchDataUnit unit)
	{
		// A call for a name that is already downloading ends at once, so repeated polling starts
		// only one download per name.
		if(m_DownloadingNames.Contains(unit.AssetFileName))
			yield break;
		m_DownloadingNames.Add(unit.AssetFileName);
		// Waits, one frame at a time, until Unity's cache system is ready to be used.
		while (!Caching.ready)
		{
			yield return null;
		}
		string		sPatchFileURL			= unit.URLForLoad;
		uint		nCRC					= unit.CRC;

		if(dictAssetBundleRefs.ContainsKey(unit.AssetFileName)){
			m_DownloadingNames.Remove(unit.AssetFileName);
			yield return null;
		}else{
			using(WWW www = WWW.LoadFromCacheOrDownload(sPatchFileURL , 0 , nCRC)
					) { // 일반적으로 숫자 0
					yield return www;
					
					// The name is cleared before throwing so that a later call can try again; the
					// exception ends this coroutine.
					if (www.error != null){
						m_DownloadingNames.Remove(unit.AssetFileName);
						throw new System.Exception("WWW download:"+ www.error);
					}
					
					// Stores the bundle and then clears the in-flight mark, so later
					// Get_AssetBundle calls find it in the dictionary.
					dictAssetBundleRefs.Add(unit.AssetFileName, www.assetBundle);
					m_DownloadingNames.Remove(unit.AssetFileName);
				}
		}
	}
	/// <summary>
	/// Uses the same "{name}.asset" key as Get_AssetBundle; allObjects goes to AssetBundle.Unload,
	/// where true also destroys the objects loaded from the bundle.
	/// </summary>
	public void Unload(string assetName, bool allObjects)
	{
		// assetBundle에서 메모리 언로드 한다
		string key = string.Format("{0}.asset",assetName);
		AssetBundle data;
		
		if(dictAssetBundleRefs.TryGetValue(key, out data)){
			data.Unload(allObjects);
			data = null;
			dictAssetBundleRefs.Remove(key);
		}
	}
	/// <summary>
	/// Unloads each stored bundle together with its loaded objects, skipping null entries; Clear
	/// runs after the loop because a dictionary cannot be changed while it is being enumerated.
	/// </summary>
	public void All_UnLoad(){
		foreach (KeyValuePair<string, AssetBundle> keyValue in dictAssetBundleRefs)
		{
			if(keyValue.Value != null)
				keyValue.Value.Unload(true);
		}
		dictAssetBundleRefs.Clear();
	}

}
