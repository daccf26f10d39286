namespace EnumList
{
    public enum eSEND_MESSAGE_TYPE
    {
        /// <summary>
        /// This is the only message type, at 0.
        /// </summary>
        KAKAO_INVITATION = 0, //메시지 3종 동시에 보내기     
        MAX
    }
}
