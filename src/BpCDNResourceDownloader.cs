using UnityEngine;
using System;
using System.Collections;
using System.IO;

/// <summary>
/// What a download error was, for the error popup: each value indexes Menu_Download's message
/// list, so the order must stay as it is.
/// </summary>
public enum eBpCDNErrorCode
{
	ConnectFail = 0,			// the server could not be reached
	HttpError,					// the server answered with an error status
	EmptyData,					// the answer had no data
	DataError,					// the answer could not be read
	NotEnoughStorage,			// the file could not be stored
	InvalidPatchData,			// the patch list or config does not fit together
}

public delegate void BpCDNEventDelegate(eBpCDNEventType eEventType, BpCDNRecallFunction recallFunction);

/// <summary>
/// Brings the asset bundles up to date before the game starts, in the steps of eBpCDNProcessStep:
/// 1. checks that the storage keeps SetLimitRemainStorageMB free;
/// 2. reads the gateway config (from the QA file BpCDNQAChecker finds, else from the gateway URL
///    with servicetype, locale, market and version as query) into BpCDNConfig, and stops there
///    when the app is older than the compulsory patch version, or asks first when it is older
///    than the recommended one (Call_Func_DownloadPatchList goes on);
/// 3. downloads the patch list "PatchList.json" from the CDN folder CDNURL/CDNDataRevision;
/// 4. compares it with the list kept from the last run (BpPatchList.json in the persistent data
///    folder) to find the bundles that are new, changed or not cached;
/// 5. downloads those bundles through the engine cache, reporting file and total progress;
/// 6. keeps the new list and hands out the loader for the bundles (GetAssetBundleLoader).
/// Every step reports through the event delegate; a failure passes the function that retries it.
/// </summary>
public class BpCDNResourceDownloader : MonoBehaviour
{
	private const string c_sPatchListFileName = "PatchList.json";
	private const string c_sLocalPatchListFileName = "BpPatchList.json";

	private BpCDNEventDelegate m_eventDelegate = null;

	private int m_nLimitRemainStorageMB = 0;
	private string m_sGateWayServerURL = string.Empty;
	private eBpCDNServiceType m_eServiceType = eBpCDNServiceType.Type_Dev;
	private string m_sLocale = string.Empty;
	private string m_sMarket = string.Empty;

	private eBpCDNProcessStep m_eCurrentStep = eBpCDNProcessStep.Step0_None;
	private eBpCDNErrorCode m_eErrorCode = eBpCDNErrorCode.ConnectFail;

	private string m_sPatchDataURL = string.Empty;
	private BpAssetBundlePatchList m_newPatchList = null;
	private BpAssetBundlePatchList m_downloadPatchList = null;
	private BpAssetBundlePatchDataUnit[] m_arrDownloadUnits = new BpAssetBundlePatchDataUnit[0];
	private BpAssetBundleLoader m_assetBundleLoader = null;

	private int m_nCurDownloadedFiles = 0;
	private long m_lDownloadedSize = 0;
	private long m_lTotalDownloadSize = 0;
	private float m_fCurrentFileProgress = 0f;
	private string m_sCurrentDownloadingFileName = string.Empty;

	#region Settings

	public void SetEventDelegate(BpCDNEventDelegate eventDelegate)
	{
		m_eventDelegate = eventDelegate;
	}

	public void SetLimitRemainStorageMB(int nLimitMB)
	{
		m_nLimitRemainStorageMB = nLimitMB;
	}

	public void SetGateWayServerURL(string sURL)
	{
		m_sGateWayServerURL = sURL;
	}

	public void SetServiceType(eBpCDNServiceType eServiceType)
	{
		m_eServiceType = eServiceType;
	}

	public void SetLocale(string sLocale)
	{
		m_sLocale = sLocale;
	}

	public void SetMarket(string sMarket)
	{
		m_sMarket = sMarket;
	}

	#endregion

	#region State

	public eBpCDNProcessStep CurrentCDNStep
	{
		get { return m_eCurrentStep; }
	}

	public int NumCurDownloadedFiles
	{
		get { return m_nCurDownloadedFiles; }
	}

	public int NumTotalDownloadFiles
	{
		get { return m_arrDownloadUnits.Length; }
	}

	public string CurrentDownloadingFileName
	{
		get { return m_sCurrentDownloadingFileName; }
	}

	/// <summary>
	/// Progress of the file being downloaded, 0 to 100.
	/// </summary>
	public float CurrentFileProgressPercent
	{
		get { return m_fCurrentFileProgress * 100f; }
	}

	/// <summary>
	/// Progress of all files by size, 0 to 100; files without a size count as one step each.
	/// </summary>
	public float TotalProgressPercent
	{
		get
		{
			if (m_lTotalDownloadSize > 0)
			{
				long lCurrentSize = (m_nCurDownloadedFiles < m_arrDownloadUnits.Length) ? m_arrDownloadUnits[m_nCurDownloadedFiles].FileSize : 0;
				return Mathf.Clamp((m_lDownloadedSize + lCurrentSize * m_fCurrentFileProgress) * 100f / m_lTotalDownloadSize, 0f, 100f);
			}
			if (m_arrDownloadUnits.Length > 0)
				return Mathf.Clamp((m_nCurDownloadedFiles + m_fCurrentFileProgress) * 100f / m_arrDownloadUnits.Length, 0f, 100f);
			return m_eCurrentStep == eBpCDNProcessStep.Step6_DownloadComplete ? 100f : 0f;
		}
	}

	public eBpCDNErrorCode GetErrorCode()
	{
		return m_eErrorCode;
	}

	/// <summary>
	/// The loader of the downloaded bundles; null until the download is complete.
	/// </summary>
	public BpAssetBundleLoader GetAssetBundleLoader()
	{
		return m_assetBundleLoader;
	}

	#endregion

	#region Steps

	public void StartResourceDownload()
	{
		StopAllCoroutines();
		m_eCurrentStep = eBpCDNProcessStep.Step1_StorageCheck;

		if (GetFreeStorageMB() < m_nLimitRemainStorageMB)
		{
			m_eErrorCode = eBpCDNErrorCode.NotEnoughStorage;
			EventCall(eBpCDNEventType.Error_NotEnoughStorage_StorageCheck, StartResourceDownload);
			return;
		}
		EventCall(eBpCDNEventType.Success_StorageCheck, null);

		StartCoroutine(Cor_ConnectConfigServer());
	}

	/// <summary>
	/// Goes on from the patch list, after the recommended patch was declined.
	/// </summary>
	public void Call_Func_DownloadPatchList()
	{
		StopAllCoroutines();
		StartCoroutine(Cor_DownloadPatchList());
	}

	private void Retry_ConnectConfigServer()
	{
		StopAllCoroutines();
		StartCoroutine(Cor_ConnectConfigServer());
	}

	private void Retry_DownloadPatchFiles()
	{
		StopAllCoroutines();
		StartCoroutine(Cor_DownloadPatchFiles());
	}

	private IEnumerator Cor_ConnectConfigServer()
	{
		m_eCurrentStep = eBpCDNProcessStep.Step2_ConnectConfigServer;

		bool bQAFileExists = false;
		string sConfigData = BpCDNQAChecker.CheckCDNConfigDataFromFile(out bQAFileExists);
		if (!bQAFileExists)
		{
			string sURL = string.Format("{0}{1}servicetype={2}&locale={3}&market={4}&version={5}",
				m_sGateWayServerURL, m_sGateWayServerURL.Contains("?") ? "&" : "?",
				(int)m_eServiceType, Uri.EscapeDataString(m_sLocale), Uri.EscapeDataString(m_sMarket), Uri.EscapeDataString(GameVersion.version));
			WWW www = new WWW(sURL);
			yield return www;

			if (!string.IsNullOrEmpty(www.error))
			{
				m_eErrorCode = eBpCDNErrorCode.ConnectFail;
				EventCall(eBpCDNEventType.Error_ServerAccessFail_ConnectConfigServer, Retry_ConnectConfigServer);
				yield break;
			}
			sConfigData = www.text;
		}

		BpCDNConfig.GetInstance().ParseBpCDNConfigJSONData(sConfigData);
		if (string.IsNullOrEmpty(sConfigData) || !BpCDNConfig.GetInstance().IsJsonParsingValid())
		{
			m_eErrorCode = string.IsNullOrEmpty(sConfigData) ? eBpCDNErrorCode.EmptyData : eBpCDNErrorCode.DataError;
			EventCall(eBpCDNEventType.Error_ServerDataParseFail_ConnectConfigServer, Retry_ConnectConfigServer);
			yield break;
		}

		if (CompareVersion(GameVersion.version, BpCDNConfig.GetInstance().CompulsionPatchVersion) < 0)
		{
			EventCall(eBpCDNEventType.CannotProcess_CompulsionPatch_ConnectConfigServer, null);
			yield break;
		}
		if (CompareVersion(GameVersion.version, BpCDNConfig.GetInstance().RecommendPatchVersion) < 0)
		{
			EventCall(eBpCDNEventType.CannotProcess_RecommendPatchVersion_ConnectConfigServer, Call_Func_DownloadPatchList);
			yield break;
		}

		EventCall(eBpCDNEventType.Success_ConnectConfigServer, null);
		yield return StartCoroutine(Cor_DownloadPatchList());
	}

	private IEnumerator Cor_DownloadPatchList()
	{
		m_eCurrentStep = eBpCDNProcessStep.Step3_DownloadPatchListFile;

		m_sPatchDataURL = string.Format("{0}/{1}", BpCDNConfig.GetInstance().CDNURL.TrimEnd('/'), BpCDNConfig.GetInstance().CDNDataRevision);
		WWW www = new WWW(m_sPatchDataURL + "/" + c_sPatchListFileName);
		yield return www;

		if (!string.IsNullOrEmpty(www.error))
		{
			m_eErrorCode = eBpCDNErrorCode.HttpError;
			EventCall(eBpCDNEventType.Error_CDNAccessFail_DownloadPatchListFile, Call_Func_DownloadPatchList);
			yield break;
		}

		m_newPatchList = new BpAssetBundlePatchList(www.text);
		if (!m_newPatchList.IsJsonParsingValid())
		{
			m_eErrorCode = eBpCDNErrorCode.InvalidPatchData;
			EventCall(eBpCDNEventType.Error_PatchListDataParseFail_DownloadPatchListFile, Call_Func_DownloadPatchList);
			yield break;
		}
		m_newPatchList.MakeURLData(m_sPatchDataURL);
		EventCall(eBpCDNEventType.Success_DownloadPatchListFile, null);

		GenerateDownloadFileList();
	}

	private void GenerateDownloadFileList()
	{
		m_eCurrentStep = eBpCDNProcessStep.Step4_GenerateDownloadFileList;

		BpAssetBundlePatchList localPatchList = LoadLocalPatchList();
		m_downloadPatchList = BpAssetBundlePatchList.GenerateComparedPatchListForDownload(localPatchList, m_newPatchList, m_sPatchDataURL);
		m_arrDownloadUnits = m_downloadPatchList.GeneratePatchDatasArray();
		m_lTotalDownloadSize = m_downloadPatchList.GetTotalPatchFileSize();
		m_nCurDownloadedFiles = 0;
		m_lDownloadedSize = 0;

		EventCall(eBpCDNEventType.Success_GenerateDownloadFileList, null);
		EventCall(m_arrDownloadUnits.Length > 0 ? eBpCDNEventType.Info_NeedToDownload_GenerateDownloadFileList
		                                        : eBpCDNEventType.Info_NotNeedToDownload_GenerateDownloadFileList, null);

		StartCoroutine(Cor_DownloadPatchFiles());
	}

	/// <summary>
	/// Downloads from the first file not done yet, so a retry resumes where the error happened.
	/// </summary>
	private IEnumerator Cor_DownloadPatchFiles()
	{
		m_eCurrentStep = eBpCDNProcessStep.Step5_DownloadPatchFiles;

		long lRemainSize = m_lTotalDownloadSize - m_lDownloadedSize;
		if (GetFreeStorageMB() - lRemainSize / (1024 * 1024) < m_nLimitRemainStorageMB)
		{
			m_eErrorCode = eBpCDNErrorCode.NotEnoughStorage;
			EventCall(eBpCDNEventType.Error_NotEnoughStorage_DownloadPatchFiles, Retry_DownloadPatchFiles);
			yield break;
		}

		while (Caching.ready == false)
			yield return null;

		while (m_nCurDownloadedFiles < m_arrDownloadUnits.Length)
		{
			BpAssetBundlePatchDataUnit unit = m_arrDownloadUnits[m_nCurDownloadedFiles];
			m_sCurrentDownloadingFileName = unit.AssetFileName;
			m_fCurrentFileProgress = 0f;

			using (WWW www = WWW.LoadFromCacheOrDownload(unit.URLForLoad, 0, unit.CRC))
			{
				while (!www.isDone)
				{
					m_fCurrentFileProgress = www.progress;
					yield return null;
				}

				if (!string.IsNullOrEmpty(www.error))
				{
					m_eErrorCode = eBpCDNErrorCode.HttpError;
					EventCall(eBpCDNEventType.Error_CDNAssessFail_DownloadPatchFiles, Retry_DownloadPatchFiles);
					yield break;
				}
				if (www.assetBundle != null)
					www.assetBundle.Unload(false);
			}

			m_fCurrentFileProgress = 0f;
			m_lDownloadedSize += unit.FileSize;
			m_nCurDownloadedFiles++;
		}

		SaveLocalPatchList(m_newPatchList);

		m_assetBundleLoader = gameObject.AddComponent<BpAssetBundleLoader>();
		m_assetBundleLoader.SetPatchList(m_newPatchList);

		m_sCurrentDownloadingFileName = string.Empty;
		m_eCurrentStep = eBpCDNProcessStep.Step6_DownloadComplete;
		EventCall(eBpCDNEventType.Success_DownloadPatchFiles, null);
	}

	#endregion

	private void EventCall(eBpCDNEventType eEventType, BpCDNRecallFunction recallFunction)
	{
		if (m_eventDelegate != null)
			m_eventDelegate(eEventType, recallFunction);
	}

	private string LocalPatchListPath()
	{
		return string.Format("{0}/{1}", Application.persistentDataPath, c_sLocalPatchListFileName);
	}

	/// <summary>
	/// The list kept by the last complete download; empty when there is none or it is unreadable.
	/// </summary>
	private BpAssetBundlePatchList LoadLocalPatchList()
	{
		string sPath = LocalPatchListPath();
		if (File.Exists(sPath))
		{
			BpAssetBundlePatchList localList = new BpAssetBundlePatchList(File.ReadAllText(sPath));
			if (localList.IsJsonParsingValid())
				return localList;
		}
		return new BpAssetBundlePatchList();
	}

	private void SaveLocalPatchList(BpAssetBundlePatchList patchList)
	{
		File.WriteAllText(LocalPatchListPath(), patchList.GenerateJsonString());
	}

	private long GetFreeStorageMB()
	{
		string sRoot = Path.GetPathRoot(Path.GetFullPath(Application.persistentDataPath));
		return new DriveInfo(sRoot).AvailableFreeSpace / (1024 * 1024);
	}

	/// <summary>
	/// Compares dotted versions part by part as numbers ("2.0.10" is newer than "2.0.3"); an empty
	/// version is older than any other.
	/// </summary>
	private static int CompareVersion(string sA, string sB)
	{
		if (string.IsNullOrEmpty(sA) || string.IsNullOrEmpty(sB))
			return string.IsNullOrEmpty(sA) ? (string.IsNullOrEmpty(sB) ? 0 : -1) : 1;

		string[] arrA = sA.Split('.');
		string[] arrB = sB.Split('.');
		int nCount = Math.Max(arrA.Length, arrB.Length);
		for (int i = 0; i < nCount; i++)
		{
			int nA = 0, nB = 0;
			if (i < arrA.Length) int.TryParse(arrA[i], out nA);
			if (i < arrB.Length) int.TryParse(arrB[i], out nB);
			if (nA != nB)
				return nA.CompareTo(nB);
		}
		return 0;
	}
}
