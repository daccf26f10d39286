/*
 * Holds one patch-list entry for an asset bundle: its file name, version, CRC, file size, load URL
 * and the names of the assets inside it. An entry is built from explicit values or from a parsed
 * JSON object, and WriteJsonData writes back the same keys that the JSON constructor reads.
 * URLForLoad starts null in both constructors and is assigned later through its property.
 */
using UnityEngine;
using System.Collections.Generic;

public class BpAssetBundlePatchDataUnit
{
    private string      m_sAssetFileName;           //AssetBundle 파일 이름
    private int         m_nVersion;                 //배포 파일의 버전
    private uint        m_nCRC;                     //배포 파일의 CRC 코드값
    private long        m_nFileSize;                //배포 파일의 사이즈
    private string      m_sURLForLoad;              //로컬/원격 파일 위치

    private List<string> m_listDataNames;           //AssetBundle 파일 안에 들어 있는 에셋 이름

    //새로운 데이터 추가시 데이터 정의
    public BpAssetBundlePatchDataUnit(string sAssetFileName, int nVersion, uint nCRC, long nFileSize, string[] arrDataNames)
    {
        // The names are copied into a new list, so later changes to the passed array do not affect
        // this entry; a null array makes the foreach throw.
        m_sAssetFileName    = sAssetFileName;
        m_nVersion          = nVersion;
        m_nCRC              = nCRC;
        m_nFileSize         = nFileSize;
        // The URL is not part of the constructor data; it stays null until URLForLoad is set.
        m_sURLForLoad       = null;

        m_listDataNames = new List<string>();
        foreach(string sDataName in arrDataNames)
        {
            m_listDataNames.Add(sDataName);
        }
    }

    public BpAssetBundlePatchDataUnit(BpJsonUnity.JSonUnityObject dataJsonObject)
    {
        // Each number is read as a string and parsed; a value that fails to parse falls back to -1
        // for Version and to 0 for CRC and FileSize. Example: "3" gives Version 3, while "abc"
        // gives -1.
        m_sAssetFileName    = dataJsonObject.GetValueWithKey("AssetFileName");

        //Version
        int nVersion = -1;
        if(int.TryParse(dataJsonObject.GetValueWithKey("Version"), out nVersion) == false)
        {
            m_nVersion = -1;
        }
        else
        {
            m_nVersion = nVersion;
        }

        //CRC
        uint nCRC = 0;
        if(uint.TryParse(dataJsonObject.GetValueWithKey("CRC"), out nCRC) == false)
        {
            m_nCRC = 0;
        }
        else
        {
            m_nCRC = nCRC;
        }

        //FileSize
        long nFileSize = 0;
        if(long.TryParse(dataJsonObject.GetValueWithKey("FileSize"), out nFileSize) == false)
        {
            m_nFileSize = 0;
        }
        else
        {
            m_nFileSize = nFileSize;
        }

        //ListDataNames
        BpJsonUnity.JSonUnityArray nameArray = dataJsonObject.GetArrayWithKey("ListDataNames");
        // With no ListDataNames array the constructor returns early and leaves the name list null,
        // unlike the other constructor, which always creates one.
        if(nameArray == null)
        {
            return;
        }

        int nCount = nameArray.Count;
        // The list has the same length and order as the JSON array.
        m_listDataNames = new List<string>();
        for(int i = 0; i < nCount ; ++i)
        {
            m_listDataNames.Add(nameArray.GetValueWithIndex(i));
        }
    }

    public string AssetFileName
    {
        get { return m_sAssetFileName; }
        set { m_sAssetFileName = value; }
    }

    public int Version
    {
        get { return m_nVersion; }
        set { m_nVersion = value; }
    }

    public uint CRC
    {
        get { return m_nCRC; }
        set { m_nCRC = value; }
    }

    public long FileSize
    {
        get { return m_nFileSize; }
        set { m_nFileSize = value; }
    }

    public string URLForLoad
    {
        get { return m_sURLForLoad; }
        set { m_sURLForLoad = value; }
    }

    public List<string> ListDataNames
    {
        get { return m_listDataNames; }
        set { m_listDataNames = value; }
    }
    
    /// <summary>
    /// Writes one JSON object with the key names that the JSON constructor reads; URLForLoad is not
    /// written, so a round trip leaves it null.
    /// </summary>
    public void WriteJsonData(LitJson.JsonWriter dataJsonWriter)
    {
        dataJsonWriter.WriteObjectStart();
        
        dataJsonWriter.WritePropertyName("AssetFileName");
        dataJsonWriter.Write(m_sAssetFileName);
        
        dataJsonWriter.WritePropertyName("Version");
        dataJsonWriter.Write(m_nVersion);
        
        dataJsonWriter.WritePropertyName("CRC");
        dataJsonWriter.Write(m_nCRC);
        
        dataJsonWriter.WritePropertyName("FileSize");
        dataJsonWriter.Write(m_nFileSize);

        dataJsonWriter.WritePropertyName("ListDataNames");
        // Each asset name is written as a string element of the array, in list order.
        dataJsonWriter.WriteArrayStart();

        foreach(string sName in m_listDataNames)
        {
            dataJsonWriter.Write(sName);
        }
        dataJsonWriter.WriteArrayEnd();

        dataJsonWriter.WriteObjectEnd();
    }
}
