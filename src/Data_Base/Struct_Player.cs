using UnityEngine;

namespace Data_Base
{
    // 레벨업 재료 데이터
    public struct stLevelUpData
    {
        // 공통
        public int idx;				// 인덱스
        public int grade;			// 등급
        public int level;			// 레벨
        public long exp;			// 경험치

        // 카드 테이블
        public int normalScore;             // 노말 카드 합성수치
        public int normalPrice;             // 노말 카드 가격

        public int speacailScore;           // 스페셜 카드 합성수치
        public int speacailPrice;           // 스페셜 카드 가격

        public int rareScore;               // 레어 카드 합성수치
        public int rarePrice;               // 레어 카드 가격

        public int platinumScore;           // 플래티넘 카드 합성수치
        public int platinumPrice;           // 플래티넘 카드 가격

        public int legendScore;             // 레전드 카드 합성수치
        public int legnedPrice;             // 레전드 카드 가격

        public int eliteScore;              // 엘리트 카드 합성수치
        public int elitePrice;              // 엘리트 카드 가격

        // GS 테이블
        public int[] price;					// 가격
        public int[] score;					// 합성수치

        public void Clear()
        {
            idx = -1;
            grade = -1;
            level = -1;
            exp = -1;

            normalScore = -1;
            normalPrice = -1;
            speacailScore = -1;
            speacailPrice = -1;
            rareScore = -1;
            rarePrice = -1;
            platinumScore = -1;
            platinumPrice = -1;
            legendScore = -1;
            legnedPrice = -1;
            eliteScore = -1;
            elitePrice = -1;

            // One price and one score per card type, each -1 until loaded.
            price = new int[(int)Database.CARD_TYPE.TYPE_MAX];
            score = new int[(int)Database.CARD_TYPE.TYPE_MAX];

            for (int i = 0; i < price.Length; ++i)
            {
                price[i] = -1;
                score[i] = -1;
            }
        }
    }

    public struct stLevelUpData2
    {
        // 정보
        public int grade;               // 등급
        public int level;               // 레벨
        public long exp;                // 경험치

        public void Clear()
        {
            // All fields zero.
            grade = 0;
            level = 0;
            exp = 0;
        }
    }
}
