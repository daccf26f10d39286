/*
 * Loads per-locale pitch timing values and pitch start positions into a lazily created singleton.
 * LoadData reads two binary assets in turn. The first is a timing table split into batter and
 * pitcher lists; the second is a start position table split into normal and special lists by a
 * flag byte. Only the kr and tw locales select files.
 */
using System;
using System.Collections.Generic;
using Util;
using UnityEngine;

namespace Data_Base {
    public class SpecialFormData{
        #region variables definition.
        private static SpecialFormData pInstance = null;
        #endregion

        #region static variables
        /// <summary>
        /// Divisor that turns stored whole numbers into fractions, so a stored 1000 becomes 1.0.
        /// </summary>
        const float m_iTiming = 1000.0f;
	
        #endregion
    
        #region media variables.
        public List<float> m_fBatterTiming = new List<float>();
        public List<float> m_fPitcherTiming = new List<float>();
        //투구 시작 최소.
        const float m_iStartingPos = 10.0f;
        public List<Vector3> m_vPitchingBallStart_No = new List<Vector3>();
        public List<Vector3> m_vPitchingBallStart_Sp = new List<Vector3>();
        #endregion    
    
        public SpecialFormData() {
        }
    
        public static SpecialFormData GetInstance() {
            if (pInstance == null) {
                pInstance = new SpecialFormData();
            }
            return pInstance;
        }
    
        /// <summary>
        /// The lists are only appended to, so calling LoadData twice keeps two copies of every
        /// entry.
        /// </summary>
        public void LoadData() {
            TextAsset textAsset = null;
            //마구에 쪼개지는 값이 추가되어서 추가합니다.
            if (Game_Setting.Get_Local().Equals("tw")) {
                // For tw, the special list starts with a zero vector ahead of anything read from
                // the file, which shifts every loaded special position back by one place.
                m_vPitchingBallStart_Sp.Add(Vector3.zero);
            }

            switch(Game_Setting.Get_Local()) {
            case "kr" : textAsset = AssetBundleManager.GetInstance().LoadAsset_TextAsset("c_dbfile/SpecialFormTiming_KR"); break;
            case "tw" : textAsset = AssetBundleManager.GetInstance().LoadAsset_TextAsset("c_dbfile/SpecialFormTiming_TW"); break;
            }

            int nPos = 0;
            short nSize = 0;
            float fTiming = 0;
            // Each timing record holds two 2-byte values, batter then pitcher. A -1 is skipped, so
            // the two lists can differ in length; a stored 350 becomes 0.35.
            nSize = Utility.GetInstance().ByteToShort(textAsset.bytes , nPos);
            nPos += 2;
            for(int i = 0 ; i<nSize ; ++i) {
                fTiming = Utility.GetInstance().ByteToShort(textAsset.bytes , nPos);
                if (fTiming != -1) {
                    m_fBatterTiming.Add(fTiming/m_iTiming);
                }
                nPos += 2;
            
                fTiming = Utility.GetInstance().ByteToShort(textAsset.bytes , nPos);
                if (fTiming != -1) {
                    m_fPitcherTiming.Add(fTiming/m_iTiming);
                }
                nPos += 2;
            }

            switch (Game_Setting.Get_Local()) {
            case "kr" : textAsset = AssetBundleManager.GetInstance().LoadAsset_TextAsset("c_dbfile/Pitching_BallStart_KR"); break;
            case "tw" : textAsset = AssetBundleManager.GetInstance().LoadAsset_TextAsset("c_dbfile/Pitching_BallStart_TW"); break;
            }

            nPos = 0;
            // Each start record is 7 bytes: x, y and z as 2-byte values divided by 10 (125 becomes
            // 12.5), then a flag byte where 0 selects the normal list and any other value the
            // special list.
            nSize = Utility.GetInstance().ByteToShort(textAsset.bytes , nPos);
            nPos += 2;
            byte nListFlag = 0;
            Vector3 vStart = new Vector3();
            for(int i = 0 ; i<nSize ; ++i) {
                vStart.x = Utility.GetInstance().ByteToShort(textAsset.bytes , nPos) / m_iStartingPos;
                nPos += 2;
            
                vStart.y = Utility.GetInstance().ByteToShort(textAsset.bytes , nPos) / m_iStartingPos;
                nPos += 2;
            
                vStart.z = Utility.GetInstance().ByteToShort(textAsset.bytes , nPos) / m_iStartingPos;
                nPos += 2;

                nListFlag = textAsset.bytes[nPos];
                if (nListFlag == 0) {
                    m_vPitchingBallStart_No.Add(vStart);
                }else {
                    m_vPitchingBallStart_Sp.Add(vStart);
                }

                ++nPos;
            }
        }
    }
}
