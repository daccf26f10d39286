/*
 * Keeps a fixed table of up to 20 native text-field slots and forwards per-field commands to a
 * Java bridge class, keyed by slot ID. A caller first claims a slot with GetEmptyID, then creates
 * the field with AddTextField, then changes it with the Set* methods. Finally DeleteTextField asks
 * Java to remove the field and frees the slot. m_nIDManager marks each slot as free or taken, and
 * m_textFieldList holds the owning unit for taken slots. When the bridge is null, only this slot
 * bookkeeping runs.
 */
using UnityEngine;

namespace BpTextField
{
	public class BpTextFieldHelper
	{
		// Constant Class
		private const string m_sBridgeClassName						= "bp.bridge.BridgeForTextField";
		
		// Bridge Class
		private AndroidJavaClass m_bridgeClass						= null;
		
		/// <summary>
		/// Slot table: entry i is -1 when free and i when claimed, so a claimed entry always equals
		/// its own index.
		/// </summary>
		private int[] m_nIDManager									= null;
		/// <summary>
		/// Capacity of both tables; the constructor sizes the arrays from it and nothing changes it
		/// afterwards.
		/// </summary>
		private int m_nMaxTextfieldNum								= 20;
		private BpTextFieldUnit[] m_textFieldList					= null;

		private bool m_bIsUnityEditor								= false;
		
		/// <summary>
		/// Marks every slot free, then creates the bridge through InitBridge.
		/// </summary>
		private BpTextFieldHelper()
		{
			m_nIDManager											= new int[m_nMaxTextfieldNum];
			m_textFieldList											= new BpTextFieldUnit[m_nMaxTextfieldNum];
			
			for(int i=0; i< m_nMaxTextfieldNum; i++)
			{
				m_nIDManager[i]										= -1;
				m_textFieldList[i]									= null;
			}
			
			InitBridge();
		}
		
		private static BpTextFieldHelper pInstance					= null;
		
		public static BpTextFieldHelper GetInstance()
		{
			if(pInstance == null)
			{
				pInstance											= new BpTextFieldHelper();
			}
			
			return pInstance;
		}
		
		
		////////////////////////////////////////////////////////////////
		// Method
		///
		//	Native Functions, for android
		///
		////////////////////////////////////////////////////////////////		
		
		public int GetEmptyID()
		{
			// A linear scan claims the lowest free slot, e.g. with slots 0 and 1 taken and 2 free
			// it marks and returns 2; it returns -1 once all 20 slots are taken.
			for(int i=0; i<m_nMaxTextfieldNum; i++)
			{
				if( m_nIDManager[i] == -1 )
				{
					m_nIDManager[i]									= i;
					return i;
				}
			}
			
			return -1;
		}
		
		public void AddTextField(BpTextFieldUnit textField, int nTextFieldID, string sTextFieldObjectName, double dPosX, double dPosY, double dWidth, double dHeight, BpTextFieldKeyboardType keyboardType, double dFontSize, int nMaximumInputSize, string sText )
		{
			if(m_bridgeClass != null)
			{	// for android java
				// Array order is the argument order of the Java CreateTextField call; the keyboard
				// enum is sent as its int value.
				object [] objArg = {nTextFieldID, sTextFieldObjectName, dPosX, dPosY, dWidth, dHeight, (int)keyboardType, dFontSize, nMaximumInputSize, sText};
				m_bridgeClass.CallStatic("CreateTextField", objArg);				
			}
			
			// The unit is recorded whether or not a bridge exists, so slot ownership is tracked
			// either way.
			m_textFieldList[nTextFieldID]							= textField;
		}
		
		public void DeleteTextField(int nTextFieldID)
		{
			if(m_bridgeClass != null)
			{	// for android java
				object [] objArg = {nTextFieldID};
				m_bridgeClass.CallStatic("DeleteTextField", objArg);
			}
			
			// The slot is freed only after the Java delete call, so GetEmptyID cannot hand out
			// this ID again before that call has been made.
			DeleteID(nTextFieldID);
		}		
		
		
		
		public void SetText(int nTextFieldID, string sText)
		{
			if(m_bridgeClass != null)
			{	// for android java
				object [] objArg = {nTextFieldID, sText};
				m_bridgeClass.CallStatic("SetText", objArg);				
			}
		}
		
		public void SetHintString(int nTextFieldID, string sHintString)
		{
			if(m_bridgeClass != null)
			{	// for android java
				object [] objArg = {nTextFieldID, sHintString};
				m_bridgeClass.CallStatic("SetHintString", objArg);	
			}			
		}
		
		public void SetRect(int nTextFieldID, double dPosX, double dPosY, double dWidth, double dHeight)
		{
			if(m_bridgeClass != null)
			{	// for android java
				object [] objArg = {nTextFieldID, dPosX, dPosY, dWidth, dHeight};
				m_bridgeClass.CallStatic("SetRect", objArg);	
			}			
		}
		
		public void SetKeyboardType(int nTextFieldID, BpTextFieldKeyboardType keyboardType)
		{
			if(m_bridgeClass != null)
			{	// for android java
				object [] objArg = {nTextFieldID, (int)keyboardType};
				m_bridgeClass.CallStatic("SetKeyboardType", objArg);	
			}			
		}
		
		public void SetFontSize(int nTextFieldID, double dFontSize)
		{
			if(m_bridgeClass != null)
			{	// for android java
				object [] objArg = {nTextFieldID, dFontSize};
				m_bridgeClass.CallStatic("SetFontSize", objArg);	
			}			
		}
		
		public void SetMaximumInputSize(int nTextFieldID, int nMaximumInputSize)
		{
			if(m_bridgeClass != null)
			{	// for android java
				object [] objArg = {nTextFieldID, nMaximumInputSize};
				m_bridgeClass.CallStatic("SetMaximumInputSize", objArg);	
			}	
		}
		
		public void SetBackgroundColor(int nTextFieldID, Color color)
		{
			// Colour channels go from 0–1 floats to 0–255 ints by truncation, e.g. 0.5 becomes 127
			// and 1.0 becomes 255; Java receives them after the ID in alpha, red, green, blue
			// order.
			int nAlpha						= (int)(255 * color.a);
			int nRed						= (int)(255 * color.r);
			int nGreen						= (int)(255 * color.g);
			int nBlue						= (int)(255 * color.b);
			
			if(m_bridgeClass != null)
			{	// for android java
				object [] objArg = {nTextFieldID, nAlpha, nRed, nGreen, nBlue};
				m_bridgeClass.CallStatic("SetBackgroundColor", objArg);	
			}	
		}
		
		public void SetFontColor(int nTextFieldID, Color color)
		{
			// Same truncating alpha, red, green, blue conversion as SetBackgroundColor.
			int nAlpha						= (int)(255 * color.a);
			int nRed						= (int)(255 * color.r);
			int nGreen						= (int)(255 * color.g);
			int nBlue						= (int)(255 * color.b);
			
			if(m_bridgeClass != null)
			{	// for android java
				object [] objArg = {nTextFieldID, nAlpha, nRed, nGreen, nBlue};
				m_bridgeClass.CallStatic("SetFontColor", objArg);	
			}	
		}
		
		public void SetCursorVisible(int nTextFieldID, bool bCursorVisible)
		{
			if(m_bridgeClass != null)
			{	// for android java
				object [] objArg = {nTextFieldID, bCursorVisible};
				m_bridgeClass.CallStatic("SetCursorVisible", objArg);	
			}			
		}
		
		public void EnableTextFieldKeyboard(int nTextFieldID)
		{
			if(m_bridgeClass != null)
			{	// for android java
				object [] objArg = {nTextFieldID};
				// The Java method is named SetKeyboardEnable, not EnableTextFieldKeyboard.
				m_bridgeClass.CallStatic("SetKeyboardEnable", objArg);	
			}
		}
		
		public void DisableTextFieldKeyboard(int nTextFieldID)
		{
			if(m_bridgeClass != null)
			{	// for android java
				// This Java call is made without the text-field ID.
				m_bridgeClass.CallStatic("SetKeyboardDisable");	
			}
		}
		
		/// <summary>
		/// Clears slot nIndex only while it is claimed, that is, while it holds its own index; a
		/// free slot or an index outside 0–19 leaves both tables unchanged.
		/// </summary>
		private void DeleteID(int nIndex)
		{
			for(int i=0; i<m_nMaxTextfieldNum; i++)
			{
				if(i == nIndex && m_nIDManager[i] == i)
				{
					m_nIDManager[i]									= -1;
					m_textFieldList[i]								= null;
				}
			}
		}		
		
		///////////////////////////////////////////////////////////////
		///
		///	Initialize		Android
		///
		///////////////////////////////////////////////////////////////
		
		public void InitBridge()
		{
			// Public and also called from the constructor; each call replaces m_bridgeClass with a
			// new AndroidJavaClass for the same Java class.
			if(!m_bIsUnityEditor)
			{	// for android java
				// Init Bridges
				m_bridgeClass							= new AndroidJavaClass(m_sBridgeClassName);
			}
		}
	}
}
