/*
 * Keeps one shared receiver that is created lazily, along with paging, retry and parsed-array
 * state for handling web responses. It also provides a digit-only string check and a way to turn a
 * JSON result into a display message. Callers reach the shared object through GetInstance,
 * although the public constructor still allows separate instances.
 */
using UnityEngine;
using BpJsonUnity;
using System.Security.Cryptography;
using System.Collections.Generic;
using System;

namespace Network_Web
{
    public partial class Net_Recv
    {
        private static Net_Recv pInstance = null;

        private const int SINGLE_MODE = 1;
        private const int BATTLE_MODE = 2;
        private const int SINGLE_HOMERUN_MODE = 3;
        private const int PVP_HOMERUN_MODE = 4;

        public bool m_bCreateTeam = false;

        private bool m_bLoginUpdate = false;

        private EnumList.eWEBCOMM m_eErrorRecvType = EnumList.eWEBCOMM.WEBCOMM_NONE;
        private EnumList.eWEBCOMM m_eErrorRecvType2 = EnumList.eWEBCOMM.WEBCOMM_NONE;

        public int m_nOtherPage = 0;
        public int m_nGiftPage = 0;
        private int m_nRetry = 0;

        private JSonUnityArray m_pArray = null;
        private JSonUnityArray m_pArray2 = null;
        private JSonUnityArray m_pArray3 = null;

        private JSonUnityArray m_pArray4 = null;
        private JSonUnityArray m_pArray5 = null;
        private JSonUnityArray m_pArray6 = null;

        private static Dictionary<string, int> s_KeyIndexMap = null;
        private static Predicate<Net_FriendManagement.ST_FRIEND_DATA> s_FriendDataMatch;
        private static Predicate<Net_FriendManagement.ST_FACEBOOK_REWARD> s_FacebookRewardMatch;
        private List<Data_Base.ST_GIFT_INFO> RecvItemList = new List<Data_Base.ST_GIFT_INFO>();

        public Net_Recv()
        {
        }

        /// <summary>
        /// The first call creates the instance, and every later call returns that same object.
        /// </summary>
        public static Net_Recv GetInstance()
        {
            if (pInstance == null)
            {
                pInstance = new Net_Recv();
            }
            return pInstance;
        }

        /// <summary>
        /// An empty string returns true because the loop never runs. Signs, spaces and decimal
        /// points return false.
        /// </summary>
        public bool IsNumber(string me)
        {
            foreach (char c in me)
            {
                if (!char.IsDigit(c))
                    return false;
            }
            return true;
        }

        public string GetResultMessage(JSonUnity json)
        {
            // With the "tw" locale, the numeric "value" is mapped to a localized text, so "105"
            // becomes the key ErrorCod_105. int.Parse throws if "value" is not an integer.
            if (Game_Setting.Get_Local() == "tw")
            {
                int nResult = int.Parse(json.GetValueWithKey("value"));
                string str = BpTextResourceManager.GetInstance().GetStringWithKey(string.Format("ErrorCod_{0}", nResult));
                // An "Empty" lookup result means there is no text, so the raw code is shown, for
                // example "Result Code 105".
                if (str.Equals("Empty")) str = string.Format("Result Code {0}", nResult);
                return str;
            }
            return json.GetValueWithKey("result_msg");
        }

    }
}
