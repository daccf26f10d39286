namespace EnumList
{
    public enum eSINGLE_PVP_SYNC
    {
        /// <summary>
        /// The values from 0 to 6 are steps in the flow.
        /// </summary>
        NONE = 0,

        LOADING_START,
        LOADING_END,

        PLAYINFO,

        SYNC_SAVEDATA_COMPLETE,
        REPLAY_PAGE,            //리플레이 중

        GAMERESULT_GRAY,        //게임 결과 전, BG Gray 처리 요청

        /// <summary>
        /// The change kinds jump to 100, so they stay apart from the step values even if steps are
        /// added.
        /// </summary>
        SYNC_SAVEDATA_CHANGE_AI = 100,
        SYNC_SAVEDATA_CHANGE_ROOMFIRED,
    }
}
