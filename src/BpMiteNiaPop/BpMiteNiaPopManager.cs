using UnityEngine;

namespace BpMiteNiaPop
{
    /// <summary>
    /// Singleton over the Java bridge of the exit banner shown on the back key ("kr" locale); the
    /// call is skipped when the bridge is null.
    /// </summary>
    public class BpMiteNiaPopManager
    {
        private const string m_sBridgeClassName = "bp.bridge.BridgeForMiteNiaPop";

        private AndroidJavaClass m_bridgeClass = null;

        private bool m_bIsUnityEditor = false;

        private static BpMiteNiaPopManager pInstance = null;

        public static BpMiteNiaPopManager GetInstance()
        {
            if (pInstance == null)
            {
                pInstance = new BpMiteNiaPopManager();
            }
            return pInstance;
        }

        private BpMiteNiaPopManager()
        {
            if (m_bIsUnityEditor == false)
                m_bridgeClass = new AndroidJavaClass(m_sBridgeClassName);
        }

        /// <summary>
        /// Opens the native exit banner; quitting the game is left to the native view.
        /// </summary>
        public void ShowExitView()
        {
            if (m_bridgeClass != null)
            {
                m_bridgeClass.CallStatic("ShowExitView");
            }
        }
    }
}
