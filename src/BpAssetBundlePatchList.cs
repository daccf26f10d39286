using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using LitJson;
using BpJsonUnity;

/// <summary>
/// Patch entries keyed by AssetFileName, so one list never holds two entries for the same asset
/// file.
/// </summary>
public class BpAssetBundlePatchList
{
	/********************* Public Functions *********************/

	public BpAssetBundlePatchList()
	{
		m_dictPatchDataUnits = new Dictionary<string, BpAssetBundlePatchDataUnit>();
	}

	// Json 문자열로부터 패치 데이터를 생성하는 함수
	public BpAssetBundlePatchList(string sJsonData)
	{
		// On a parse error the dictionary stays null, so IsJsonParsingValid reports false and the
		// null-checked getters return empty results.
		JSonUnity patchListJsonParser = new JSonUnity(sJsonData);
		if (!string.IsNullOrEmpty(patchListJsonParser.GetError()))
		{
			// Json Data 분석 실패
			return;
		}

		m_dictPatchDataUnits = new Dictionary<string, BpAssetBundlePatchDataUnit>();

		JSonUnityArray datasJsonArray = patchListJsonParser.GetArrayWithKey("Datas");
		if (datasJsonArray == null)
		{
			// A missing "Datas" array is treated as a parse failure rather than as an empty list.
			m_dictPatchDataUnits = null;
			return;
		}

		int nNumDatas = datasJsonArray.Count;
		for (int nIndex = 0; nIndex < nNumDatas; nIndex++)
		{
			JSonUnityObject dataJsonObject = datasJsonArray.GetObjectWithIndex(nIndex);
			BpAssetBundlePatchDataUnit patchDataUnit = new BpAssetBundlePatchDataUnit(dataJsonObject);
			// Add throws on a duplicate AssetFileName, so a list with a repeated file name makes
			// the whole constructor throw.
			m_dictPatchDataUnits.Add(patchDataUnit.AssetFileName, patchDataUnit);
		}
	}

	#region --------------- AssetName -> PatchData Variables, Functions ---------------

	// 패치 데이터 정보 유무 확인 함수 (Key = AssetFileName)
	public bool IsJsonParsingValid()
	{
		// True for an empty list too; only a failed parse or a missing "Datas" array leaves the
		// dictionary null.
		if (m_dictPatchDataUnits == null)
		{
			return false;
		}
		
		return true;
	}

	// 패치 데이터 수량을 Return 하는 함수
	public int GetNumPatchData()
	{
		if (m_dictPatchDataUnits == null)
			return 0;
		
		return m_dictPatchDataUnits.Count;
	}

	// 패치 데이터 전체 크기를 Return 하는 함수
	public long GetTotalPatchFileSize()
	{
		if (m_dictPatchDataUnits == null)
			return 0;
		
		long lTotalPatchFileSize = 0;
		// Example: entries of 1000 and 2500 bytes give 3500; the sum is long, so large totals do
		// not overflow int.
		foreach (BpAssetBundlePatchDataUnit patchDataUnit in m_dictPatchDataUnits.Values)
		{
			lTotalPatchFileSize += patchDataUnit.FileSize;
		}
		
		return lTotalPatchFileSize;
	}

	// 특정 AssetBundle 패치 데이터를 찾는 함수 (Key = AssetFileName)
	public BpAssetBundlePatchDataUnit FindDataUnitWithAssetFileName(string sAssetFileName)
	{
		if (m_dictPatchDataUnits == null)
			return null;
		
		BpAssetBundlePatchDataUnit DataUnit = null;
		// The key must not be null; Dictionary lookups throw on a null key.
		if (m_dictPatchDataUnits.TryGetValue(sAssetFileName, out DataUnit) == true)
			return DataUnit;
		return null;
	}

	// 특정 AssetBundle 패치 데이터를 찾는 함수 (Key = SubFileName)
	public BpAssetBundlePatchDataUnit FindDataUnitWithSubFileName(string sSubFileName)
	{
		if (m_dictPatchDataUnits == null)
			return null;
		
		// Linear scan over every entry's ListDataNames; the first match in dictionary order wins
		// if a sub file name appears in more than one entry.
		BpAssetBundlePatchDataUnit foundDataUnit = null;
		// Dictionary 항목 검색
		foreach (BpAssetBundlePatchDataUnit dataUnit in m_dictPatchDataUnits.Values)
		{
			// DataNames 항목 검색
			foreach (string sDataName in dataUnit.ListDataNames)
			{
				// Ordinal-style exact match is not guaranteed here: CompareTo uses
				// culture-sensitive comparison.
				if (sDataName.CompareTo(sSubFileName) == 0)
				{
					foundDataUnit = dataUnit;
					break;
				}
			}
			if (foundDataUnit != null)
				break;
		}
		return foundDataUnit;
	}

	// 특정 AssetBundle 패치 데이터를 제거하는 함수 (Key = AssetFileName)
	public void RemoveDataUnitWithAssetFileName(string sAssetFileName)
	{
		if (m_dictPatchDataUnits == null)
			return;
		
		// 키값을 이용해서 특정 항목 검색
		if (m_dictPatchDataUnits.ContainsKey(sAssetFileName))
		{
			m_dictPatchDataUnits.Remove(sAssetFileName);
		}
	}

	// AssetBundle 패치 데이터를 추가하는 함수 (이미 존재하는 Asset파일일 경우 예외 발생)
	public void AddPatchDataUnit(BpAssetBundlePatchDataUnit patchDataUnit)
	{
		// Throws if the list failed to parse (null dictionary) or if the file name is already
		// present.
		m_dictPatchDataUnits.Add(patchDataUnit.AssetFileName, patchDataUnit);
	}

	#endregion --------------- AssetName -> PatchData Variables, Functions ---------------

	// Json String 생성 함수
	public string GenerateJsonString()
	{
		StringBuilder sbJson = new StringBuilder();
		JsonWriter jsonWriter = new JsonWriter(sbJson);

		// 출력 설정
		jsonWriter.PrettyPrint = true;
		jsonWriter.IndentValue = 2;
		
		WriteJsonData(jsonWriter);
		
		return sbJson.ToString();
	}

	public void MakeURLData(string sCDNPatchDataURL)
	{
		foreach (BpAssetBundlePatchDataUnit patchDataUnit in m_dictPatchDataUnits.Values)
		{
			patchDataUnit.URLForLoad = sCDNPatchDataURL + "/" + patchDataUnit.AssetFileName;
		}
	}

	/******************** Public Static Functions ********************/

	// 전체 BpAssetBundlePatchList Member의 복사된 객체(Deep Copy) 생성 함수
	public static BpAssetBundlePatchList MakeCopiedPatchList(BpAssetBundlePatchList srcPatchList)
	{
		BpAssetBundlePatchList cpyPatchList = new BpAssetBundlePatchList();
		Dictionary<string, BpAssetBundlePatchDataUnit> dictPatchDataUnits = srcPatchList.m_dictPatchDataUnits;
		foreach (BpAssetBundlePatchDataUnit patchDataUnit in dictPatchDataUnits.Values)
		{
			// The data names array is copied so the copy's list does not share storage with the
			// source.
			BpAssetBundlePatchDataUnit cpyPatchDataUnit 
				= new BpAssetBundlePatchDataUnit(	patchDataUnit.AssetFileName, 
												patchDataUnit.Version, 
												patchDataUnit.CRC, 
												patchDataUnit.FileSize, 
												patchDataUnit.ListDataNames.ToArray());
			cpyPatchDataUnit.URLForLoad = patchDataUnit.URLForLoad;
			cpyPatchList.AddPatchDataUnit(cpyPatchDataUnit);
		}
		
		return cpyPatchList;
	}

	// PatchList 파일을 최신화 시키기 위한 함수
	public static BpAssetBundlePatchList UpdateNewPatchList(BpAssetBundlePatchList oldPatchList, BpAssetBundlePatchList newPatchList)
	{
		// Mutates and returns newPatchList itself: entries only in the old list are added, and
		// they are the same objects as in the old list, not copies.
		Dictionary<string, BpAssetBundlePatchDataUnit> dictNewPatchDataUnits = newPatchList.m_dictPatchDataUnits;
		
		Dictionary<string, BpAssetBundlePatchDataUnit> dictOldPatchDataUnits = oldPatchList.m_dictPatchDataUnits;
		foreach (BpAssetBundlePatchDataUnit oldPatchDataUnit in dictOldPatchDataUnits.Values)
		{
			BpAssetBundlePatchDataUnit findNewPatchDataUnit = null;
			
			// 기존에 존재하는지 확인
			if (dictNewPatchDataUnits.TryGetValue(oldPatchDataUnit.AssetFileName, out findNewPatchDataUnit) == false)
			{
				newPatchList.AddPatchDataUnit(oldPatchDataUnit);
			}
		}
		return newPatchList;
    }

	// 두 BpAssetBundlePatchList Member의 비교된 객체 생성 함수
	public static BpAssetBundlePatchList GenerateComparedPatchList(BpAssetBundlePatchList oldPatchList, BpAssetBundlePatchList newPatchList)
	{
		// The result holds the same entry objects as newPatchList; entries only in the old list
		// are left out, so removals are not reported.
		BpAssetBundlePatchList newComparePatchList = new BpAssetBundlePatchList();
		Dictionary<string, BpAssetBundlePatchDataUnit> dictNewPatchDataUnits = newPatchList.m_dictPatchDataUnits;
		Dictionary<string, BpAssetBundlePatchDataUnit> dictOldPatchDataUnits = oldPatchList.m_dictPatchDataUnits;
		foreach (BpAssetBundlePatchDataUnit newPatchDataUnit in dictNewPatchDataUnits.Values)
		{
			BpAssetBundlePatchDataUnit findOldPatchDataUnit = null;
			
			// 기존에 존재하는지 확인
			if (dictOldPatchDataUnits.TryGetValue(newPatchDataUnit.AssetFileName, out findOldPatchDataUnit) == true)
			{
				// 기존에 존재 => CRC 값 비교하여 다르면 신규 => Compare객체에 추가
				if (findOldPatchDataUnit.CRC != newPatchDataUnit.CRC)
				{
					newComparePatchList.AddPatchDataUnit(newPatchDataUnit);
				}
				else
				{
					// Compare 객체에 추가되지 않음
				}
			}
			else
			{
				// 기존에 없음 => 신규 => Compare객체에 추가
				newComparePatchList.AddPatchDataUnit(newPatchDataUnit);
			}
		}
		
		return newComparePatchList;
    }

	/// <summary>
	/// Adds an entry when it is new, when it is not in the Unity cache, or when its CRC changed;
	/// only a cached entry with an unchanged CRC is skipped.
	/// </summary>
	public static BpAssetBundlePatchList GenerateComparedPatchListForDownload(BpAssetBundlePatchList localPatchList, BpAssetBundlePatchList newPatchList, string sCDNPatchDataURL)
	{
		BpAssetBundlePatchList newComparePatchList = new BpAssetBundlePatchList();
		Dictionary<string, BpAssetBundlePatchDataUnit> dictNewPatchDataUnits = newPatchList.m_dictPatchDataUnits;
		Dictionary<string, BpAssetBundlePatchDataUnit> dictLocalPatchDataUnits = localPatchList.m_dictPatchDataUnits;
		foreach (BpAssetBundlePatchDataUnit newPatchDataUnit in dictNewPatchDataUnits.Values)
		{
			BpAssetBundlePatchDataUnit findLocalPatchDataUnit = null;
			
			// 기존에 존재하는지 확인
			if (dictLocalPatchDataUnits.TryGetValue(newPatchDataUnit.AssetFileName, out findLocalPatchDataUnit) == true)
			{
				// LocalCache에 파일 존재 -> CRC 예전 CRC와 비교 -> CRC 다를때만 다운로드 / CRC같으면 Patchlist돌리면서 알아서 처리됨
				
				string filePath = sCDNPatchDataURL + "/" + newPatchDataUnit.AssetFileName;
				// Looks up the cache by URL with version 0, so this must match the URL and version
				// used when the bundle was downloaded.
				if(Caching.IsVersionCached(filePath,0) == true)
				{
					if (findLocalPatchDataUnit.CRC != newPatchDataUnit.CRC)
					{
						newComparePatchList.AddPatchDataUnit(newPatchDataUnit);
					}
					else
					{
						// CRC 같음 -> 다운로드하지 않음
					}
				}
				else
				{
					// LocalCache에 파일 없음 -> download 필요 ( CRC 비교는 의미 없음 )
					newComparePatchList.AddPatchDataUnit(newPatchDataUnit);
				}
			}
			else
			{
				// 기존에 패치리스트에 없음 -> 신규 추가 된 파일 -> 무조건 다운로드 해야 함
				newComparePatchList.AddPatchDataUnit(newPatchDataUnit);
			}
		}
		
		return newComparePatchList;
	}

	// PatchDataUnits 배열을 반환하는 함수
	public BpAssetBundlePatchDataUnit[] GeneratePatchDatasArray()
	{
		List<BpAssetBundlePatchDataUnit> listPatchDataUnits = new List<BpAssetBundlePatchDataUnit>();
		// Throws on a list that failed to parse, unlike GeneratePatchDataFileNames which returns
		// null.
		foreach (BpAssetBundlePatchDataUnit patchDataUnit in m_dictPatchDataUnits.Values)
		{
			listPatchDataUnits.Add(patchDataUnit);
		}
		return listPatchDataUnits.ToArray();
	}

	// PatchDataFileName 배열을 반환하는 함수
	public string[] GeneratePatchDataFileNames()
	{
		if (m_dictPatchDataUnits == null)
			return null;
		
		List<string> listPatchDataFileNames = new List<string>();
		foreach (BpAssetBundlePatchDataUnit patchDataUnit in m_dictPatchDataUnits.Values)
		{
			listPatchDataFileNames.Add(patchDataUnit.AssetFileName);
		}
		return listPatchDataFileNames.ToArray();
	}


	/******************** Private Functions ********************/

	// Json 저장 함수
	void WriteJsonData(JsonWriter dataJsonWriter)
	{
		// json의 Root를 Object로 둔다. (Array로 두어도 된다.)
		dataJsonWriter.WriteObjectStart();
		
		dataJsonWriter.WritePropertyName("Datas");
		dataJsonWriter.WriteArrayStart();
		// Entries are written in dictionary enumeration order, which is not guaranteed to be
		// sorted.
		foreach (BpAssetBundlePatchDataUnit patchDataUnit in m_dictPatchDataUnits.Values)
		{
			patchDataUnit.WriteJsonData(dataJsonWriter);
		}
		dataJsonWriter.WriteArrayEnd();
		
		dataJsonWriter.WriteObjectEnd();
	}

	/********************** Private Variables ***********************/
	
	// AssetName을 Key로 한 Dictionary 정보 (AssetFileName Dictionary<key>, PatchInfo Dictionary<value>)
	private Dictionary<string, BpAssetBundlePatchDataUnit> m_dictPatchDataUnits;
}
