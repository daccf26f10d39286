/*
 * Sends form POST requests from a persistent Unity object and hands each result to a callback. The
 * callback runs either directly from the sending coroutine or through a queue drained in Update.
 * BeginRequest wraps the JSON text in a form field. sendPacket then polls the request each frame,
 * applies a timeout, retries after a one-second pause, and reports success, the error text or
 * "timeout". When SetKey has supplied a key, outgoing text is shifted by it and Base64-encoded,
 * and response text is decoded the reverse way; InitKey turns this off. The key is static, so it
 * applies to every request.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using System;
using System.Collections.Generic;

// 응답으로 받은 정보를 전달하기~
public class WWWNetworkMessage
{
	/// <summary>
	/// Null or empty means success when Update dispatches the message.
	/// </summary>
	public string sError;
	/// <summary>
	/// Response body, already decoded when a key was set.
	/// </summary>
	public string sText;
	/// <summary>
	/// Passed back unchanged so one callback can tell requests apart.
	/// </summary>
	public EnumList.eWEBCOMM eType;
	public WWWCallbackDelegate resultDelegate;
}

public class WWWNetworkManager : MonoBehaviour
{
	#region 멤버 변수
	private static WWWNetworkManager pInstance;
	/// <summary>
	/// Created by Init_Start; Update skips dispatch while it is null.
	/// </summary>
	private Queue<WWWNetworkMessage> m_messageQueue;
	// for Send Data
	private byte[] m_data;
	private Hashtable m_headers = new Hashtable ();
	#endregion

	#region Constructor & Destructor
	public WWWNetworkManager ()
	{
	}
	#endregion
	/// <summary>
	/// Null means requests and responses travel as plain text.
	/// </summary>
	static string key = null;
	public static WWWNetworkManager GetInstance()
	{
		if (pInstance == null) {
			// Reuses a manager already in the scene before creating one. Init_Start runs only on
			// this first lookup, so the queue exists once GetInstance has been called.
			pInstance = FindObjectOfType(typeof(WWWNetworkManager)) as WWWNetworkManager;
			
			if (pInstance == null) {
				// 새로운 WWWNetworkManager 게임오브젝트 생성.
				GameObject newObj = new GameObject ();
				newObj.name = "WWWNetworkManager";
				pInstance = newObj.AddComponent<WWWNetworkManager> ();
				
				// destory 되지 않도록 설정.
				DontDestroyOnLoad (newObj);
			}

			pInstance.Init_Start ();
		}
		return pInstance;
	}
	// 바로 처리할 필요가 없는 초기 변수.
	public void Init_Start ()
	{
		if (m_messageQueue == null) {
			m_messageQueue = new Queue<WWWNetworkMessage> ();
		}
	}
	public static void InitKey()
	{
		key = null;
	}
	public static void SetKey(string sKey)
	{
		key = sKey;
	}
	#region encrypt function. Only plain to base64..
	
	public static string BPEncrypt_Base64(string plainText)
	{
		if (plainText == null) {
			// Null input is sent as the text "none".
			plainText = "none";
		}
		
		byte[] textByteAsUTF8 = System.Text.Encoding.UTF8.GetBytes(plainText);
		byte[] encryptedTextByteAsUTF8 = new byte[textByteAsUTF8.Length];
		
		for(int i=0; i<textByteAsUTF8.Length; i++)
		{
			char sourceChar = (char)textByteAsUTF8[i];
			// The key position lags the byte index by one: with a 3-character key, bytes 0, 1, 2,
			// 3 use key characters 2, 0, 1, 2. The key must be non-empty before this runs.
			int nKeyIndex = ((i % key.Length) - 1);
			char shiftChar = key[(nKeyIndex<0) ? (key.Length-1) : nKeyIndex];
			
			sourceChar = (char)(sourceChar + shiftChar);
			
			// Cutting the sum to a byte makes the shift wrap modulo 256.
			encryptedTextByteAsUTF8[i] = (byte)sourceChar;
		}
		
		return System.Convert.ToBase64String(encryptedTextByteAsUTF8);
	}	
	
	public static string BPDecrypt_Base64(string encryptedText)
	{
		byte[] encryptedTextByteAsUTF8;
		if (encryptedText == null) { //string is null
			encryptedTextByteAsUTF8 = System.Text.Encoding.UTF8.GetBytes("none");
		} else {
			// Null input decodes the UTF-8 bytes of "none"; text that is not Base64 makes
			// FromBase64String throw FormatException.
			encryptedTextByteAsUTF8 = System.Convert.FromBase64String(encryptedText);
		}
		
		byte[] decryptedTextByteAsUTF8 = new byte[encryptedTextByteAsUTF8.Length];
		
		for(int i=0; i<encryptedTextByteAsUTF8.Length; i++)
		{
			char sourceChar = (char)encryptedTextByteAsUTF8[i];
			int nKeyIndex = ((i % key.Length) - 1);
			char shiftChar = key[(nKeyIndex<0) ? (key.Length-1) : nKeyIndex];
			
			// Subtracting the same key character and cutting to a byte undoes BPEncrypt_Base64,
			// giving back the original UTF-8 bytes.
			sourceChar = (char)(sourceChar - shiftChar);
			
			decryptedTextByteAsUTF8[i] = (byte)sourceChar;
		}
		
		return System.Text.Encoding.UTF8.GetString(decryptedTextByteAsUTF8);
	}
	#endregion	
	public static void LogToFile(string logmsg)
	{
	}
	public void BeginRequest (string sURL, string sParamJsonString, WWWCallbackDelegate resultDelegate, bool bCallDelegateMainThread, EnumList.eWEBCOMM eType = EnumList.eWEBCOMM.WEBCOMM_NONE,
	                          int nRetryCount = 3, float fTimeOutSecond = 10f)
	{
		WWWForm wwwForm = new WWWForm ();
		if (m_data != null) {
			Array.Clear (m_data, 0, m_data.Length);
		}
		m_headers.Clear ();

		// The key is checked when the request is built, but the response is decoded with whatever
		// key is set when it arrives.
		if (key != null) {
			wwwForm.AddField ("param1", BPEncrypt_Base64 (sParamJsonString));
		} else {
			wwwForm.AddField ("param1", sParamJsonString);
		}

		m_data = wwwForm.data;
		// All attempts are handled inside the coroutine, and the callback is reached whatever the
		// outcome, if it is not null.
		StartCoroutine (sendPacket (sURL, wwwForm, resultDelegate, bCallDelegateMainThread, nRetryCount, fTimeOutSecond, eType));
	}
	// 코루틴 방식으로 구현.
	private IEnumerator sendPacket (string sURL, WWWForm wwwForm, WWWCallbackDelegate resultDelegate, bool bCallDelegateMainThread, int nRetryCount, float fTimeOutSecond, EnumList.eWEBCOMM eType)
	{
		// nRetryCount is the total number of attempts. With the default 3, the first try and two
		// retries are made, each failure followed by a one-second wait; 1 or less allows a single
		// attempt.
		int nCurRetry = nRetryCount - 1;
		WWW sendWWW = null;
		sendWWW = new WWW (sURL, wwwForm);

		bool bTimeOuted = false;
		while (true) {
			// Request Process..
			float fCurTime = 0f;
			
			bTimeOuted = false;
			while (true) {
				if (sendWWW.isDone) {
					break;
				}
				if (string.IsNullOrEmpty (sendWWW.error) == false) {
					break;
				}
				
				// The timer adds Time.deltaTime, so it measures scaled game time. A request still
				// running after fTimeOutSecond counts as failed.
				if (fCurTime > fTimeOutSecond) {
					bTimeOuted = true;
					break;
				}
				
				fCurTime += Time.deltaTime;
				yield return null;
			}
			
			if (string.IsNullOrEmpty (sendWWW.error) && bTimeOuted == false) {
				LogToFile("WWWNetworkManager Request Successed");
				break;
			} else {
				if (bTimeOuted) {
					LogToFile("WWWNetworkManager RequestFailed. TimeOut.");
				} else {
					LogToFile("WWWNetworkManager RequestFailed. message : " + sendWWW.error);
				}
				
				if (nCurRetry <= 0) {
					LogToFile("WWWNetworkManager RequestFailed. FailCallback!!!");
					break;
				} else {
					LogToFile("WWWNetworkManager RequestFailed. Retrying. RetryCount : " + nCurRetry);
					nCurRetry--;
				}
			}
			
			yield return new WaitForSeconds (1f);
			// A fresh WWW with the same form is sent for each retry.
			sendWWW = new WWW (sURL, wwwForm);
		}
		
		// Direct mode: the callback runs inside this coroutine right after the last attempt.
		if (bCallDelegateMainThread == false) {	// 호출한 스레드에서 바로 콜백을 호출시키는 경우.
			if (bTimeOuted) {
				if(resultDelegate != null) {
					resultDelegate.Invoke (eWWWNetworkResult.RESULT_ERROR, string.Empty, "timeout", eType);
				}
			} else if (string.IsNullOrEmpty (sendWWW.error)) {
				if(resultDelegate != null) {
					// Decoding assumes a Base64 body whenever a key is set.
					if (key != null) {
						string DecryptedText = BPDecrypt_Base64(sendWWW.text);
						resultDelegate.Invoke (eWWWNetworkResult.RESULT_OK, DecryptedText, string.Empty, eType);
					} else {
						resultDelegate.Invoke (eWWWNetworkResult.RESULT_OK, sendWWW.text, string.Empty, eType);
					}
				}
			} else {
				if (resultDelegate != null) {
					resultDelegate.Invoke (eWWWNetworkResult.RESULT_ERROR, string.Empty, sendWWW.error, eType);
				}
			}
		} else {	// maither thread 에서 콜백을 호출시키는 경우.

			// 메시지 큐에 메시지 등록.	

			WWWNetworkMessage message = new WWWNetworkMessage ();
			// Queued mode: the result waits for Update to call the callback.
			if (bTimeOuted) {
				message.sText = string.Empty;
				message.sError = "timeout";
			} else if (string.IsNullOrEmpty (sendWWW.error) == false) {
				message.sText = string.Empty;
				message.sError = sendWWW.error;
			} else {
				if (key != null) {
					message.sText = BPDecrypt_Base64(sendWWW.text);
				} else {
					message.sText = sendWWW.text;
				}
				// On success this copies the empty error, which Update reads as success.
				message.sError = sendWWW.error;
			}

			message.eType = eType;
			message.resultDelegate = resultDelegate;	// callback 형식은 바꾸지 말자. 뭔가가 하나라도 더 끼어들면 ㄴㄴ
			
			m_messageQueue.Enqueue (message);
		}
	}
	//=====================
	// Update
	//=====================	
	void Update ()
	{
		// 메시지 큐에 쌓인 데이터 처리.	
		if (m_messageQueue != null) {
			// The count is read once, so messages added while dispatching wait for the next
			// Update.
			int queueSize = m_messageQueue.Count;
			
			if (queueSize > 0) {
				for (int i = 0; i < queueSize; i++) {
					WWWNetworkMessage message = m_messageQueue.Dequeue ();
					if (message != null) {
						// callback 호출.
						if (string.IsNullOrEmpty (message.sError)) {
							if (message.resultDelegate != null) {
								message.resultDelegate.Invoke (eWWWNetworkResult.RESULT_OK, message.sText, string.Empty, message.eType);
							}
						} else {
							if (message.resultDelegate != null) {
								message.resultDelegate.Invoke (eWWWNetworkResult.RESULT_ERROR, string.Empty, message.sError, message.eType);
							}
						}
					}
				}
			}
		}
	}
		
	//============================================================
	// 받은 문자열을 디코딩해서 플레이어 데이터에 저장.
	//============================================================	
	public void PlayerBookSet_Bat(string strTemp)
	{
		
		StartCoroutine (Decode_Bat (strTemp));
	}
	private IEnumerator Decode_Bat(string strTemp)
	{	
		// Decoding happens at once when StartCoroutine runs the coroutine up to its first yield.
		strTemp = Util.Utility.Decode(strTemp);
		yield return strTemp;
		// Stored only after the yield, so PlayerData sees the new value on a later frame.
		Data_Base.PlayerData.GetInstance().m_nCheckBat = strTemp.ToCharArray();
	}	
	
	public void PlayerBookSet_Pit(string strTemp)
	{
		
		StartCoroutine (Decode_Pit (strTemp));
	}
	
	private IEnumerator Decode_Pit(string strTemp)
	{	
		strTemp = Util.Utility.Decode(strTemp);
		yield return strTemp;
		// Same delayed store as Decode_Bat, into m_nCheckPit.
		Data_Base.PlayerData.GetInstance().m_nCheckPit = strTemp.ToCharArray();
	}
}
