/*
 * Drives a native Android web view through static calls on a Java bridge class, passing the
 * GameObject's name as the first argument of every call. Each setter first caches its value in a
 * field, then forwards it only when the bridge exists and Create has run. Start calls Create and
 * then a coroutine that replays the cached rect, URL and close-button settings, so values set
 * before Start still reach the native view. Load events become callback types for the registered
 * delegate, and a close-button touch destroys the GameObject, whose OnDestroy tells the bridge to
 * Destroy.
 */
using UnityEngine;
using System.Collections;

namespace BpWebView
{
	public class BpWebViewUnit : MonoBehaviour
	{
		private const string m_sBridgeClassName = "bp.bridge.BridgeForWebView";

		public double CenterX = default(double);
		public double CenterY = default(double);
		public double Width = default(double);
		public double Height = default(double);
		public string URL = string.Empty;

		public bool ShowWebViewAtStarted = false;

		AndroidJavaClass m_bridgeClass = null;
		bool m_bIsUnityEditor = false;
		public Camera m_MainCameraForEditorView = null;

		bool m_bCreated = false;
		bool m_bActived = false;

		bool m_bButtonEnabled = false;
		double m_dButtonPositionX = default(double);
		double m_dButtonPositionY = default (double);

		BpWebViewCallbackDelegate m_webViewCallbackDelegate = null;

		public void SetRect(double x, double y, double width, double height)
		{
			CenterX = x;
			CenterY = y;
			Width = width;
			Height = height;

			if(null != m_bridgeClass && m_bCreated)
			{
				object[] args = { gameObject.name, x, y, width, height };
				m_bridgeClass.CallStatic("SetRect", args);
			}
		}

		public void SetAbsoluteWidth( double dAbsoluteWidth )
		{
			// The native side receives the pixel value, but the cached Width is a fraction of the
			// screen width, the units SetRectWithFullSize uses. For example, 540 on a 1080-wide
			// screen caches 0.5.
			Width = dAbsoluteWidth / Screen.width;

			if( null != m_bridgeClass && m_bCreated )
			{
				object[] args = { gameObject.name, dAbsoluteWidth };
				m_bridgeClass.CallStatic( "SetAbsoluteWidth", args );
			}
		}
		
		public void SetAbsoluteHeight( double dAbsoluteHeight )
		{
			Height = dAbsoluteHeight / Screen.height;

			if( null != m_bridgeClass && m_bCreated )
			{
				object[] args = { gameObject.name, dAbsoluteHeight };
				m_bridgeClass.CallStatic( "SetAbsoluteHeight", args );
			}
		}

		public void SetURL(string sURL)
		{
			URL = sURL;

			if(null != m_bridgeClass && m_bCreated)
			{
				object[] args = { gameObject.name, sURL };
				m_bridgeClass.CallStatic("SetURL", args);
			}
		}

		public void SetCloseButtonEnable(bool bButtonEnable)
		{
			m_bButtonEnabled = bButtonEnable;
			if(null != m_bridgeClass && m_bCreated)
			{
				object[] args = { gameObject.name, bButtonEnable };
				m_bridgeClass.CallStatic("SetCloseButtonEnable", args);
			}
		}

		public void SetCloseButtonPosition(double x, double y)
		{
			m_dButtonPositionX = x;
			m_dButtonPositionY = y;

			if(null != m_bridgeClass && m_bCreated)
			{
				object[] args = { gameObject.name, x, y };
				m_bridgeClass.CallStatic("SetCloseButtonPosition", args);
			}
		}

		public void SetEnableWebView(bool bActive)
		{
			m_bActived = bActive;

			if(null != m_bridgeClass && m_bCreated)
			{
				object[] args = { gameObject.name, bActive };
				m_bridgeClass.CallStatic("SetActive", args);
			}
		}

		void Create()
		{
			// Set even when the bridge is null, so the setters still check the bridge as well.
			m_bCreated = true;

			if(null != m_bridgeClass)
			{
				object[] args = { gameObject.name };
				m_bridgeClass.CallStatic("Create", args);
			}
		}

		void Destroy()
		{
			// Cleared before the native Destroy, so later setter calls only cache their values.
			m_bCreated = false;

			if(null != m_bridgeClass)
			{
				object[] args = { gameObject.name };
				m_bridgeClass.CallStatic("Destroy", args);
			}
		}

		public void Awake()
		{
			if( false == m_bIsUnityEditor )
			{
				// Built in Awake so the bridge exists before Start runs Create; if it stays null,
				// every setter just caches.
				m_bridgeClass = new AndroidJavaClass(m_sBridgeClassName);
			}
		}

		public void SetWebViewCallbackDelegate(BpWebViewCallbackDelegate webViewCallbackDelegate)
		{
			m_webViewCallbackDelegate = webViewCallbackDelegate;
		}

		public void SetRectWithFullSize()
		{
			SetRect(0, 0, 1, 1);
		}

		public bool IsActivated()
		{
			return m_bActived;
		}

		void Event_FinishLoad(string sValue)
		{
			DelegateCall(BpWebViewCallbackType.WebView_FinishLoad);
		}
		
		void Event_FailLoad(string sValue)
		{
			DelegateCall(BpWebViewCallbackType.WebView_FailLoad);
		}

		void Event_ButtonTouched(string sValue)
		{
			// Destroying the GameObject runs OnDestroy, which closes the native view; no delegate
			// callback is sent for this.
			DestroyObject(gameObject);
		}

		void DelegateCall(BpWebViewCallbackType callbackType)
		{
			if( null != m_webViewCallbackDelegate )
			{
				m_webViewCallbackDelegate( callbackType );
			}
		}

		void Start()
		{
			Create();

			StartCoroutine(FirstSetting());
		}

		IEnumerator FirstSetting(){
			// Waits one frame after Create before sizing the view, and another before loading the
			// URL.
			yield return null;
			
			SetRect(CenterX, CenterY, Width, Height);
			
			yield return null;
			
			SetURL(URL);
			
			SetCloseButtonEnable(m_bButtonEnabled);
			SetCloseButtonPosition(m_dButtonPositionX, m_dButtonPositionY);
			
			// Otherwise the view stays hidden until SetEnableWebView(true) is called.
			if(ShowWebViewAtStarted)
			{
				SetEnableWebView(true);
			}
		}

		void OnDestroy()
		{
			Destroy();
		}
	}
}
