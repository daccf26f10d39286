namespace EnumList
{
    // 공지사항 열기 모드
    public enum eNOTICE_MODE
    {
        /// <summary>
        /// NONE is -1 so that "no value" sits outside the 0-based range. MAX is 6.
        /// </summary>
        NONE = -1,          // 값 없음
        WEBVIEW = 0,        // 웹 URL 읽어옴
        NORMAL,             // 임시팝업
        SYSTEM,             // 시스템 팝업
        ALLWAYS_MESSAGE,    // 매번 뜨는 공지
        MESSAGE,            // 로그인 할 때 한번만 뜨는 공지
        EVENT_WEBVIEW,      // 이벤트로 시작하는 배너영역에서 설정값 변경
        MAX,
    }
}
