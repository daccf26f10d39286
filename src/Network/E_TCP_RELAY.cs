using UnityEngine;

namespace Network {
    //--Relay 공통--
    #region E_TCP_RELAY ..
    //Relay 프로토콜
    public enum E_TCP_RELAY : short
    {
        /// <summary>
        /// 이모션 
        /// </summary>>
        RELAYMSG_PUBLIC_EMOTICON = 0, //"이모션 보내기"//
        /// <summary>
        /// 쿠팬인포
        /// </summary>
        RELAYMSG_PUBLIC_PVPCHAT = 1, //"(요청)쿠팬인포보내기"// 
        /// <summary>
        /// 아이템정보공유
        /// </summary>
        RELAYMSG_PUBLIC_ITEMINFO = 2, //"(요청)아이템정보공유"// 
        /// <summary>
        /// 교체 - 응답(채널)
        /// </summary>
        RELAYMSG_PUBLIC_CARDCHANGE = 3, //"카드변경 보내기"//
        /// <summary>
        /// 싱크맞추기 
        /// </summary>
        RELAYMSG_PUBLIC_SYNCPACKET = 4, ///*싱크맞추기 패킷 "
        /// <summary>
        /// 리매치 요청 && 수락, 불능 
        /// </summary>
        RELAYMSG_PUBLIC_REMATCH_OK = 5, //"리매치 요청 && 수락, 불능"// 

        /// <summary>
        /// Codes 6 to 9 are unused, so the homerun costume exchange sits at 10 and the league
        /// in-game codes start at 20. Both players must agree on every value, so existing numbers
        /// should never be renumbered or reused.
        /// </summary>
        RELAYMSG_HOMERUN_COSTUMEINFO = 10, //"홈런코스튬교환"//

        /// <summary>
        /// 리그 투구시 보내는 패킷 
        /// </summary>
        RELAYMSG_LEAGUE_INGAME_PITCHER_PITCHING        = 20, //"리그 투구시 보내는 패킷"//
        /// <summary>
        /// 리그 타석에서의 타격 결과
        /// </summary>
        RELAYMSG_LEAGUE_INGAME_BATTER_BATTING          = 21, //"리그 타석에서의 타격 결과"//
        /// <summary>
        /// 리그 출루후 진로 선택 번호 
        /// </summary>
        RELAYMSG_LEAGUE_INGAME_NOTI_BATTLE_SYNC_DATA   = 22, //"리그 출루후 진로 선택 번호 "//
        /// <summary>
        /// 피쳐 견제
        /// </summary>
        RELAYMSG_LEAGUE_INGAME_PITCHER_HOLDRUN         = 23, //"리그 출루후 진로 - 피쳐 견제 보내기 "//
        /// <summary>
        /// 리그 출루후 진로 - 공격자 주루 플레이
        /// </summary>
        RELAYMSG_LEAGUE_INGAME_BATTER_STEAL            = 24, //"리그 출루후 진로 - 공격자 주루 플레이"//
        /// <summary>
        /// 리그 인게임 이모티콘 시퀀스 전달 
        /// </summary>
        RELAYMSG_LEAGUE_INGAME_EMOTICON                = 25, //"리그 인게임 이모티콘 시퀀스 전달 "//
        /// <summary>
        /// 심판진 판정범위
        /// </summary>
        RELAYMSG_LEAGUE_INGAME_JUGMENTEVENT            = 26, //"리그 심판진 판정범위"//
        /// <summary>
        /// 야수 포지션
        /// </summary>
        RELAYMSG_LEAGUE_INGAME_SETFORMATION            = 27, //"리그 야수 포지션"//
        /// <summary>
        /// 심판진 선택
        /// </summary>
        RELAYMSG_LEAGUE_INGAME_JUGMENTSET              = 28, //"리그 심판진 선택"//
        /// <summary>
        /// 러너
        /// </summary>
        RELAYMSG_LEAGUE_INGAME_RUNNER_ARRIVE           = 29, //"리그 러너 도착"//
        /// <summary>
        /// 선수 교체
        /// </summary>
        RELAYMSG_LEAGUE_INGAME_PLAYER_CHANGE           = 30, //"리그 선수 교체"//
 
        /// <summary>
        /// 경기 상태 절대값 요청
        /// </summary>
        RELAYMSG_LEAGUE_INGAME_STATE_TIMER_NOTI        = 31, //"리그 경기 상태 절대값 요청"//
 
        /// <summary>
        /// 심판진 변경알림
        /// </summary>
        RELAYMSG_LEAGUE_INGAME_NOYIFYCATION            = 32, //"리그 심판진 변경알림"//
        /// <summary>
        /// 도루
        /// </summary>
        RELAYMSG_LEAGUE_INGAME_DEFENDER_THROW          = 33, //"리그 수비팀 도루시 진루할지 아닌지"//
         
        /// <summary>
        /// This member holds the last used code, 34, and carries no message of its own. A new
        /// league code placed after it continues from 35 unless given an explicit value.
        /// </summary>
        RELAYMSG_LEAGUE_INGAME_______                 = 34, //"빈다"//
  
    }
    #endregion
}
