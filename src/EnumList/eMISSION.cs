using UnityEngine;

namespace EnumList
{
    //미션 종류
    public enum eMISSION
    {
        /// <summary>
        /// DAY is 0. Each FIVE entry lies exactly 5 after its ONE entry, so SINGLE_FIVE is 6 and
        /// SINGLE_ONE is 1. MAX is 11.
        /// </summary>
        DAY = 0,

        SINGLE_ONE, //싱글 모드 1회
        BATTLE_ONE, //대전 모드 1회
        HOMERUN_ONE, //홈런 더비 1회
        HOMERUN_VS_ONE, //홈런더비 대전 1회
        CHALLENGE_ONE, //전설 도전 1회

        SINGLE_FIVE, //싱글 모드 5회
        BATTLE_FIVE, //대전 모드 5회
        HOMERUN_FIVE, //홈런 더비 5회
        HOMERUN_VS_FIVE, //홈런 대전 5회
        CHALLENGE_FIVE, //전설 도전 5회

        MAX,
    }
}
