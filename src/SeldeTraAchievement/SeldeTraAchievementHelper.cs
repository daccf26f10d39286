using UnityEngine;
using BpJsonUnity;

namespace SeldeTraAchievement
{
    /// <summary>
    /// Thin wrapper over a static Java bridge class; every call does nothing when the class handle
    /// is null.
    /// </summary>
    public class SeldeTraAchievementHelper
    {
        private const string m_sBridgeClassName = "bp.bridge.BridgeForQUASARENAchievement";
        private AndroidJavaClass m_bridgeClass;
        private bool m_bIsUnityEditor;

		public SeldeTraAchievementHelper()
		{
            // The field is never assigned, so it is always false and the Java class is always
            // looked up.
            if(m_bIsUnityEditor == false)
            {
				m_bridgeClass = new AndroidJavaClass(m_sBridgeClassName);
            }
        }

        /**
* <br>SetCallbackGameObjectName
* <br> 함수 호출 즉시 결과가 반환된다.
*
* @version 1.0
*
* @param   sGameObjectName         Callback을 받을 GameObject 이름
*/
		public void SetCallbackGameObjectName(string sGameObjectName)
		{
			if(m_bridgeClass != null)
			{
				object[] parameters = { sGameObjectName };
				m_bridgeClass.CallStatic("SetCallbackGameObjectName", parameters);
			}
		}
				
		/**
* <br>업적 화면을 호출한다.
* <br>함수 호출 즉시 업적 화면이 호출되며, 결과는 callback 함수로 전달된다.
*
* @version 1.0
*
* @param   sTitleBarName       타이틀바 이름
*
* EventCallback :
*  SeldeTraAchievementEventType.Achievement_View_Success
*  SeldeTraAchievementEventType.Achievement_View_Fail
*  SeldeTraAchievementEventType.Achievement_DCL_Needed
*/
		public void ShowAchievementView(string sTitleBarName)
		{
			// Returns right away; the result comes back through the callback object set with
			// SetCallbackGameObjectName.
			if(m_bridgeClass != null)
			{
				object[] parameters = { sTitleBarName };
				m_bridgeClass.CallStatic("ShowAchievementView", parameters);
			}
		}


    }
}
