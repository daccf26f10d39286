/*
 * Sends a game log entry as an HTTP form post and reports the outcome to one optional delegate.
 * The Instance property creates a GameObject with this component on first access, and init then
 * picks the endpoint from the server type. SendLog serialises the parameters into a BpLogParam
 * JSON body and adds it to a form with fixed destination and game code fields. It then starts a
 * coroutine that checks the request once per frame until it errors, finishes or runs past the
 * timeout.
 */
using System;
using System.Text;
using System.Collections;
using LitJson;
using UnityEngine;
using System.Security.Cryptography;

namespace SeldeTraLog 
{
    /// <summary>
    /// JsonMapper serialises this object directly, so the property names become the JSON keys of
    /// the log body. Renaming one changes what the server receives.
    /// </summary>
    class BpLogParam
    {
		public BpLogParam()
		{
		}

		public string I_GameCode { get; set; }
		public int    I_LogId { get; set; }
		public int    I_LogDetailId { get; set; }
		public string I_ChannelUserId { get; set; }
		public string I_PCSeq { get; set; }
		public string I_ConnectIP { get; set; }
		public JsonData I_LogDes { get; set; }
	}

	public class BpLogManager : MonoBehaviour
	{
		#region member variables
		private string							mUrl;

		private string 							mUrl_Tw	= "http://gamelog.example/";
		private string 							mUrl_Test = "http://203.0.113.10:8080/MaguLogServer/send.jsp";
		private string mGameCode = "ma92tw";

        /// <summary>
        /// Seconds of summed frame time after which a pending request is reported as timed out.
        /// </summary>
        float                                   m_fTimeoutSec = 50f;

		private BpLogManagerDelegate m_Delegate = null;
		#endregion

		#region public delegate
		public delegate void BpLogManagerDelegate(bool isFail, string responseString);
		#endregion

		// singleton
		private static BpLogManager _instance = null;
		public static BpLogManager Instance 
		{
			get
			{
				if( null == _instance )
				{
					_instance = new GameObject("BpLogManager").AddComponent<BpLogManager>();
					// init sets mUrl, which WaitForRequestRegist posts to, so it must run before
					// any SendLog.
					_instance.init();
				}

				return _instance;
			}
		}

		private void init()
		{
			// REAL and QA servers use the first endpoint; every other server type uses the test
			// endpoint.
			if( Game_Setting.Get_Server() == SERVER_TYPE.REAL || Game_Setting.Get_Server() == SERVER_TYPE.QA )	mUrl	= mUrl_Tw;
			else																									mUrl	= mUrl_Test;
		}

        public void SetEventDelegate(BpLogManagerDelegate eventDelegate)
		{
			m_Delegate	= eventDelegate;
		}

		public void SendLog(int nLogID, int nLogDetailID, int nAccountSeq, string userID, string sLogDescJsonString)
		{
			string body 		= 	generateBodyJsonString(nLogID, nLogDetailID, nAccountSeq, userID, sLogDescJsonString);
	
			WWWForm               	form				= new WWWForm();
			form.AddField("destination", "fenreto.mobile.gameLog");
			form.AddField("gamecode", mGameCode);
			
			Hashtable               header				= form.headers;
			header["Content-Length"]					= mGameCode.Length;
			header["Content-Type"]						= "application/x-www-form-urlencoded";

			form.AddField("body", body);
			
            StartCoroutine(WaitForRequestRegist(form));
		}

        private System.Collections.IEnumerator WaitForRequestRegist(WWWForm form)
        {
            WWW www                                     = new WWW(mUrl, form);

			float fDownloadTime							= 0.0f;

            if (www == null)
            {
                callDelegate(true, "Fail to Initialize WWW Instance");
            }
            else
            {
                while(true)
                {
                    yield return null;
                    
                    if (!string.IsNullOrEmpty(www.error))
                    {
                        callDelegate(true, www.error);
                        break;
                    }
                    
                    if (www.isDone)
                    {
                        if (www.bytesDownloaded == 0 || www.bytes == null)
                            callDelegate(true, www.error);
                        else
                            callDelegate(false, www.text);
                    
                        break;
                    }

					if (fDownloadTime > m_fTimeoutSec)
					{
						callDelegate(true, "Timed out for Requesting");
						break;
					}
					fDownloadTime += Time.deltaTime;
                }
            }
        }

		#region private functions
        private string generateBodyJsonString(int nLogID, int nLogDetailID, int nAccountSeq, string userId, string sLogDescJsonString)
        {
			// The description text is parsed into a JSON object here and nested in the body as an
			// object, not as a string. Invalid JSON makes JsonMapper throw out of SendLog before
			// any request starts.
			BpLogParam bpLogObj 						= new BpLogParam {
                I_GameCode					= mGameCode,
                I_LogId						= nLogID,
                I_LogDetailId				= nLogDetailID,
                I_ChannelUserId				= userId,
                I_PCSeq						= Convert.ToString(nAccountSeq),
                I_LogDes					= JsonMapper.ToObject( sLogDescJsonString ),
                I_ConnectIP					= "0",
            };

            StringBuilder builder				= new StringBuilder();
			JsonWriter writer					= new JsonWriter(builder);
			writer.PrettyPrint					= true;
			writer.IndentValue					= 2;
			JsonMapper.ToJson(bpLogObj, writer);
			string body							= builder.ToString();
			
			builder								= null;
			writer								= null;

            return body;
        }

        private void callDelegate(bool isFail, string responseString)
        {
			if (m_Delegate != null)
				m_Delegate(isFail, responseString);

			return;
        }
		#endregion
	}
}
