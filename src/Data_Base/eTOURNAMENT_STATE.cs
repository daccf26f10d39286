/*
 * Numbers tournament phases 0 to 4 explicitly, with EMPTY at -1 for no phase and MAX 5.
 */
namespace Data_Base
{
    public enum eTOURNAMENT_STATE
    {
        eTOURNAMENT_STATE_EMPTY = -1,
        eTOURNAMENT_STATE_READY_JOIN = 0,
        eTOURNAMENT_STATE_JOIN = 1,
        eTOURNAMENT_STATE_ING = 2,
        eTOURNAMENT_STATE_PASS = 3,
        eTOURNAMENT_STATE_RESULT = 4,
        eTOURNAMENT_STATE_MAX
    }
}
