/*
 * Stores the current match info as DES-encrypted XML in one data file and reads it back into the
 * match manager, and also offers plain XML byte helpers. A save serializes into memory first and
 * writes the file only after serialization succeeded. A load decrypts the whole file to a string
 * and then deserializes it. The text "NULL" signals a missing file, and a failed parse deletes the
 * file.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

namespace File_Mgr
{
	public class SaveLoad
	{
		private DESCryptoServiceProvider mCryptoProvider = null;
        /// <summary>
        /// Full path of the data file, resolved once by FileManager in the constructor; every save,
        /// load and delete uses it.
        /// </summary>
        string fileTotalPath;

		private readonly string SECRET_KEY = "CHANGEME";

		public SaveLoad () {
            string filename = "GameData.dat";

            fileTotalPath = FileManager.GetInstance().GetFilePath(filename);

			mCryptoProvider = new DESCryptoServiceProvider();
			// Key and IV are both the ASCII bytes of the same constant, so a file can only be
			// decrypted with the constant it was written with.
			mCryptoProvider.Key = Encoding.ASCII.GetBytes(SECRET_KEY);
			mCryptoProvider.IV = Encoding.ASCII.GetBytes(SECRET_KEY);
		}

		// Protected instance variable.
		private static SaveLoad _instance = null;

		// Public static member to hold the one instance of Singleton.
		public static SaveLoad instance
		{
			get
			{
				if ( _instance == null )
				{
					_instance = new SaveLoad();
				}
				
				return _instance;
			}
		}
        
        private void OnDestroy()
		{
			_instance = null;
		}
        public void Reset()
        {
            if (File.Exists(fileTotalPath))
            {
                File.Delete(fileTotalPath);
            }
        }

        public void Init() {
        }

		public void Del_Data() {
            if (File.Exists(fileTotalPath))
            {
                File.Delete(fileTotalPath);
            }
		}

		public void Save_Data() {
			SerializeEncryptObject(fileTotalPath, 
			                       GameManager.MatchManager.GetInstance().matchInfo, 
			                       typeof(Data_Base.MatchInfo), 
                                   mCryptoProvider);
		}

		/// <summary>
		/// Returns true only when the file decrypts and deserializes to a non-null MatchInfo, which
		/// then replaces the match manager's info; on false the current info is left untouched.
		/// </summary>
		public bool Load_data() {
            if (!File.Exists(fileTotalPath))
            {
                return false;
            }
            
            string readCache = LoadXmlFromEncryptFile(fileTotalPath, mCryptoProvider);

            // "NULL" comes back only if the file vanished after the check above; an empty string
            // from a failed read is passed on, fails to parse and deletes the file.
            if (!readCache.ToString().Equals("NULL")) {
                Data_Base.MatchInfo loaded = (Data_Base.MatchInfo)DeserializeObject (readCache);
                if (loaded == null) {
                    return false;
                }
                GameManager.MatchManager.GetInstance().matchInfo = loaded;
				return true;
			}

			return false;
		}

        /// <summary>
        /// Same read path as Load_data, but it returns the MatchInfo instead of installing it; null
        /// means missing or unreadable.
        /// </summary>
        public Data_Base.MatchInfo autoplay_Load()
        {
            if (!File.Exists(fileTotalPath))
            {
                return null;
            }
            
            string readCache = LoadXmlFromEncryptFile(fileTotalPath, mCryptoProvider);
            
            if (!readCache.ToString().Equals("NULL"))
            {
                return (Data_Base.MatchInfo)DeserializeObject(readCache);
            }
            return null;
        }
        public void autoplay_save(Data_Base.MatchInfo _match)
        {
            SerializeEncryptObject(fileTotalPath, _match, typeof(Data_Base.MatchInfo), mCryptoProvider);
        }

        /// <summary>
        /// Serializes match info as unencrypted UTF-8 XML into a memory stream and returns its
        /// bytes; on an exception it deletes the save file and returns null.
        /// </summary>
        public byte[] StringToMatchInfo(Data_Base.MatchInfo _match)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (StreamWriter writer = new StreamWriter(stream, Encoding.UTF8))
                {
                    try
                    {
                        XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                        // Mapping the empty prefix to the empty namespace keeps XmlSerializer from
                        // adding xsi and xsd declarations to the root element.
                        ns.Add(string.Empty, string.Empty);
                        XmlSerializer serializer = new XmlSerializer(typeof(Data_Base.MatchInfo));
                        serializer.Serialize(writer, _match, ns);
                        
                        return stream.ToArray();
                    }
                    catch (Exception ex)
                    {
                        File.Delete(fileTotalPath);
                        return null;
                    }
                }
            }
        }
        /// <summary>
        /// Parses XML bytes into a MatchInfo and returns null on any exception; unlike
        /// DeserializeObject it leaves the save file alone.
        /// </summary>
        public object PvpLoadData(byte [] _byte)
        {
            try
            {
                XmlSerializer SerializerObj = new XmlSerializer(typeof( Data_Base.MatchInfo));
                MemoryStream ms = new MemoryStream(_byte);
                XmlReaderSettings settings = new XmlReaderSettings();
                // A null resolver keeps the reader from loading external DTDs or entities.
                settings.XmlResolver = null;
                return SerializerObj.Deserialize(XmlReader.Create(ms, settings));
            }
            catch (Exception ex)
            {
                return null;
            }
        }

		/// <summary>
		/// Turns decrypted XML text into a MatchInfo; a parse failure deletes the save file, so a
		/// corrupt file is dropped and later loads simply report nothing saved.
		/// </summary>
		private object DeserializeObject(string pXmlizedString) {
			try
            {
				XmlSerializer Ser_obj = new XmlSerializer(typeof( Data_Base.MatchInfo) );
				MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(pXmlizedString));
				XmlReaderSettings settings = new XmlReaderSettings();
				settings.XmlResolver = null;
				return Ser_obj.Deserialize(XmlReader.Create(memoryStream, settings));
			}
			catch(Exception ex) {
                File.Delete(fileTotalPath);
				return null;
			}
		}

		private byte[] StringToUTF8ByteArray(string pXmlString) {
			UTF8Encoding encoding = new UTF8Encoding ();
			return encoding.GetBytes (pXmlString);
		}
		
		private void SerializeEncryptObject(string path, object obj, Type type, DESCryptoServiceProvider key) {
			bool serialized = false;
			using (MemoryStream fs = new MemoryStream()) {
				using (CryptoStream crypto = new CryptoStream(fs , key.CreateEncryptor(), CryptoStreamMode.Write)) {
					using (StreamWriter writer = new StreamWriter(crypto, Encoding.UTF8)) {
						try {
							XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
							ns.Add(string.Empty, string.Empty);
							XmlSerializer serializer = new XmlSerializer(type);
							serializer.Serialize(writer, obj, ns);
							serialized = true;
						}
						catch(Exception ex) {

						}
						finally {
							// Closing the crypto stream before ToArray flushes the final padded
							// DES block into the memory stream; ToArray still works on a closed
							// MemoryStream.
							writer.Close();
							crypto.Close();
							fs.Close();
						}
					}
				}
				// A failed serialize writes nothing, so the previous file stays as it was.
				if (serialized) {
					File.WriteAllBytes(path, fs.ToArray());
				}
			}
		}
		
		/// <summary>
		/// Decrypts the whole file into one string; it returns "NULL" when the file is missing and
		/// an empty string when the read throws.
		/// </summary>
		private string LoadXmlFromEncryptFile(string _filePath, DESCryptoServiceProvider key) {
			if(!File.Exists(_filePath)) {
				return "NULL";
			}
			
			using(FileStream fs = File.Open(_filePath, FileMode.Open)) {
				using (CryptoStream crypto = new CryptoStream(fs , key.CreateDecryptor(), CryptoStreamMode.Read)) {
					using (StreamReader reader = new StreamReader(crypto, Encoding.UTF8)) {
						try {
							return reader.ReadToEnd();
						}
						catch(Exception ex) {
							
						}
						finally {
							reader.Close();
							crypto.Close();
							fs.Close();
						}
					}
				}
			}
			
			return String.Empty;
		}
	}
}
