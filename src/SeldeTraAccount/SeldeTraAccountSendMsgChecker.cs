/*
 * Limits how often messages are sent, per message type and per receiver. Each registered type has
 * a minimum interval in seconds, and each recorded send stores a time for that receiver. A repeat
 * send to the same receiver is refused until the interval has passed. Times are DateTime.Now ticks
 * divided by 10,000,000, giving seconds on the local clock. A type must be registered with
 * MessageType_Add, or rebuilt by MessageHistory_DataLoad, before CanSendMessage or
 * IsKeyExistInTypeTerm accept it. The history can be pruned and written to or read from a binary
 * file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace SeldeTraAccount {
    /// <summary>
    /// A process-wide instance is reached through GetInstance. The constructor is public, so
    /// separate instances with their own history are also possible.
    /// </summary>
    public class SeldeTraAccountSendMsgChecker {
        
        /// <summary>
        /// Maps message type to a map from receiver ID to last send time in seconds. A type present
        /// here but missing from m_pDictTypeTerm is dropped by MessageHistory_DataUpdate.
        /// </summary>
        private Dictionary<int, Dictionary<string, double>> m_pDictTypeTimeStamp = new Dictionary<int, Dictionary<string, double>>();
        /// <summary>
        /// Maps message type to its minimum interval in seconds between sends to one receiver.
        /// </summary>
        private Dictionary<int, double> m_pDictTypeTerm = new Dictionary<int, double>();
        
        public SeldeTraAccountSendMsgChecker () {
        }
        
        private static SeldeTraAccountSendMsgChecker pInstance = null;
        
        public static SeldeTraAccountSendMsgChecker GetInstance()
        {
            if (pInstance == null)
            {
                pInstance = new SeldeTraAccountSendMsgChecker();
            }
            
            return pInstance;
        }
        
        /// <summary>
        /// The first registration wins: Add(1, 60) followed by Add(1, 30) keeps the 60-second
        /// interval. An existing history map for the type is left untouched.
        /// </summary>
        public void MessageType_Add (int messageType, double callTime) {
            if (m_pDictTypeTerm.ContainsKey (messageType) == false) {
                m_pDictTypeTerm.Add (messageType, callTime);
            }
            
            if (m_pDictTypeTimeStamp.ContainsKey (messageType) == false) {
                Dictionary<string, double> pDict = new Dictionary<string, double> ();
                m_pDictTypeTimeStamp.Add (messageType, pDict);
            }
        }

        /// <summary>
        /// Returns false for an unregistered type and true for a receiver with no recorded send.
        /// Otherwise it compares lastSend + interval with now. For example, with last 1000,
        /// interval 60 and now 1061 it returns true; at exactly 1060 it returns false.
        /// </summary>
        public bool CanSendMessage (int messageType, string userID) {

            double messageTime = 0.0;
            if ( m_pDictTypeTerm.TryGetValue (messageType, out messageTime) == false ) {
                return false;
            }

            Dictionary<string, double> pRecvIdDict = null;
            if ( m_pDictTypeTimeStamp.TryGetValue (messageType, out pRecvIdDict) == false ) {
                return false;
            }

            double lastSendTime = 0.0;
            // userID must not be null, because Dictionary.TryGetValue throws ArgumentNullException
            // for a null key.
            if( pRecvIdDict.TryGetValue (userID, out lastSendTime) == false ) {
                return true;
            }

            double currentTime = DateTime.Now.Ticks/(double)10000000;

            if( lastSendTime + messageTime < currentTime ) {
                // An expired entry is removed here; Message_TimeValueAdd records the next send.
                pRecvIdDict.Remove(userID);
                return true;
            }

            return false;
        }

        /**
* <br>메시지 보내기 후 발생하는 time value를 찾아서 넣어준다.
*
* @param   messageType            내부 구분
* @param   userID                 수신자 UserID
*
*/
        public void Message_TimeValueAdd(int messageType, string userID) {

            double currentTime = DateTime.Now.Ticks/(double)10000000;

            Dictionary<string, double> pRecvIdDict = null;
            if ( m_pDictTypeTimeStamp.TryGetValue (messageType, out pRecvIdDict) == false ) {
                return;
            }

            // The indexer inserts a new receiver or overwrites the existing send time.
            pRecvIdDict[userID] = currentTime;
        }


        /**
* <br>메시지 타입에 해당하는 보내기 타임 캐쉬값 조회
*
* @param   messageType             내부 구분
* @param   userID                  수신자 UserID
* @return 마지막으로 메세지를 보냈던 시간값 (0일경우 실제 메세지를 보냈던 적이 없다)
*/
        public double GetMessageSendTime (string UserID, int messageType) {
            
            // Returns 0 both for an unknown type and for a receiver never sent to, so 0 always
            // means no recorded send.
            Dictionary<string, double> dict = null;
            if (m_pDictTypeTimeStamp.TryGetValue (messageType, out dict) == false) {
                return 0;
            }
            
            double time = 0;
            if (dict.TryGetValue (UserID, out time) == false) {
                return 0;
            }
            return time;
        }
        
        /**
* <br>메시지 타입에 해당하는 보내기 남은시간을 조회한다.
*
* @param   userID
* @param   messageType
* @return 메시지를 보낸시점부터 (보내는 시점 + 보내기 간격) 시점까지의 실수값
*/
        public double GetMessageRemainTime(string UserID, int messageType)
        {
            // The result can be negative once the interval has passed. For example, last 1000,
            // interval 60 and now 1030 gives 30; at 1070 it gives -10. An unknown type or receiver
            // returns 0. Note the argument order is (UserID, messageType).
            double currentTime = DateTime.Now.Ticks/(double)10000000;
            
            // 메세지 타입으로 등록한 간격 구하기
            double messageTimeLimit = 0.0;
            if ( m_pDictTypeTerm.TryGetValue (messageType, out messageTimeLimit) == false ) {
                return 0;
            }
            
            // 구별자[타입, 유저[유저아이디, 타임] 찾기
            Dictionary<string, double> pRecvIdDict = null;
            if ( m_pDictTypeTimeStamp.TryGetValue (messageType, out pRecvIdDict) == false ) {
                return 0;
            }
            
            // 지정한 유저에게 보낸 시간 조회
            double lastSendTime = 0.0;
            if( pRecvIdDict.TryGetValue (UserID, out lastSendTime) == false ) {
                return 0;
            }
            
            return lastSendTime + messageTimeLimit - currentTime;
        }
        
        /**
* <br>누적시킨 Cache 에서 제한된 시간이 지난 값은 제거한다. 오래된 정보는 의미가 없고,
* <br>이 정보를 DB에 보관한다고해서 얻을수 있는 이득이 없기 때문에 거추장스러운 데이터를 제거해준다.
* <br><item type="구별자"> <item type="유저"> <item type="타임">
*/
        public void MessageHistory_DataUpdate() {
            
            // 구별자 루프
            List<int> arrNeedToDelete = new List<int>();
            // Deletions are collected in lists and applied after the loops, because removing from
            // a Dictionary while enumerating it throws InvalidOperationException.
            foreach(KeyValuePair< int, Dictionary< string, double > > KeyValue in m_pDictTypeTimeStamp) {
                int nType = KeyValue.Key;
                
                // 간격 눈운 값이 없다면 관리 삭제 대상
                double fUserType = 0.0;
                if( m_pDictTypeTerm.TryGetValue( nType, out fUserType ) == false ) {
                    arrNeedToDelete.Add( nType );
                    continue;
                }
                
                Dictionary< string, double > dict = KeyValue.Value;
                // 유저 루프
                List<string> arrUserIDNeedToDelete = new List<string>();
                foreach(KeyValuePair< string, double > Value in dict) {
                    double userTime = Value.Value;
                    double currentTime = DateTime.Now.Ticks/(double)10000000;
                    // 메시지 타입으로 등록한 간격이 지나면 관리삭제 대상
                    if( currentTime > userTime + fUserType ) {
                        arrUserIDNeedToDelete.Add(Value.Key);
                    }
                }
                
                for(int i = 0; i < arrUserIDNeedToDelete.Count; i++) {
                    dict.Remove(arrUserIDNeedToDelete[i]);
                }
            }
            
            for(int i = 0; i < arrNeedToDelete.Count; i++) {
                m_pDictTypeTimeStamp.Remove(arrNeedToDelete[i]);
            }
            
            arrNeedToDelete.Clear();
        }

        /// <summary>
        /// Removes every type entry as well as the receivers. Afterwards IsKeyExistInTypeTerm is
        /// false for all types until MessageType_Add or MessageHistory_DataLoad restores their
        /// maps.
        /// </summary>
        public void MessageHistory_Clear() {
            foreach(KeyValuePair< int, Dictionary< string, double > > KeyValue in m_pDictTypeTimeStamp)
            {
                if( KeyValue.Value.Count > 0 )
                {
                    KeyValue.Value.Clear();
                }
            }
            
            if( m_pDictTypeTimeStamp.Count > 0 )
            {
                m_pDictTypeTimeStamp.Clear();
            }
        }

        /// <summary>
        /// Writes the file as an int32 type count, then for each type an int32 type and an int32
        /// receiver count, then for each receiver an int32 byte length, the name bytes and a double
        /// time. BinaryWriter writes little-endian values.
        /// </summary>
        public void MessageHistory_DataSave() {
            
            // Pruning first keeps expired receivers and unregistered types out of the file.
            MessageHistory_DataUpdate();

            string filePath = pathForDocumentsFile(SeldeTraAccountSettings.c_sMessageHistoryDataFileName);
            
            if(File.Exists(filePath))
            {
                File.Delete(filePath);
            }
            
            FileStream stream = new FileStream(filePath, FileMode.Create);
            BinaryWriter writer = new BinaryWriter(stream); //FileStream객체로 BinaryWriter객체를 생성
            
            //덮어쓰기가 아니다. 첨부터 다시 쓴다 ^^ 차례대로 기록? 해야한다.
            int nSize = m_pDictTypeTimeStamp.Count;
            writer.Write( nSize );
            foreach(KeyValuePair< int, Dictionary< string, double > > KeyValue in m_pDictTypeTimeStamp)
            {
                int nType = KeyValue.Key;
                writer.Write( nType );
                
                int nUserSize = KeyValue.Value.Count;
                writer.Write( nUserSize );
                foreach( KeyValuePair< string, double > Value in KeyValue.Value )
                {
                    byte[] nameBytes = Encoding.Default.GetBytes(Value.Key);
                    int arrLen = nameBytes.Length;
                    writer.Write( arrLen );
                    writer.Write( nameBytes, 0, arrLen );

                    double dTime = Value.Value;
                    writer.Write( dTime );
                }
            }
            
            writer.Close();
            stream.Close();
        }
        
        /// <summary>
        /// Reads the layout written by MessageHistory_DataSave, in the same order. The load
        /// replaces the whole in-memory history, since it starts from an empty map.
        /// </summary>
        public void MessageHistory_DataLoad() {

            MessageHistory_Clear();
            
            string filePath = pathForDocumentsFile(SeldeTraAccountSettings.c_sMessageHistoryDataFileName);
            
            if(File.Exists(filePath))
            {
                FileStream stream = new FileStream(filePath, FileMode.Open);
                BinaryReader reader = new BinaryReader(stream); //FileStream객체로 BinaryReader객체를 생성

                int nSize = reader.ReadInt32();
                for (int i=0; i<nSize; i++)
                {
                    int nType = reader.ReadInt32();
                    int nUserSize = reader.ReadInt32();

                    Dictionary< string, double > pDict = null;
                    if( m_pDictTypeTimeStamp.TryGetValue( nType, out pDict ) == false )
                    {
                        pDict = new Dictionary< string, double >();
                    }
                    
                    for (int j=0; j<nUserSize; j++)
                    {
                        int LenOfString = reader.ReadInt32();
                        byte[] nameBytes = reader.ReadBytes(LenOfString);
                        string name = Encoding.UTF8.GetString(nameBytes);
                        double time = reader.ReadDouble();
                        pDict.Add(name, time);
                    }
                    
                    m_pDictTypeTimeStamp.Add(nType, pDict);
                }
                
                // Registered types absent from the file get an empty map, so IsKeyExistInTypeTerm
                // accepts them after loading.
                foreach(KeyValuePair< int, double > KeyValue in m_pDictTypeTerm)
                {
                    if( m_pDictTypeTimeStamp.ContainsKey( KeyValue.Key ) == false )
                    {
                        m_pDictTypeTimeStamp.Add( KeyValue.Key, new Dictionary< string, double >() );
                    }
                }

                reader.Close();
                stream.Close();
            }
            else
            {
                // With no file, every registered type starts with an empty history.
                foreach(KeyValuePair< int, double > KeyValue in m_pDictTypeTerm)
                {
                    int nType = KeyValue.Key;
                    
                    Dictionary<string, double> pDict = new Dictionary<string, double>();
                    m_pDictTypeTimeStamp.Add(nType, pDict);
                }
            }
        }

        /// <summary>
        /// Both maps must hold the type. A type loaded from the file but never registered with an
        /// interval is rejected here.
        /// </summary>
        public bool IsKeyExistInTypeTerm(int nMessageType)
        {
            if (m_pDictTypeTerm.ContainsKey (nMessageType) == false
                || m_pDictTypeTimeStamp.ContainsKey (nMessageType) == false) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes the history to disk and immediately reads it back, which also replaces the
        /// in-memory maps with what was written.
        /// </summary>
        public void Test_SAVE_LOAD() {
            MessageHistory_DataSave();
            MessageHistory_DataLoad();
        }

        /// <summary>
        /// Picks the folder by platform: persistentDataPath on iPhone and Android, and
        /// Application.dataPath on every other platform. The filename is appended with Path.Combine
        /// or a "/" separator.
        /// </summary>
        private string pathForDocumentsFile( string filename )
        {
            string MediaDir = "none";
            string Tempfilename = "none";

            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                MediaDir = Application.persistentDataPath;
                return Path.Combine (MediaDir, filename);
            }

            if (Application.platform == RuntimePlatform.Android)
            {
                MediaDir = Application.persistentDataPath;
                MediaDir.Replace('\\', '/');
                Tempfilename = MediaDir + "/" + filename;
                return Tempfilename;
            }

            MediaDir = Application.dataPath;
            MediaDir.Replace('\\', '/');
            Tempfilename = MediaDir + "/" + filename;
            return Tempfilename;
        }
    }
}
