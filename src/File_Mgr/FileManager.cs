/*
 * Singleton helper for local files. It builds a platform-specific directory, creates it when
 * missing, and saves, sizes, checks and deletes files there, either by name or by index into
 * strTableName. Loading works differently: File_Load and File_LoadToStr read TextAssets through
 * AssetBundleManager under c_dbfile. It also converts objects to and from byte arrays with
 * BinaryFormatter, returning null when that fails, and names a Boast.jpg file in the same
 * directory.
 */
using UnityEngine;
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace File_Mgr
{
    public class FileManager
    {
        /// <summary>
        /// Created on the first GetInstance call and shared from then on.
        /// </summary>
        static FileManager pInstance = null;

        public static FileManager GetInstance()
        {
            if (pInstance == null)
            {
                pInstance = new FileManager();
            }
            return pInstance;
        }

        /// <summary>
        /// Name table for the int overloads: index n maps to the nth name, e.g. 0 is srf_23, and an
        /// index past the end throws IndexOutOfRangeException.
        /// </summary>
        public string[] strTableName={"srf_23","srf_24","srf_25"
                                                        , "srf_26", "srf_27", "srf_28"
                                                        , "srf_11", "srf_12", "srf_13", "srf_32"
                                                        , "srf_14", "srf_33", "srf_34", "srf_35", "srf_36", "srf_40"
                                                        , "srf_41", "srf_47", "srf_48", "srf_50", "srf_51", "srf_52"
                                                        , "srf_54", "srf_55", "srf_56", "srf_42", "srf_43", "srf_44"
                                                        , "srf_45", "srf_46", "srf_49", "srf_53", "srf_57", "srf_22"

                                                        , "srf_1023", "srf_1024", "srf_1025"
                                                        , "srf_1026", "srf_1027", "srf_1028"
                                                        , "srf_1011", "srf_1012", "srf_1013"
                                                        , "srf_1060", "srf_1061", "srf_1062", "srf_1063", "srf_1064", "srf_1065", "srf_1066", "srf_1067"
                                                        , "srf_75", "srf_77", "srf_79", "srf_105", "srf_110", "srf_115", "srf_116", "srf_117", "srf_118", "srf_119"
                                                        , "5000"};

        #region File

        /// <summary>
        /// Root per platform: iOS uses the temporary cache path, Android a files folder beside
        /// persistentDataPath, and every other platform the project's Assets/StreamingAssets.
        /// </summary>
        public string GetFilePath(string filename)
        {
            string path=string.Empty;

            if (Application.platform == RuntimePlatform.IPhonePlayer)
                path =  Application.temporaryCachePath;
            else if(Application.platform == RuntimePlatform.Android)
            {
                path = Application.persistentDataPath;
                // Drops the last path segment, e.g. /x/y/z becomes /x/y and then /x/y/files.
                path = path.Substring(0, path.LastIndexOf("/"));
                path += "/files";
            }
            else
            {
			    path = Application.dataPath;
			    // e.g. a dataPath of /proj/Assets gives /proj, then /proj/Assets/StreamingAssets.
			    path = path.Substring(0, path.LastIndexOf("/"));
                path = System.IO.Path.Combine(path, "Assets/StreamingAssets");
            }
           
            // Creates the directory if it is absent, so any path lookup may create folders on
            // disk.
            DirectoryInfo pInfo = new DirectoryInfo(path);
            if (pInfo.Exists == false)
            {
                pInfo.Create();
            }

            return System.IO.Path.Combine(path, filename);
        }

        /// <summary>
        /// Builds the same path as GetFilePath, step for step.
        /// </summary>
        public string GetDataFilePath(string filename)
        {
            string path = string.Empty;
            if (Application.platform == RuntimePlatform.IPhonePlayer)
                path = Application.temporaryCachePath;
            else if (Application.platform == RuntimePlatform.Android)
            {
                path = Application.persistentDataPath;
                path = path.Substring(0, path.LastIndexOf("/"));
                path += "/files";
            }
            else
            {
                path = Application.dataPath;
                path = path.Substring(0, path.LastIndexOf("/"));
                path = System.IO.Path.Combine(path, "Assets/StreamingAssets");
            }

            DirectoryInfo pInfo = new DirectoryInfo(path);
            if (pInfo.Exists == false)
            {
                pInfo.Create();
            }
         
            return System.IO.Path.Combine(path, filename);
        }

        /// <summary>
        /// Serializes with BinaryFormatter into memory; a failure yields null instead of an
        /// exception, and the stream is closed either way.
        /// </summary>
        public byte[] GetObjectToByteArray(object obj)
        {
            MemoryStream memoryStream = new MemoryStream();

            BinaryFormatter bf = new BinaryFormatter();
            try
            {
                bf.Serialize(memoryStream, obj);
                return memoryStream.ToArray();
            }
            catch
            {
                return null;
            }
            finally
            {
                memoryStream.Close();
            }
        }
       
         /// <summary>
         /// Inverse of GetObjectToByteArray; callers must cast the result and treat null as a
         /// failed read. A null buffer throws from the MemoryStream constructor, which runs outside
         /// the try.
         /// </summary>
         public object GetByteArrayToObject(byte[] Buffer)
         {
            BinaryFormatter bf = new BinaryFormatter();
            MemoryStream memoryStream = new MemoryStream(Buffer);

            try
            {
                return bf.Deserialize(memoryStream);
            }
            catch
            {
                return null;
            }
        }

         /// <summary>
         /// Looks up the name in strTableName, then checks for the file under GetFilePath.
         /// </summary>
         public bool File_IsExist(int _nName)
         {
             string filepath = GetFilePath(strTableName[_nName]);

             return System.IO.File.Exists(filepath);
         }

         public bool File_IsExist(string _nName)
         {
             string filepath = GetFilePath(_nName);

             return System.IO.File.Exists(filepath);
         }

         /// <summary>
         /// Returns 0 both for a missing file and for an empty one.
         /// </summary>
         public long File_GetSize(int _nName)
         {
             string filepath = GetFilePath(strTableName[_nName]);
             if (System.IO.File.Exists(filepath))
             {     
                System.IO.FileStream file = new System.IO.FileStream(filepath, System.IO.FileMode.Open);
                long nsize = file.Length;
                file.Close();                

                 return nsize;
             }

             return 0;
         }


         public long File_GetSize(string _nName)
         {
             string filepath = GetFilePath(_nName);
             if (System.IO.File.Exists(filepath))
             {
                 System.IO.FileStream file = new System.IO.FileStream(filepath, System.IO.FileMode.Open);
                 long nsize = file.Length;
                 file.Close();

                 return nsize;
             }

             return 0;
         }

        /// <summary>
        /// WriteAllBytes creates the file or fully replaces an existing one.
        /// </summary>
        public void File_Save(int _nName, byte[] _data)
        {
            string filepath = GetFilePath(strTableName[_nName]);

            System.IO.File.WriteAllBytes(filepath, _data);
        }

        public void File_Save(string _nName, byte[] _data)
        {
            string filepath = GetFilePath(_nName);

            System.IO.File.WriteAllBytes(filepath, _data);

        }

        public byte[] File_Load(int _nName)
        {
            return File_Load(strTableName[_nName]);
        }

        /// <summary>
        /// Reads through AssetBundleManager as c_dbfile/&lt;name&gt;, not through GetFilePath like
        /// the save, size, check and delete methods.
        /// </summary>
        public byte[] File_Load(string _nName)
        {
            TextAsset myText = AssetBundleManager.GetInstance().LoadAsset_TextAsset(string.Format("c_dbfile/{0}", _nName));

            return myText.bytes;

        }

        public string File_LoadToStr(string _nName)
        {
            TextAsset myText = AssetBundleManager.GetInstance().LoadAsset_TextAsset(string.Format("c_dbfile/{0}", _nName));

            // TextAsset.ToString returns the asset's text content.
            return myText.ToString();

        }
        
        public void File_Delete(int _nName)
        {
            string filepath = GetFilePath(strTableName[_nName]);

            // File.Delete does nothing when the file is absent; the directory itself must exist,
            // which GetFilePath ensures.
            System.IO.File.Delete(filepath);
        }

        public void File_Delete(string _nName)
        {
            string filepath = GetFilePath(_nName);

            System.IO.File.Delete(filepath);
        }
        #endregion


        #region Boast

        /// <summary>
        /// Path of Boast.jpg in the shared directory; DeleteBoast removes that same file.
        /// </summary>
        public string GetBoastName()
        {
            return GetFilePath("Boast.jpg");
        }

        public void DeleteBoast()
        {
            System.IO.File.Delete(GetBoastName());
        }

        #endregion
    }
}
