/*
 * Saves the latest PvP session to PlayerPrefs and later reads it back to rejoin the game server.
 * PvPGameStart writes the reconnect room from CPacketProcessFunction as one pipe-separated string.
 * PvPGameCheck runs Check, which parses that string, rejects entries older than 30 minutes,
 * connects TCP socket 1 and sends the login. When any step fails, PvPGameCheck erases the entry
 * through PVPGameEnd. IsRetryConnect then reports once whether the check succeeded.
 */
using UnityEngine;
using System;
using System.Text;

namespace Network
{
    public class CPacketProcessContinueGame
    {
        // 가장 최근에 참여한 PVP 게임 점보.
        private NetBattleInvite m_RoomInfo;

        private int m_nStadiumIdx;

        /// <summary>
        /// PlayerPrefs key for the saved session, shared by PvPGameStart, Check and PVPGameEnd.
        /// </summary>
        private string m_strKey = "_pvp_game_data";

        private static CPacketProcessContinueGame m_Instance = null;
        public static CPacketProcessContinueGame GetInstance()
        {
            if (m_Instance == null)
            {
                m_Instance = new CPacketProcessContinueGame();
            }

            return m_Instance;
        }

        private bool Check()
        {
            // Cleared first, so every early return leaves IsRetryConnect reporting false.
            m_RoomInfo = null;

            if (!PlayerPrefs.HasKey(m_strKey)) return false;

            string data = PlayerPrefs.GetString(m_strKey);
            string[] strs = data.Split('|');

            // Fewer than eight pipe-separated fields means the entry is incomplete. Malformed
            // numbers in the fields are not caught here and throw from the parse calls.
            if (8 > strs.Length) return false;

            NetBattleInvite roominfo = new NetBattleInvite();
            long _tick = Convert.ToInt64(strs[0]);
            string _nick = strs[1];
            // The nickname is stored in Base64, whose characters never include '|', so a nickname
            // cannot break the split above.
            string _strnick = Encoding.UTF8.GetString(Convert.FromBase64String(_nick));
            Network_Web.Net_Data.GetInstance().m_strSend_OtherNick = _strnick;
            roominfo.m_strUserNickname = _strnick;
            roominfo.m_eBattleType = (E_PVPGAME_TYPE)int.Parse(strs[2]);
            roominfo.m_eMatchType = (E_PVPMATCH_TYPE)int.Parse(strs[3]);
            roominfo.m_nBattleKey = int.Parse(strs[4]);
            roominfo.m_nAddrIP = int.Parse(strs[5]);
            roominfo.m_strAddrIP = strs[6];
            roominfo.m_wAddrPort = ushort.Parse(strs[7]);

            long now = DateTime.Now.Ticks;
            long sub = now - _tick;
            // Age check: an entry saved 10 minutes ago passes. One saved 31 minutes ago fails at
            // the next test. A saved time in the future, such as after a clock change, fails here.
            if (0 >= sub) return false;

            TimeSpan timespan = new TimeSpan(sub);
            if (30 < timespan.TotalMinutes) return false;

            // 체크된 최고 최근값을 다른 곳에서 접근할 수 있도록 해는다.
            ushort port = roominfo.m_wAddrPort;
            string ip = roominfo.m_strAddrIP;

            string sConnect = string.Format("{0}:{1}", ip, port);

            // 게임 서버에 접속 시도
            CNetworkManager.GetInstance().Get_TcpSoket(1).SetIPnPort(sConnect);
            // An unreachable server returns false before any reconnect state is set, and
            // PvPGameCheck then deletes the saved entry.
            if (!CNetworkManager.GetInstance().Get_TcpSoket(1).Connect())
            {
                return false;
            }

            CPacketProcessFunction.GetInstance().m_RoomInfoReconnect = roominfo;
            CNetworkManager.GetInstance().m_bReconnectGameServer = true;
            CNetworkManager.GetInstance().m_netsend.Send_Login(1);

            //! << : 한 번 저장을 해놓아야 한다 >>
            m_RoomInfo = roominfo;
        
            return true;
        }

        /// <summary>
        /// One-shot: it clears the stored room, so a second call without a new Check returns false.
        /// </summary>
        public bool IsRetryConnect()
        {
            bool bRet = false;
            if (m_RoomInfo != null)
            {
                bRet = true;
            }

            m_RoomInfo = null;
            return bRet;
        }

        public int GetStadiumIndex()
        {
            return m_nStadiumIdx;
        }

        public void SetStadiumIndex(int nIdx)
        {
            m_nStadiumIdx = nIdx;
        }

        public bool PvPGameCheck()
        {
            if (!Check())
            {
                PVPGameEnd();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Does nothing when no reconnect room is set. Fields are written in the order Check reads
        /// them, with the current time first and the opponent nickname taken from Net_Data rather
        /// than from the room.
        /// </summary>
        public void PvPGameStart()
        {
            NetBattleInvite roominfo = CPacketProcessFunction.GetInstance().m_RoomInfoReconnect;
            if (roominfo == null)
            {
                return;
            }

            byte[] data = new byte[64];

            long now = DateTime.Now.Ticks;
            int AddrIP = roominfo.m_nAddrIP;
            int AddrPORT = roominfo.m_wAddrPort;
            int nType = (int)roominfo.m_eBattleType;
            int nKey = roominfo.m_nBattleKey;
            string _nick = Network_Web.Net_Data.GetInstance().m_strSend_OtherNick;
            string _strnick = Convert.ToBase64String(Encoding.UTF8.GetBytes(_nick));

            string session = string.Format("{0}|{1}|{2}|{3}|{4}|{5}|{6}|{7}", now, _strnick,
                (int)roominfo.m_eBattleType,
                (int)roominfo.m_eMatchType,
                roominfo.m_nBattleKey,
                roominfo.m_nAddrIP,
                roominfo.m_strAddrIP,
                roominfo.m_wAddrPort);
            PlayerPrefs.SetString(m_strKey, session);
            PlayerPrefs.Save();
            string tmp = PlayerPrefs.GetString(m_strKey);
        }

        public void PVPGameEnd()
        {
            m_RoomInfo = null;
            PlayerPrefs.DeleteKey(m_strKey);
            PlayerPrefs.Save();
        }
    }
}
