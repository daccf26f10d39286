/*
 * Mission text array, fetched by key from the text resource manager on first use.
 */
namespace EnumList
{
    static class CHALLENGE_STRING
    {
        public static string[] m_strMission = BpTextResourceManager.GetInstance().GetStringArrayWithKey("EnumList_text0_1", 46);
    }

}
