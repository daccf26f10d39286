using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AssetBundleManager : MonoBehaviour {
	
	
	private string[] arraystring ={string.Empty,string.Empty};

	public delegate void AssetBundleLoadDelegate(ASSETDELEGATE_TYPE _type);
	public AssetBundleLoadDelegate	m_loaddelegate;

	private static AssetBundleManager pInstance = null;
	private BpAssetBundleLoader m_assetbundleLoader;
	
	
	static public AssetBundleManager GetInstance()
	{
		pInstance = FindObjectOfType (typeof(AssetBundleManager)) as AssetBundleManager;
		if (pInstance == null) 
		{
			GameObject container = new GameObject ();
			pInstance = container.AddComponent< AssetBundleManager > ();
			pInstance.name = "AssetBundleManager";
			GameObject.DontDestroyOnLoad (container);
		}
		return pInstance;
	}

	private Dictionary<string, AssetBundle> dictAssetBundleRefs = null;
	
	public bool Check_DictionaryNull()
	{
		if(dictAssetBundleRefs==null)
		{
			return true;
		}		
		return false;	
	}
	private void Mack_Dictionary()
	{
		if(dictAssetBundleRefs == null){
			dictAssetBundleRefs = new Dictionary<string, AssetBundle>();
		}
	}
	
	public void Init( BpAssetBundleLoader _assetbundleLoader )
	{
		Mack_Dictionary();
		
		m_assetbundleLoader = _assetbundleLoader;
	}
	
	
	public AssetBundle getAssetBundle(string assetName)
	{
		string s_lowerAssetName = assetName.ToLower();
		string sAssetBundleFileName = string.Format("{0}.asset", s_lowerAssetName); 

		AssetBundle abRef;

		if(dictAssetBundleRefs.TryGetValue(sAssetBundleFileName, out abRef))
		{
			return abRef;
		}
		else
		{
			m_assetbundleLoader.Request_LoadAssetFileWithFileName(sAssetBundleFileName, new BpAssetBundleLoader.BpAssetBundleLoadDelegate(LoadCompleteDelegate) );
		}
		
		return null;
	}
	
	
	public void LoadCompleteDelegate(string sAssetBundleName,AssetBundle loadedAssetBundle)
	{
		if( loadedAssetBundle != null )
		{
			if( !dictAssetBundleRefs.ContainsKey(sAssetBundleName) )
			{
				dictAssetBundleRefs.Add(sAssetBundleName,loadedAssetBundle);
			}
		}
	}
	
	
	public void LoadAssetBundleType(ASSETTYPE _type,AssetBundleLoadDelegate _delegate )
	{
		if(dictAssetBundleRefs!=null)
		{
			m_loaddelegate = _delegate;
			
			StartCoroutine(LoadAssetBundleType(_type));
		}					
	}
	
	
	public void LoadAssetBundle(string assetName)
	{	
		string s_lowerAssetName = assetName.ToLower();
		string sAssetBundleFileName = string.Format("{0}.asset", s_lowerAssetName); 
		
		if(m_assetbundleLoader!=null)
		{
			m_assetbundleLoader.Request_LoadAssetFileWithFileName(sAssetBundleFileName,new BpAssetBundleLoader.BpAssetBundleLoadDelegate(LoadCompleteDelegate));
		}
	}
	
	
	public IEnumerator LoadAssetBundleType(ASSETTYPE _type)
	{
		switch(_type)
		{
		case ASSETTYPE.COMMON:
			for(int i =0; i<(int)ASSETCOMMON.MAX; ++i)
			{
				LoadAssetBundle(((ASSETCOMMON)i).ToString());

				yield return new WaitForSeconds(0.2f);
			}
			break;
			
		case ASSETTYPE.MENU:
			for(int i =0; i<(int)ASSETMENU.MAX; ++i)
			{
				LoadAssetBundle(((ASSETMENU)i).ToString());
				
				yield return new WaitForSeconds(0.2f);
			}
			break;
			
		case ASSETTYPE.GAME:
			for(int i =0; i<(int)ASSETGAME.MAX; ++i)
			{
				LoadAssetBundle(((ASSETGAME)i).ToString());
				
				yield return new WaitForSeconds(0.2f);
			}
			break;
		}
		
		m_loaddelegate(ASSETDELEGATE_TYPE.FINISH);
	}
	
	
	public void Unload(string assetName,bool allObjects)
	{
		string s_lowerAssetName = assetName.ToLower();	
		string sAssetBundleFileName = string.Format("{0}.asset", s_lowerAssetName);
		
		AssetBundle abRef;
		
		if(dictAssetBundleRefs.ContainsKey(sAssetBundleFileName))
		{
		
			if(dictAssetBundleRefs.TryGetValue(sAssetBundleFileName, out abRef))
			{
				abRef.Unload(allObjects);
				
				abRef = null;
				
				dictAssetBundleRefs.Remove(sAssetBundleFileName);
			}
		}
		
	}
	
	
	public void UnLoadAssetBundleType(ASSETTYPE _type,AssetBundleLoadDelegate _delegate )
	{
		if(dictAssetBundleRefs!=null)
		{
			GetInstance().m_loaddelegate = _delegate;

			StartCoroutine(UnLoadAssetBundleType(_type));
		}
	}
	
	
	public IEnumerator UnLoadAssetBundleType(ASSETTYPE _type)
	{

		switch(_type)
		{
		case ASSETTYPE.COMMON:
			for(int i =0; i<(int)ASSETCOMMON.MAX; ++i)
			{
					Unload(((ASSETCOMMON)i).ToString(),false);

					yield return new WaitForSeconds(0.2f);
			}
			break;
			
		case ASSETTYPE.MENU:
			for(int i =0; i<(int)ASSETMENU.MAX; ++i)
			{
					Unload(((ASSETMENU)i).ToString(),false);

					yield return new WaitForSeconds(0.2f);
			}
			break;
			
		case ASSETTYPE.GAME:
			for(int i =0; i<(int)ASSETGAME.MAX; ++i)
			{
					Unload(((ASSETGAME)i).ToString(),false);

					yield return new WaitForSeconds(0.2f);
			}
			break;
		}
		#if UNITY_EDITOR
		Resources.UnloadUnusedAssets();
		#endif
		
		m_loaddelegate(ASSETDELEGATE_TYPE.UNLOAD);
	}
	
	private string Mark_EditorFullName(string _name,string _lastname)
	{
		return string.Format("Assets/Resources Bundles_{0}/{1}{2}",Game_Setting.Get_Local(),_name,_lastname);
	}
	
	private string[] LoadAsset_String(string _fullname)
	{
		arraystring[1] = _fullname.Substring (_fullname.LastIndexOf('/') + 1);
		arraystring[0] = _fullname.Substring (0,_fullname.LastIndexOf('/'));
		return arraystring;
	}
	
	public AudioClip LoadAsset_AudioClip(string _fullname)
	{
		if(dictAssetBundleRefs == null)
		{
			return (AudioClip)Resources.LoadAssetAtPath(Mark_EditorFullName(_fullname,".ogg"),typeof(AudioClip));
		}
		else
		{
			LoadAsset_String(_fullname);
			
			AudioClip newAudioclip = getAssetBundle(arraystring[0]).Load(arraystring[1],typeof(AudioClip)) as AudioClip;
			
			return newAudioclip;
		}
	}
	
	public TextAsset LoadAsset_TextAsset(string _fullname)
	{
		if(Check_DictionaryNull())
		{
			return (TextAsset)Resources.LoadAssetAtPath(Mark_EditorFullName(_fullname,".bytes"),typeof(TextAsset));
		}
		else
		{
			arraystring = LoadAsset_String(_fullname);
			
			TextAsset newTextAsset= getAssetBundle(arraystring[0]).Load(arraystring[1], typeof(TextAsset)) as TextAsset;
			
			return newTextAsset;
		}
	}
	
	
	public TextAsset LoadAsset_XmlAsset(string _fullname)
	{
		if(Check_DictionaryNull())
		{
			return (TextAsset)Resources.LoadAssetAtPath(Mark_EditorFullName(_fullname,".xml"),typeof(TextAsset));
		}
		else
		{
			arraystring = LoadAsset_String(_fullname);
			
			TextAsset newXmlAsset= getAssetBundle(arraystring[0]).Load(arraystring[1], typeof(TextAsset)) as TextAsset;
			
			return newXmlAsset;
		}
	}
	
	public Texture LoadAsset_Texture(string _fullname)
	{
		if(Check_DictionaryNull())
		{
			return (Texture)Resources.LoadAssetAtPath(Mark_EditorFullName(_fullname,".png"),typeof(Texture));
		}
		else
		{
			LoadAsset_String(_fullname);
			
			Texture newTexture = getAssetBundle(arraystring[0]).Load(arraystring[1], typeof(Texture)) as Texture;
			
			return newTexture;
		}
	}
	
	public GameObject LoadAsset_GameObject(string _fullname)
	{
		if(Check_DictionaryNull())
		{
			return (GameObject)Resources.LoadAssetAtPath(Mark_EditorFullName(_fullname,".prefab"),typeof(GameObject));
		}
		else
		{
			LoadAsset_String(_fullname);
			
			GameObject newObject = getAssetBundle(arraystring[0]).Load(arraystring[1], typeof(GameObject)) as GameObject;
			
			return newObject;
		}
	}

	public RuntimeAnimatorController LoadAsset_RuntimeAnimatorController(string _fullname)
	{
		if(Check_DictionaryNull())
		{
			return (RuntimeAnimatorController)Resources.LoadAssetAtPath(Mark_EditorFullName(_fullname,".controller"),typeof(RuntimeAnimatorController));
		}
		else
		{
			LoadAsset_String(_fullname);
			
			RuntimeAnimatorController newObject = getAssetBundle(arraystring[0]).Load(arraystring[1], typeof(RuntimeAnimatorController)) as RuntimeAnimatorController;
			
			return newObject;
		}
	}
	
	public AnimationClip LoadAsset_AnimationClip(string _fullname)
	{
		if(Check_DictionaryNull())
		{
			return (AnimationClip)Resources.LoadAssetAtPath(Mark_EditorFullName(_fullname,".anim"),typeof(AnimationClip));
		}
		else
		{
			LoadAsset_String(_fullname);
			
			AnimationClip newObject = getAssetBundle(arraystring[0]).Load(arraystring[1], typeof(AnimationClip)) as AnimationClip;
			
			return newObject;
		}
	}
}
