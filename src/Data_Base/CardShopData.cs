namespace Data_Base
{
    using UnityEngine; 

    //====================================================================================
    // 
    // 카드샵 기본 정보
    //
	public class CardShopData
    {
        // 카드샵 패킷 데이터 저장 할 수 있도록
        public ST_CARDSHOP m_stCardShop;

        private static CardShopData pInstance = null;
        /// <summary>
        /// Lazily creates one shared instance with no locking. m_stCardShop is a struct, so its
        /// lists stay null until Clear is called on it.
        /// </summary>
        public static CardShopData GetInstance()
        {
            if (pInstance == null)
            {
                pInstance = new CardShopData();
            }
            return pInstance;
        }
    }

}
