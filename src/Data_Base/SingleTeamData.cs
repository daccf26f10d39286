/*
 * Loads per-locale team information and a short schedule version list from asset-bundle text
 * assets into a lazily created singleton. stTeamInfo.Init parses the binary team table into a
 * list, lookups find a team by its database index, and the logo helpers build resource names from
 * the team's logo number. Helpers that take a client-side team index first map it to a database
 * index through Database. Init has to run before any lookup, because the list starts out null.
 */
using UnityEngine;
using Util;
using System.Text;
using System.Collections.Generic;

namespace Data_Base {
    public class SingleTeamData
    {
        /// <summary>
        /// One parsed team row; the field order matches the order in which Init reads the values
        /// from the file.
        /// </summary>
        public struct stTeam
        {
            public int nTeamDBIndex;
            public string strShortName;
            public string strFullName;
            public string strSetdeckName;
            public string strEnglishName;
            public string strDesc;
            public int nUniformIndex;
            public int nLogoIndex;
        }

        public struct stTeamInfo
        {
            public List<stTeam> m_listTeamInfo;

            /// <summary>
            /// The kr, tw and jp locales each pick their own team file, and every other locale uses
            /// the US file. The list is reused and emptied first, so calling Init again reloads it
            /// instead of appending.
            /// </summary>
            public void Init()
            {
                TextAsset textAsset = null;
                if (m_listTeamInfo == null)
                {
                    m_listTeamInfo = new List<stTeam>();
                }

                m_listTeamInfo.Clear();

                if (Game_Setting.Get_Local() == "kr")
                {
                    textAsset = AssetBundleManager.GetInstance().LoadAsset_TextAsset("c_dbfile/teamInfo_KR");
                }
                else if (Game_Setting.Get_Local() == "tw")
                {
                    textAsset = AssetBundleManager.GetInstance().LoadAsset_TextAsset("c_dbfile/teamInfo_TW");
                }
                else if (Game_Setting.Get_Local() == "jp")
                {
                    textAsset = AssetBundleManager.GetInstance().LoadAsset_TextAsset("c_dbfile/teamInfo_JP");
                }
                else
                {
                    textAsset = AssetBundleManager.GetInstance().LoadAsset_TextAsset("c_dbfile/teamInfo_US");
                }

                byte[] dataArray = textAsset.bytes;
                int offset = 0;
                int strLen = 0;

                // The layout is a 2-byte team count, then for each team a 2-byte database index,
                // five strings each stored as a 2-byte length followed by that many UTF-8 bytes,
                // and 2-byte uniform and logo indexes. For example, a 3-byte short name moves
                // offset by 2 + 3 before the full name is read.
                int nTempSize = Utility.GetInstance().ByteToShort(dataArray, offset);
                offset += 2;
                for (int i = 0; i < nTempSize; i++)
                {
                    stTeam team_info = new stTeam();

                    team_info.nTeamDBIndex = Utility.GetInstance().ByteToShort(dataArray, offset);
                    offset += 2;

                    strLen = Utility.GetInstance().ByteToShort(dataArray, offset);
                    offset += 2;
                    team_info.strShortName = Encoding.UTF8.GetString(dataArray, offset, strLen);
                    offset += strLen;

                    strLen = Utility.GetInstance().ByteToShort(dataArray, offset);
                    offset += 2;
                    team_info.strFullName = Encoding.UTF8.GetString(dataArray, offset, strLen);
                    offset += strLen;

                    strLen = Utility.GetInstance().ByteToShort(dataArray, offset);
                    offset += 2;
                    team_info.strSetdeckName = Encoding.UTF8.GetString(dataArray, offset, strLen);
                    offset += strLen;

                    strLen = Utility.GetInstance().ByteToShort(dataArray, offset);
                    offset += 2;
                    team_info.strEnglishName = Encoding.UTF8.GetString(dataArray, offset, strLen);
                    offset += strLen;

                    strLen = Utility.GetInstance().ByteToShort(dataArray, offset);
                    offset += 2;
                    team_info.strDesc = Encoding.UTF8.GetString(dataArray, offset, strLen);
                    offset += strLen;

                    team_info.nUniformIndex = Utility.GetInstance().ByteToShort(dataArray, offset);
                    offset += 2;
                    team_info.nLogoIndex = Utility.GetInstance().ByteToShort(dataArray, offset);
                    offset += 2;

                    m_listTeamInfo.Add(team_info);
                }
            }

            /// <summary>
            /// Searches this struct's list for the index but reads the result from the singleton's
            /// list, so the position found points to the right team only when both lists hold the
            /// same rows, as with the singleton's own m_stTeamInfo. An unknown index falls back to
            /// the first team, and an empty list throws.
            /// </summary>
            public stTeam GetTeamInfo(int db_index) {                
                int nIndex = m_listTeamInfo.FindIndex((x) => (x.nTeamDBIndex == db_index) ? true : false);

                if (nIndex != -1) {
                    return SingleTeamData.GetInstance().m_stTeamInfo.m_listTeamInfo[nIndex];
                }

                return SingleTeamData.GetInstance().m_stTeamInfo.m_listTeamInfo[0];
            }

            /// <summary>
            /// Maps a text key to one of the team's strings; any other key returns the full name.
            /// </summary>
            public string GetTeamString(string key, int db_index) {            
                stTeam team = GetTeamInfo(db_index);

                switch (key) {
                case "TEAM_SAMSUNG": return team.strFullName;
                case "TEAM_name_text1": return team.strSetdeckName;
                case "TEAM_SAMSUNG_ENG": return team.strEnglishName;
                case "TEAM_DESC_SAMSUNG": return team.strDesc;
                case "TEAM_SHORT_SAMSUNG": return team.strShortName;
                default: return team.strFullName;
                }
            }

            //팀 로고 인게임에서 사용중인.
            public string InGameLogo(int _index, bool _fullName = false) {            
                // Maps the client index to a database index, then pads the logo number to two
                // digits, so logo 7 gives in_game_logo_s_07; the c_teamlogo/ prefix is added when
                // _fullName is true.
                int dbIndex = Database.GetInstance().GetTeamIndexClientToDB(_index);

                if (_fullName) {
                    return string.Format("c_teamlogo/in_game_logo_s_{0:00}", GetTeamInfo(dbIndex).nLogoIndex);
                }else {
                    return string.Format("in_game_logo_s_{0:00}", GetTeamInfo(dbIndex).nLogoIndex);
                }
            }

            //팀 로고 가이드에서 사용중인.
            public string TeamLogo(int _index, bool _fullName = false) {
                int dbIndex = Database.GetInstance().GetTeamIndexClientToDB(_index);
                if (_fullName) {
                    return string.Format("c_teamlogo/team_logo_{0:00}", GetTeamInfo(dbIndex).nLogoIndex);
                }else {
                    return string.Format("team_logo_{0:00}", GetTeamInfo(dbIndex).nLogoIndex);
                }
            }
        
            /// <summary>
            /// Works like TeamLogo but takes a database index directly and skips the
            /// client-to-database mapping.
            /// </summary>
            public string TeamLogoDBIdx(int _team_db_idx, bool _fullName = false) {
                if (_fullName) {
                    return string.Format("c_teamlogo/team_logo_{0:00}", GetTeamInfo(_team_db_idx).nLogoIndex);
                }else {
                    return string.Format("team_logo_{0:00}", GetTeamInfo(_team_db_idx).nLogoIndex);
                }
            }
        
            //작은 팀 로고
            public string SmallTeamLogo(int _index, bool _fullName = true) {
                // Unlike the other helpers, _fullName defaults to true here, so the c_teamlogo/
                // prefix is added unless the caller passes false.
                int dbIndex = Database.GetInstance().GetTeamIndexClientToDB(_index);

                if (_fullName) {
                    return string.Format("c_teamlogo/ui_small_team_{0:00}", GetTeamInfo(dbIndex).nLogoIndex);
                }else {
                    return string.Format("ui_small_team_{0:00}", GetTeamInfo(dbIndex).nLogoIndex);           
                }
            }
        
            //UI 로고
            public string UiTeamLogo(int _index, bool _fullName = false) {
                int dbIndex = Database.GetInstance().GetTeamIndexClientToDB(_index);
            
                if (_fullName) {
                    return string.Format("c_teamlogo/ui_team_logo_{0:00}", GetTeamInfo(dbIndex).nLogoIndex);
                }else {
                    return string.Format("ui_team_logo_{0:00}", GetTeamInfo(dbIndex).nLogoIndex);
                }
            }

            //db idx로 팀로고 얻어오기
            public string UiTeamLogoDBIdx(int db_idx, bool _fullName = false) {
                // Database-index version of UiTeamLogo, with no index conversion.
                if (_fullName) {
                    return string.Format("c_teamlogo/ui_team_logo_{0:00}", GetTeamInfo(db_idx).nLogoIndex);
                }else {
                    return string.Format("ui_team_logo_{0:00}", GetTeamInfo(db_idx).nLogoIndex);
                }
            }
        }
    
        #region define variable values.
        private static SingleTeamData pInstance = null;
        #endregion
        
        #region variables.	
        /// <summary>
        /// A struct held as a field, so Init called through GetInstance().m_stTeamInfo fills the
        /// stored value; calling Init on a local copy would leave the field's list unset if it was
        /// still null.
        /// </summary>
        public stTeamInfo m_stTeamInfo = new stTeamInfo();
        public List<int> m_listSingleVersions = new List<int>();
        #endregion
    
        public SingleTeamData() {		
        }

        public static SingleTeamData GetInstance() {	
            if (pInstance == null) {
                pInstance = new SingleTeamData();
            }
            return pInstance;
        }

        /// <summary>
        /// Reads only the first four 2-byte values of schedule_info into m_listSingleVersions and
        /// replaces what was there; any further bytes are not read.
        /// </summary>
        public void LoadSingleScheduleTable() {	
            if(m_listSingleVersions == null) {
                m_listSingleVersions = new List<int>() ;
            }
            m_listSingleVersions.Clear();
        
            TextAsset textAsset = AssetBundleManager.GetInstance().LoadAsset_TextAsset("c_dbfile/schedule_info");
            byte[] byteArray = textAsset.bytes;
        
            short nSize = 0;
            int nPos = 0;
            int nCount = 0;
        
            for(nCount = 0 ; nCount<4 ; ++nCount) {
                nSize = Utility.GetInstance().ByteToShort(byteArray , nPos);
                nPos += 2;
            
                m_listSingleVersions.Add(nSize);
            }
        
        }
    }
}
