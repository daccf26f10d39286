namespace EnumList
{
    /// <summary>
    /// 발송 실패 시 리턴 값
    /// </summary>
    public enum eKAKAO_SEND_FAIL_TYPE
    {
        /// <summary>
        /// DENY is 0 and MAX is 6. The values are read in declaration order, so the order matters.
        /// </summary>
        DENY = 0,   //발송 거부
        TODAY,      //일일 최대 실패 건
        REDAY,      //재발송 대기
        DEVICE,     //이전 토큰과 등록 토큰 비교 후 다른 디바이스 체크
        LEAVE,      //해당 친구가 게임 탈퇴
        BLOCK,      //해당 친구가 발송 차단
        MAX
    }
}
