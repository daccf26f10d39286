/*
 * Keeps a list of downloaded file records (version, file name, size) in memory and persists it as
 * one serialized file through FileManager. A single shared DownloadData instance loads the list
 * the first time GetInstance is called. Set_DownloadDataInfo only changes memory, so callers must
 * call Save_File_DownloadDataInfoList to keep the change. Lookups go by file name across all
 * slots.
 */
using Download_Data;
using File_Mgr;

namespace Download_Data
{
    public struct ST_DOWNLOAD_DATA_INFO
    {
        public int nVersion;
        public string strFileName;
        public int nSize;

        /// <summary>
        /// Version -1 marks a slot, or a lookup result, that holds no record.
        /// </summary>
        public void Clear()
        {
            nVersion = -1;
            strFileName = string.Empty;
            nSize = 0;
        }
    };

    public struct ST_DOWNLOAD_DATA_INFO_LIST
    {
        public int nCount;
        public ST_DOWNLOAD_DATA_INFO[] stDownLoadDataInfo;

        public void Clear()
        {
            this.nCount = 0;
            // Allocates every slot up front, so Get_DownloadDataInfo can index up to
            // DOWNLOAD_DATA_INFO_LIST_MAX without a null or bounds check.
            this.stDownLoadDataInfo = new ST_DOWNLOAD_DATA_INFO[DownloadData.DOWNLOAD_DATA_INFO_LIST_MAX];
            for (int i = 0; i < DownloadData.DOWNLOAD_DATA_INFO_LIST_MAX; i++)
                this.stDownLoadDataInfo[i].Clear();
        }
    }

    public class DownloadData
    {
        private static DownloadData pInstance = null;
        /// <summary>
        /// Held as a struct field, so element writes through it change the stored array in place.
        /// </summary>
        private ST_DOWNLOAD_DATA_INFO_LIST m_stDownloadDataInfoList;

        private string FILE_NAME_DOWNLOAD_DATA_INFO_LIST = "fnddil.bpdata";
        public static int DOWNLOAD_DATA_INFO_LIST_MAX = 50;

        private DownloadData()
        {
            Load_File_DownloadDataInfoList();
        }

        public static DownloadData GetInstance()
        {
            if (pInstance == null)
                pInstance = new DownloadData();

            return pInstance;
        }

        void Load_File_DownloadDataInfoList()
        {
            // Starts from a cleared list, so a missing or zero-length file still leaves 50 empty
            // slots in memory.
            Clear_DownloadDataInfoList();

            if (File_Mgr.FileManager.GetInstance().File_IsExist(FILE_NAME_DOWNLOAD_DATA_INFO_LIST))
            {
                long nFileSize = File_Mgr.FileManager.GetInstance().File_GetSize(FILE_NAME_DOWNLOAD_DATA_INFO_LIST);

                if (nFileSize == 0)
                    Save_File_DownloadDataInfoList();
                else
                {
                    byte[] btData = File_Mgr.FileManager.GetInstance().File_Load(FILE_NAME_DOWNLOAD_DATA_INFO_LIST);
                    // Replaces the cleared list wholesale with the deserialized one.
                    m_stDownloadDataInfoList = (ST_DOWNLOAD_DATA_INFO_LIST)File_Mgr.FileManager.GetInstance().GetByteArrayToObject(btData);
                }
            }
            else
            {
                Save_File_DownloadDataInfoList();
            }
        }

        public void Save_File_DownloadDataInfoList()
        {
            byte[] btData = File_Mgr.FileManager.GetInstance().GetObjectToByteArray(m_stDownloadDataInfoList);
            File_Mgr.FileManager.GetInstance().File_Save(FILE_NAME_DOWNLOAD_DATA_INFO_LIST, btData);
        }

        void Delete_File_DownloadDataInfoList()
        {
            File_Mgr.FileManager.GetInstance().File_Delete(FILE_NAME_DOWNLOAD_DATA_INFO_LIST);
        }

        void Set_DownloadDataInfoList(ST_DOWNLOAD_DATA_INFO_LIST stDownloadDataInfoList)
        {
            m_stDownloadDataInfoList = stDownloadDataInfoList;
        }

        void Clear_DownloadDataInfoList()
        {
            m_stDownloadDataInfoList.Clear();
        }

        int Get_Count_DownloadDataInfoList()
        {
            return m_stDownloadDataInfoList.nCount;
        }

        void Set_Count_DownloadDataInfoList(int nCount)
        {
            m_stDownloadDataInfoList.nCount = nCount;
        }

        public ST_DOWNLOAD_DATA_INFO Get_DownloadDataInfo(string strFileName)
        {
            // Linear search over all slots returns the first entry whose name matches.
            for (int i = 0; i < DOWNLOAD_DATA_INFO_LIST_MAX; i++)
            {
                if (m_stDownloadDataInfoList.stDownLoadDataInfo[i].strFileName == strFileName)
                    return m_stDownloadDataInfoList.stDownLoadDataInfo[i];
            }

            // On no match, returns a cleared record with version -1.
            ST_DOWNLOAD_DATA_INFO stDownLoadDataInfo = new ST_DOWNLOAD_DATA_INFO();
            stDownLoadDataInfo.Clear();
            return stDownLoadDataInfo;
        }

        /// <summary>
        /// nIndex must lie in 0 to 49. nCount and nSize stay unchanged, and nothing is written to
        /// disk here.
        /// </summary>
        public void Set_DownloadDataInfo(int nIndex, int nVersion, string strFileName)
        {
            m_stDownloadDataInfoList.stDownLoadDataInfo[nIndex].nVersion = nVersion;
            m_stDownloadDataInfoList.stDownLoadDataInfo[nIndex].strFileName = strFileName;
        }
    }
}
