//***************************************************************************
//	PVP 세션 정보 정의
//***************************************************************************

namespace Network
{
    /// <summary>
    /// Holds the opponent and server details of one PvP game; CPacketProcessContinueGame saves and
    /// restores these fields, in this order, as one pipe-separated string.
    /// </summary>
    public class NetBattleInvite
    {
        public string m_strUserNickname;

        public E_PVPGAME_TYPE m_eBattleType;
        public E_PVPMATCH_TYPE m_eMatchType;

        public int m_nBattleKey;
        public int m_nAddrIP;
        public string m_strAddrIP;
        public ushort m_wAddrPort;
    }
}
