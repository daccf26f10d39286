/*
 * A MonoBehaviour for one text field that keeps its geometry, keyboard type, font, colours, text
 * and cursor setting in serialized fields. Awake chooses between a native field and an IMGUI
 * fallback. A native field is driven slot by slot through the BpTextFieldHelper singleton; the
 * fallback is drawn in OnGUI with a GUIStyle built by ApplyAttributes. OnEnable claims a helper
 * slot or builds the style and then sets m_bActivated, and OnDisable and OnDestroy release the
 * slot and clear that flag. Property setters store the new value and push it only while
 * m_bActivated is true, so values set earlier are applied at OnEnable.
 */
using UnityEngine;

namespace BpTextField
{	
	public class BpTextFieldUnit : MonoBehaviour
	{
		public Camera 	m_MainCameraForEditorView		= null;
		
		private bool m_bUsingEditor						= false;
		private bool m_bUseiPhone						= false;
		private bool m_bUseAndroid						= true;
		/// <summary>
		/// Decided in Awake from the platform flags; later methods branch on it to pick the native
		/// path or the GUI path.
		/// </summary>
		private bool m_bUseNative						= false;
		
		/// <summary>
		/// True only from OnEnable until OnDisable or OnDestroy; it gates every push to the helper
		/// or the style and keeps a native field from being deleted twice.
		/// </summary>
		private bool m_bActivated						= false;
		
		///////////////////////////////
		///
		///		Instances only UnityEditor
		///
		private GUIStyle m_guiStyle						= null;
		/// <summary>
		/// Pixel rectangle used by GUI.TextField, recomputed by ApplyAttributes from the fractional
		/// geometry.
		/// </summary>
		private Rect m_rPosition						= new Rect();
		///
		///	
		///////////////////////////////

		// textField Unique Instance
		private string m_sTextFieldName					= null;
		/// <summary>
		/// Helper slot ID while a native field exists, -1 otherwise; it is the key for every helper
		/// call.
		/// </summary>
		private int m_nIndex							= -1;
		
		// TextField Attributes
		[SerializeField]
		private string m_Text							= string.Empty;
		
		/// <summary>
		/// Centre offsets and size are fractions of the screen rather than pixels; ApplyAttributes
		/// shows how they become pixels.
		/// </summary>
		[SerializeField]
		private double m_CenterX						= 0.0;
		[SerializeField]
		private double m_CenterY						= 0.0;
		[SerializeField]
		private double m_Width							= 0.8;
		[SerializeField]
		private double m_Height							= 0.1;
		[SerializeField]
		private BpTextFieldKeyboardType m_keyboardType;
		
		[SerializeField]
		private double m_FontSize						= 15;
		[SerializeField]
		private int m_MaximumInputSize					= 50;
		
		[SerializeField]
		private Color m_BackgroundColor					= new Color(1f, 1f, 1f, 1f);
		[SerializeField]
		private Color m_FontColor						= new Color(0f, 0f, 0f, 1f);
		[SerializeField]
		private bool m_CursorVisible					= true;

		/// <summary>
		/// Called by CallDelegate for keyboard events; while it is null those events are dropped.
		/// </summary>
		private BpTextFieldUnityDelegate m_textFieldDelegate				= null;
		
		
		// Getter, Setter
		public double CenterX
		{
			get
			{
				return m_CenterX;
			}
			
			set
			{
				// Each geometry setter passes the other three current values through SetRect, so
				// one SetRect call updates the whole rectangle.
				SetRect(value, m_CenterY, m_Width, m_Height);
			}
		}
		
		public double CenterY
		{
			get
			{
				return m_CenterY;
			}
			
			set
			{
				SetRect(m_CenterX, value, m_Width, m_Height);
			}
		}
		
		public double Width
		{
			get
			{
				return m_Width;
			}
			
			set
			{
				SetRect(m_CenterX, m_CenterY, value, m_Height);
			}
		}
		
		public double Height
		{
			get
			{
				return m_Height;
			}
			
			set
			{
				SetRect(m_CenterX, m_CenterY, m_Width, value);
			}
		}	
		
		public BpTextFieldKeyboardType KeyboardType
		{
			get
			{
				return m_keyboardType;
			}
			
			set
			{
				SetKeyboardType(value);
			}
		}
		
		public double FontSize
		{
			get
			{
				return m_FontSize;
			}
			
			set
			{
				SetFontSize(value);
			}
		}
		
		public int MaximumInputSize
		{
			get
			{
				return m_MaximumInputSize;
			}
			
			set
			{
				SetMaximumInputSize(value);
			}
		}
		
		public string Text
		{
			get
			{
				return m_Text;
			}
			
			set
			{
				SetText(value);
			}
		}
		
		public Color BackGroundColor
		{
			get
			{
				return m_BackgroundColor;
			}
			
			set
			{
				SetBackgroundColor(value);
			}
		}
		
		public Color FontColor
		{
			get
			{
				return m_FontColor;
			}
			
			set
			{
				SetFontColor(value);
			}
		}
		
		public bool CursorVisible
		{
			get
			{
				return m_CursorVisible;
			}
			set
			{
				SetCursorVisible(value);
			}
		}
		
		////////////////////////////////////////////////////////////////
		// Method
		///
		//	TextField Function
		///
		////////////////////////////////////////////////////////////////		
		public void SetDelegate(BpTextFieldUnityDelegate textFieldDelegate)
		{
			m_textFieldDelegate							= textFieldDelegate;		
		}
		
		/// <summary>
		/// The fields are assigned before anything is pushed, because ApplyAttributes reads them
		/// back through the CenterX, CenterY, Width and Height properties.
		/// </summary>
		public void SetRect(double dCenterX, double dCenterY, double dWidth, double dHeight)
		{
			m_CenterX									= dCenterX;
			m_CenterY									= dCenterY;
			m_Width										= dWidth;
			m_Height									= dHeight;

			// If it does not support native, Do not set
			if(m_bActivated)
			{
				if(m_bUseNative)
				{
					BpTextFieldHelper.GetInstance().SetRect(m_nIndex, m_CenterX, m_CenterY, m_Width, m_Height);				
				}
				else
				{
					ApplyAttributes();
				}
			}
		}
		
		/// <summary>
		/// The hint is not stored, so a hint set before OnEnable or while disabled is never applied
		/// later.
		/// </summary>
		public void SetHintString(string sHintString)
		{
			if(m_bActivated && m_bUseNative)
			{
				BpTextFieldHelper.GetInstance().SetHintString(m_nIndex, sHintString);
			}			
		}

		public void SetCursorVisible(bool bCursorVisible)
		{
			m_CursorVisible								= bCursorVisible;
			
			if(m_bActivated && m_bUseNative)
			{
				BpTextFieldHelper.GetInstance().SetCursorVisible(m_nIndex, bCursorVisible);				
			}
		}
		
		public void EnableTextFieldKeyboard()
		{
			if(m_bActivated && m_bUseNative)
			{
				BpTextFieldHelper.GetInstance().EnableTextFieldKeyboard(m_nIndex);
			}
		}
		
		public void DisableTextFieldKeyboard()
		{
			if(m_bActivated && m_bUseNative)
			{
				BpTextFieldHelper.GetInstance().DisableTextFieldKeyboard(m_nIndex);
			}			
		}
		
		
		/// <summary>
		/// Takes one string so it can be reached through Unity's by-name message dispatch; it only
		/// overwrites m_Text and does not call the helper back.
		/// </summary>
		private void SyncTextCallback(string sSyncText)
		{
			m_Text							= sSyncText;
		}
		
		/// <summary>
		/// The string argument is ignored; each keyboard callback maps to one
		/// BpTextFieldCallbackType value and passes it to the delegate.
		/// </summary>
		private void KeyboardShowCallback(string sCallbackJsonData)
		{
			CallDelegate(BpTextFieldCallbackType.KeyboardShow);
		}
		
		private void KeyboardHideCallback(string sCallbackJsonData)
		{
			CallDelegate(BpTextFieldCallbackType.KeyboardHide);
		}

		private void KeyboardTouchDoneCallback(string sCallbackJsonData)
		{
			CallDelegate(BpTextFieldCallbackType.KeyboardTouchDone);
		}
		
		private void CallDelegate(BpTextFieldCallbackType callbackType)
		{
			if(m_textFieldDelegate != null)
			{
				m_textFieldDelegate(callbackType);				
			}
		}

		private void SetKeyboardType(BpTextFieldKeyboardType keyboardType)
		{
			m_keyboardType								= keyboardType;
			
			if(m_bActivated && m_bUseNative)
			{
				BpTextFieldHelper.GetInstance().SetKeyboardType(m_nIndex, keyboardType);
			}
		}
		
		private void SetFontSize(double dFontSize)
		{
			m_FontSize									= dFontSize;
			
			// If it does not support native, Do not set
			if(m_bActivated)
			{
				if(m_bUseNative)
				{
					BpTextFieldHelper.GetInstance().SetFontSize(m_nIndex, dFontSize);
				}
				else
				{
					ApplyAttributes();
				}
			}
		}
		
		private void SetMaximumInputSize(int nMaximumInputSize)
		{
			m_MaximumInputSize							= nMaximumInputSize;
			
			if(m_bActivated && m_bUseNative)
			{
				BpTextFieldHelper.GetInstance().SetMaximumInputSize(m_nIndex, nMaximumInputSize);
			}
		}
		
		private void SetText(string sText)
		{
			// Null is stored as an empty string, so m_Text and GUI.TextField never receive null.
			if(sText == null)
			{
				sText									= string.Empty;
			}
			
			m_Text										= sText;
			
			if(m_bActivated && m_bUseNative)
			{
				BpTextFieldHelper.GetInstance().SetText(m_nIndex, m_Text);				
			}						
		}
		
		private void SetBackgroundColor(Color color)
		{
			// Channels are copied one by one into the stored colour, while the passed colour
			// itself is what goes to the helper.
			m_BackgroundColor.a							= color.a;
			m_BackgroundColor.r							= color.r;
			m_BackgroundColor.g							= color.g;
			m_BackgroundColor.b							= color.b;
			
			// If it does not support native, Do not set
			if(m_bActivated)
			{
				if(m_bUseNative)
				{
					BpTextFieldHelper.GetInstance().SetBackgroundColor(m_nIndex, color);
				}
				else
				{
					ApplyAttributes();
				}
			}
		}

		private void SetFontColor(Color color)
		{
			m_FontColor.a								= color.a;
			m_FontColor.r								= color.r;
			m_FontColor.g								= color.g;
			m_FontColor.b								= color.b;
			
			if(m_bActivated)
			{
				if(m_bUseNative)
				{
					BpTextFieldHelper.GetInstance().SetFontColor(m_nIndex, color);
				}
				else
				{
					ApplyAttributes();
				}
			}
		}
		
		private void ApplyAttributes()
		{
			// textField rect
			m_rPosition.x								= (float)( Screen.width * ( CenterX + (1 - Width)/2 ) );
			// Negated because GUI y grows downward: on a 600-pixel-high screen, CenterY 0 and
			// Height 0.1 give y = 600 × 0.45 = 270 with height 60, so the field is centred;
			// CenterY 0.1 moves it up by 60 px.
			m_rPosition.y								= (float)( Screen.height * ( -CenterY + (1 - Height)/2 ) );
			// With x above, on a 1000-pixel-wide screen CenterX 0 and Width 0.8 give x = 1000 ×
			// 0.1 = 100 and width 800, centring the field horizontally.
			m_rPosition.width							= (float)( Screen.width * Width );
			m_rPosition.height							= (float)( Screen.height * Height );
			
			// Background color
			Texture2D texture							= new Texture2D(1,1);
			// A 1×1 texture filled with the background colour becomes the style background; Apply
			// uploads the pixel so it is drawn.
			Color bgColor								= new Color(m_BackgroundColor.r, m_BackgroundColor.g, m_BackgroundColor.b, m_BackgroundColor.a);
			
			texture.SetPixel(0,0, bgColor);
			texture.Apply();
			
			// Set Style
            m_guiStyle.alignment						= TextAnchor.MiddleLeft;
			// m_guiStyle is created in OnEnable's fallback branch, which has to run before this
			// method.
			m_guiStyle.normal.background				= texture;			
			m_guiStyle.normal.textColor					= m_FontColor;
			
			// Font size scales with screen height against a 600-pixel base: m_FontSize 15 gives 15
			// px at 600 pixels high and 30 px at 1200, truncated to int.
			m_guiStyle.fontSize							= (int)(Screen.height * m_FontSize/600);
		}
		
		
		////////////////////////////////////////////////////////////////
		// Call Back Method
		///
		//	Unity Method
		///
		////////////////////////////////////////////////////////////////
		// UnityMethod
		private void Awake()
		{
			// The editor flag takes precedence; otherwise native mode needs the Android or iPhone
			// flag.
			if(m_bUsingEditor)
			{	// UnityEditor setting
				m_bUseNative							= false;
			}
			else if(m_bUseAndroid || m_bUseiPhone)
			{
				m_bUseNative							= true;
			}
			else
			{
				m_bUseNative							= false;
			}
		}
		
		private void OnEnable()
		{
			if(m_bUseNative)
			{
				// GetEmptyID has to run first; the slot it returns is the ID for all helper calls
				// until OnDisable.
				m_nIndex = BpTextFieldHelper.GetInstance().GetEmptyID();

                BpTextFieldHelper.GetInstance().AddTextField(this, m_nIndex, gameObject.name, m_CenterX, m_CenterY, m_Width, m_Height, m_keyboardType, m_FontSize, m_MaximumInputSize, m_Text);
				// CreateTextField takes no colour or cursor arguments, so these are sent right
				// after the field is created.
				BpTextFieldHelper.GetInstance().SetBackgroundColor(m_nIndex, m_BackgroundColor);
				BpTextFieldHelper.GetInstance().SetFontColor(m_nIndex, m_FontColor);
				BpTextFieldHelper.GetInstance().SetCursorVisible(m_nIndex, m_CursorVisible);
			}
			else
			{
				// Create GUI Style
				m_rPosition								= new Rect();
				m_guiStyle								= new GUIStyle();
				
				ApplyAttributes();
			}

			// Set only after creation, so later property changes are forwarded; until now they
			// were only stored.
			m_bActivated								= true;
		}
		
		private void OnDisable()
		{
			if(m_bUseNative)
			{
				// Unity calls OnDisable before OnDestroy, and OnDisable clears m_bActivated, so
				// OnDestroy skips a second delete for the same slot.
				if(m_bActivated)
				{
					BpTextFieldHelper.GetInstance().DeleteTextField(m_nIndex);
					
				}
				m_nIndex									= -1;
			}

			m_bActivated									= false;
		}
		
		private void OnDestroy()
		{
			if(m_bUseNative)
			{
				if(m_bActivated)
				{
					BpTextFieldHelper.GetInstance().DeleteTextField(m_nIndex);					
				}
				m_nIndex									= -1;
			}
			
			m_bActivated									= false;
		}

		private void OnGUI()
		{           
			if(!m_bUseNative)
			{  
				if(m_bActivated)
				{             
                    // GUI.TextField returns the edited text on each GUI event, so m_Text is
                    // replaced on every OnGUI pass; the length limit passed here is 50 characters.
                    m_Text						            = GUI.TextField(m_rPosition, m_Text, 50, m_guiStyle);
				}
			}
		}
	}
}
