using UnityEngine;

namespace SeldeTraInApp
{
	/// <summary>
	/// Unlike the others, this manager is itself the callback GameObject, so its name must stay
	/// "SeldeTraInAppManager".
	/// </summary>
	public class SeldeTraInAppManager : MonoBehaviour
	{
		/// <summary>
		/// MonoBehaviours are built by AddComponent; this constructor only resets fields.
		/// </summary>
		private SeldeTraInAppManager()
		{
			m_inappCallbackDelegate		= null;
            m_sGameJsonData             = null;
		}

		private static	SeldeTraInAppManager		pInstance			= null;

		private const string					m_sBridgeClassName	= "bp.bridge.BridgeForQUASARENInApp";

		private AndroidJavaClass				m_bridgeClass		= null;

		private bool							m_bIsUnityEditor	= false;

		public static SeldeTraInAppManager GetInstance()
		{
			if (pInstance == null)
			{
                // The object name is what the native side targets for purchase callbacks.
                GameObject holder = new GameObject("SeldeTraInAppManager");
                
                pInstance = holder.AddComponent<SeldeTraInAppManager>();
			}

			return pInstance;
		}
        
		private	SeldeTraInAppCallbackDelegate				m_inappCallbackDelegate;

        private string                                  m_sGameJsonData;
        /// <summary>
        /// Holds the last game data sent by the native side; null until a GameDataCallback arrives,
        /// and never cleared afterward.
        /// </summary>
        public string GameJsonData                      { get { return m_sGameJsonData; } private set { m_sGameJsonData = value; } }

        /**
	    * @brief InApp 결과 처리할 델리게이트를 등록한다.
	    * @param[in] inappCallbackDelegate InApp 결제 후 결과 전달받을 델리게이트
	    */
		public void SetInAppCallbackDelegate(SeldeTraInAppCallbackDelegate inappCallbackDelegate)
		{
			m_inappCallbackDelegate = inappCallbackDelegate;
		}

        /**
	    * @brief InApp 초기화. 콜백받을 GameObject는 이름을 "SeldeTraInAppManager"로 해주세요.
	    * @param[in] nUserSeq User 고유 번호
	    * @param[in] nUserDBNum User Shard 번호
	    * @param[in] nMarketType eBpInApp_MarketType 타입의 값
	    * @param[in] sRegistURL TID등록서버 URL
	    * @param[in] sVerifyURL ReceiptCheck서버 URL
	    * @param[in] sConsumeItemURL InApp아이템 소모처리 URL
	    * @param[in] sEncryptionKey 응답메시지 암호화AES Key
	    */
		public void Initialize(int nUserSeq, int nUserDBNum, eBpInApp_MarketType nMarketType, string sRegistURL, string sVerifyURL, string sConsumeItemURL, string sEncryptionKey)
		{
			// m_bridgeClass is set in Awake, so this call does nothing until Awake has run.
			if (m_bridgeClass != null)
			{
                // Seven positional arguments; the market enum is sent as its int value.
                object[] param = new object[7]{nUserSeq, nUserDBNum, (int)nMarketType, sRegistURL, sVerifyURL, sConsumeItemURL, sEncryptionKey};
				m_bridgeClass.CallStatic("Initialize", param);
			}
		}
		
        /**
	    * @brief InApp 상품 구매. (InApp 초기화가 정상적으로 되어있는 상태에서 호출할 것)
	    * @param[in] sProductID 구매할 상품 번호
	    * @param[in] sGameJsonData 인앱 구매 후 성공 시 게임으로 내려줄 Json 데이터 (Google Only)
	    * @param[in] bIsGiftToFriend 선물하기인지 여부
	    */
		public void Purchase(string sProductID, string sGameJsonData, bool bIsGiftToFriend )
		{
			// Assumes Initialize has already run; this side does not check.
			if (m_bridgeClass != null)
			{
                object[] param = new object[3]{sProductID, sGameJsonData, bIsGiftToFriend};
				m_bridgeClass.CallStatic("Purchase", param);
			}
		}

		/// <summary>
		/// Awake runs inside AddComponent, so the bridge exists before GetInstance returns.
		/// </summary>
		public void Awake()
		{
			if (m_bIsUnityEditor == false)
				m_bridgeClass		= new AndroidJavaClass(m_sBridgeClassName);
		}

		private void OnEnable()
		{
			GameObject.DontDestroyOnLoad(this.gameObject);
		}

        /// <summary>
        /// On success the error code is always 0 and the payload is the product ID.
        /// </summary>
        private void Event_QUASARENInAppPurchase_Success(string sProductID)
		{
			DelegateCall(SeldeTraInAppCallbackType.Purchase_Success, 0, sProductID);
		}

        /// <summary>
        /// Expects JSON with ErrorCode and ProductId keys; a parse failure reports -9001 with the
        /// text where a product ID would go.
        /// </summary>
        private void Event_QUASARENInAppPurchase_Fail_WithJSonData(string sJSonData)
		{
			BpJsonUnity.JSonUnity cJSonData		= new BpJsonUnity.JSonUnity(sJSonData);
			try
			{
				int		nError							= 0;
				// Keys here are PascalCase, unlike the errorCode used by customer support.
				if(int.TryParse(cJSonData.GetValueWithKey("ErrorCode"), out nError) == false)
				{
					DelegateCall(SeldeTraInAppCallbackType.Purchase_Fail, -9001, "JsonParse Error");
					return;
				}

				string	sProductId						= cJSonData.GetValueWithKey( "ProductId" );

				DelegateCall(SeldeTraInAppCallbackType.Purchase_Fail, nError, sProductId);
			}
			catch(System.Exception e)
			{
				DelegateCall(SeldeTraInAppCallbackType.Purchase_Fail, -9001, "JsonParse Error : " + e.ToString());
			}
		}

        /// <summary>
        /// Same parsing and error codes as the fail handler, but reported as Purchase_Cancel.
        /// </summary>
        private void Event_QUASARENInAppPurchase_Cancel_WithJSonData(string sJSonData)
        {
            BpJsonUnity.JSonUnity cJSonData     = new BpJsonUnity.JSonUnity(sJSonData);
            try
            {
                int     nError                          = 0;
                if (int.TryParse(cJSonData.GetValueWithKey("ErrorCode"), out nError) == false)
                {
                    DelegateCall(SeldeTraInAppCallbackType.Purchase_Cancel, -9001, "JsonParse Error");
                    return;
                }

                string  sProductId                      = cJSonData.GetValueWithKey("ProductId");

                DelegateCall(SeldeTraInAppCallbackType.Purchase_Cancel, nError, sProductId);
            }
            catch (System.Exception e)
            {
                DelegateCall(SeldeTraInAppCallbackType.Purchase_Cancel, -9001, "JsonParse Error : " + e.ToString());
            }
        }

        /// <summary>
        /// Only stores the data; callers read it through GameJsonData after a success event.
        /// </summary>
        private void Event_QUASARENInAppGameDataCallback(string sReceiptData)
        {
            m_sGameJsonData                         = sReceiptData;
        }

        /// <summary>
        /// Lets the native side turn on the game's loading indicator.
        /// </summary>
        private void Event_QUASARENInAppIndicatorShow(string sData)
        {
            BpIndicatorManager.GetInstance().ActiveIndicator();
        }
        
		/// <summary>
		/// The third argument is a product ID on success, and on failure either a product ID or an
		/// error text.
		/// </summary>
		private void DelegateCall(SeldeTraInAppCallbackType callbackType, int nError, string sProductID)
		{
			if (m_inappCallbackDelegate != null)
				m_inappCallbackDelegate(callbackType, nError, sProductID);
		}
	}
}
