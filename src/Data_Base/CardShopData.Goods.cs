namespace Data_Base
{
    using UnityEngine;
    using System.Collections.Generic;

    /// <summary>
    /// This is a struct, so copying it from a list gives a copy of the value fields, but the arrays
    /// are still shared by reference.
    /// </summary>
    public struct ST_GOODS_PLAYER
    {
        public int nIdx;	        // 쿼리 테이블 Idx
        public int state;	        // 판매상태
        public int[] gradeFlag;
        public int gradeFlag_0;
        public int gradeFlag_1;
        public int gradeFlag_2;
        public int gradeFlag_3;
        public int gradeFlag_4;
        public int gradeFlag_5;

        public string strName;	    // 선수 이름
        public string strDesc;	    // 선수 설명

        public int priceType;	    // 가격 타입
        public int[] nPrice;	    // 가격
        public int[] nBundle;	    // 번들

        public int icon;		    // icon
        public int vote;		    // vote
        public int stamp;		    // stamp

        public int productType;	    // 상품타입
        public int eventFlag;	    // 이벤트 전용상품 여부
        public int sale;

        public int eventPrice1;		    // 젬일때 이벤트 가격
        public int eventPrice2;		    // 코인일때 이벤트 가격
        public int eventPrice3;		    // 이벤트 가격 3
        public int eventPrice4;		    // 이벤트 가격 4
        
        /// <summary>
        /// Must run before nPrice, nBundle or gradeFlag is used, because a default struct leaves
        /// those arrays null.
        /// </summary>
        public void Clear()
        {
            nIdx = 0;
            state = 0;
            strName = string.Empty;
            strDesc = string.Empty;
            priceType = 0;
            nPrice = new int[4];
            nBundle = new int[4];
            // The gradeFlag_0 to gradeFlag_5 fields are not reset here; only this array is set to
            // -1.
            gradeFlag = new int[6];

            icon = 0;
            vote = 0;
            stamp = 0;
            productType = 0;
            // -1 is the reset value here, while the id and count fields reset to 0.
            eventFlag = -1;
            sale = -1;

            eventPrice1 = -1;		    // 젬일때 이벤트 가격
            eventPrice2 = -1;		    // 코인일때 이벤트 가격
            eventPrice3 = -1;		    // 이벤트 가격 3
            eventPrice4 = -1;		    // 이벤트 가격 4

            gradeFlag[0] = -1;		    // 선수 잠금 해제용 G, 5성 상품 선택 번호(0)	// 이벤트 이용권, 퍼펙, 5성 상품 선택 번호(0)
            gradeFlag[1] = -1;		    // 선수 잠금 해제용 G, 5성 상품 선택 번호(0)	// 해당 없음(1)
            gradeFlag[2] = -1;		    // 선수 잠금 해제용 G  5성 상품 선택 번호(0)	// 이벤트 이용권, 4성 랜덤 중복 없이 상품 선택 번호(0)
            gradeFlag[3] = -1;		    // 선수 잠금 해제용 G	5성 상품 선택 번호(0)	// 이벤트 이용권, 4성 랜덤 중복 상품 선택 번호(0)
            gradeFlag[4] = -1;		    // 선수 잠금 해제용 G	5성 상품 선택 번호(0)	// 이벤트 이용권, 3성 랜덤 중복 상품 선택 번호(0)
            gradeFlag[5] = -1;		    // 선수 잠금 해제용 G	5성 상품 선택 번호(0)	// 이벤트 이용권, 3성 랜덤 중복 상품 선택 번호(0)
        }
    }

    public struct ST_GOODS_EQUIPITEM
    {
        public int nIdx;	            // 쿼리 테이블 Idx
        public int state;	            // 판매상태
        public int priceType;	        // 가격 타입
        public int[] nPrice;	        // 가격
        public int[] nBundle;	        // 번들
        public int nFlag;	            // 해금/미해금

        public int sale;                // 세일 상품정보
        
        
        public int stamp;		        // stamp

        /// <summary>
        /// nPrice and nBundle get four entries each, one fewer than ST_GOODS_USEITEM gives.
        /// </summary>
        public void Clear()
        {
            nIdx = 0;
            state = 0;
            priceType = 0;
            nPrice = new int[4];
            nBundle = new int[4];

            stamp = 0;
            nFlag = -1;
            sale = -1;
        }
    }

    public struct ST_STRESS_REWARD_DATA
    {
        public int nType;
        public int nIndex;
        public int nCount;
        public int nTargetValue;
        public int nStartValue;

        public string strName;
        public string strItemName;

        public bool n_bCheck;

        /// <summary>
        /// Sets every number to -1 instead of 0, so 0 can still be a real type, index or count.
        /// </summary>
        public void Clear()
        {
            nType = -1;
            nIndex = -1;
            nCount = -1;
            nTargetValue = -1;
            nStartValue = -1;

            n_bCheck = false;

            strName = string.Empty;
            strItemName = string.Empty;

        }
    }

    public struct ST_GOODS_USEITEM
    {
        public int nIdx;	            // 쿼리 테이블 Idx
        public int state;	            // 판매상태
        public int priceType;	        // 가격 타입
        public int[] nPrice;	        // 가격
        public int[] nBundle;	        // 번들
        public int nFlag;	            // 해금/미해금

        public int sale;                // 세일 상품정보

        public int[] nEventPrice;       // 이벤트 가격

        public int stamp;		        // stamp

        /// <summary>
        /// nPrice, nBundle and nEventPrice each get five entries here, while ST_GOODS_EQUIPITEM
        /// uses four.
        /// </summary>
        public void Clear()
        {
            nIdx = 0;
            state = 0;
            priceType = 0;
            nPrice = new int[5];
            nBundle = new int[5];

            nEventPrice = new int[5];

            stamp = 0;
            nFlag = -1;
            sale = -1;
        }
    }

    public struct ST_CARDSHOP
    {
        public int nGoodsEventPlayerCnt;            // 이벤트 선수 카드 상품 개수
        public int nGoodsPlayerCnt;	                // 선수 카드 상품 개수
        public int nGoodsEquipItemCnt;	            // 장비아이템 상품 개수
        public int nGoodsUseItemCnt;	            // 사용 아이템 상품 개수
        public int nGoodsPackageItemCnt;	        // 패키지 사용 아이템 상품 개수 (1년 정액권, 퍼펙스틱)
        public int nGoodsVipUseItemCnt;             // VIP에 해당하는 상품 개수

        public List<ST_GOODS_PLAYER> stGoodsEventPlayer;		
        public List<ST_GOODS_PLAYER> stGoodsPlayer;
        public ST_GOODS_EQUIPITEM[] stGoodsEquipItem;
        public List<ST_GOODS_USEITEM> stGoodsUseItem;
        public List<ST_GOODS_USEITEM> stGoodsPackageItem;
        public ST_GOODS_USEITEM[] stGoodsVipUseItem;
        public ST_STRESS_REWARD_DATA stGoodsStressReward;


        /// <summary>
        /// Replaces every list and array with a new one, so any reference taken to the old ones
        /// keeps the old data.
        /// </summary>
        public void Clear()
        {
            nGoodsEventPlayerCnt = 0;
            nGoodsPlayerCnt = 0;
            nGoodsEquipItemCnt = 0;
            nGoodsUseItemCnt = 0;
            nGoodsPackageItemCnt = 0;
            nGoodsVipUseItemCnt = 0;

            stGoodsEventPlayer = new List<ST_GOODS_PLAYER>();
            stGoodsPlayer = new List<ST_GOODS_PLAYER>();
            // The fixed array sizes here must match the loop bounds below: 10 equipment items and
            // 100 VIP items.
            stGoodsEquipItem = new ST_GOODS_EQUIPITEM[10];
            stGoodsUseItem = new List<ST_GOODS_USEITEM>();
            stGoodsPackageItem = new List<ST_GOODS_USEITEM>();
            stGoodsVipUseItem = new ST_GOODS_USEITEM[100];
            stGoodsStressReward = new ST_STRESS_REWARD_DATA();

            // These lists are brand new and already empty, so these Clear calls change nothing.
            stGoodsEventPlayer.Clear();
            stGoodsPlayer.Clear();
            stGoodsUseItem.Clear();
            stGoodsPackageItem.Clear();
            // The element is a struct, so Clear runs on the field itself, and its string fields
            // become empty rather than null.
            stGoodsStressReward.Clear();

            for (int i = 0; i < 10; i++)
            {
                // Array elements are changed in place; this works for an array but would not
                // compile on a List of structs.
                stGoodsEquipItem[i].Clear();
            }

            for (int i = 0; i < 100; i++)
            {
                stGoodsVipUseItem[i].Clear();
            }
        }
    }

}
