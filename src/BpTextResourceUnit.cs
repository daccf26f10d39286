/*
 * Loads its own table of localized strings from an XML text list and formats lookups. It is for
 * callers that need a table separate from the shared one in BpTextResourceManager. Loading from
 * Unity Resources, a device file or an in-memory string follows the manager's steps: pick the
 * country-suffixed name, parse, then rebuild the table in InitXMLData. Lookups return null until a
 * load succeeds. Unlike the manager, it has no asset bundle source, a missing key always gives
 * null, literal braces are escaped before placeholders are built, and backslash-r is not
 * converted.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Collections.Generic;

// 특정 텍스트 롸딩하는 스크립트.
// BpTextResourceManager는 전역적인 쓰임새를 보이니... 다른 거임...
public class BpTextResourceUnit
{
	#region Constructor & Destructor
	/// <summary>
	/// Public, so any number of independent tables can exist side by side.
	/// </summary>
	public BpTextResourceUnit ()
	{
		m_dictText = null;
	}
	#endregion
	
	#region 멤버 변수
	// StringKey, 값 딕셔너리
	private Dictionary<string, string> m_dictText;
	
	#endregion
	
	#region public functions
	/// <summary>
	/// Loads the with Resource directory XML file.
	/// </summary>
	/// <returns><c>true</c>, if with resource XML file was loaded, <c>false</c> otherwise.</returns>
	/// <param name="sInResourceFilePath">In resource file path.</param>
	/// <param name="sCountryCode">Country code, pass null if not needed</param>
	public bool LoadWithInResourceXMLFile (string sInResourceFilePath, string sCountryCode)
	{
		StringBuilder sb = new StringBuilder ();
		sb.Remove (0, sb.Length);
		
		//적당한 TextAsset 찾기.
		TextAsset textAsset = null;
		// Path "Text/Menu" with code "en" loads "Text/Menu_en"; a path already containing "_en" is
		// loaded as given.
		if (string.IsNullOrEmpty (sCountryCode)) {
			textAsset = Resources.Load (sInResourceFilePath) as TextAsset;
		} else {
			//"_"때문에 이중으로 국가코드가 붙는 상황을 대비한다.
			if (sInResourceFilePath.Contains ("_" + sCountryCode)) {
				//국가 코드가 포함되어 있으면 그냥 로드한다.
				textAsset = Resources.Load (sInResourceFilePath) as TextAsset;
			} else {
				//국가 코드가 포함되어 있지 않으면 복사 본을 만들어 리턴한다.
				sb.Remove (0, sb.Length);
				sb.Append (sInResourceFilePath);
				sb.Append ("_");
				sb.Append (sCountryCode);
				
				textAsset = Resources.Load (sb.ToString ()) as TextAsset;
			}
		}
		
		// Missing asset or wrong type: false, and the current table is unchanged.
		if (textAsset == null) {
			return false;
		}
		
		// XML 파싱.
		return LoadWithTextAsset (textAsset);
	}
	
	/// <summary>
	/// Loads the with Device XML file.
	/// </summary>
	/// <returns><c>true</c>, if with device XML file was loaded, <c>false</c> otherwise.</returns>
	/// <param name="sInDeviceFileFullPath">In device full file path.</param>
	/// <param name="sCountryCode">Country code, pass null if not needed</param>
	public bool LoadWithInDeviceXMLFile (string sInDeviceFileFullPath, string sCountryCode)
	{
		StringBuilder sb = new StringBuilder ();
		string textAsset = null;
		// Any file read failure is reported as false instead of propagating.
		try {
			if (string.IsNullOrEmpty (sCountryCode)) {
				textAsset = File.ReadAllText (sInDeviceFileFullPath, Encoding.UTF8);
			} else {
				// Suffix goes before the extension: "/data/Menu.xml" with "en" becomes
				// "/data/Menu_en.xml".
				string sInDeviceFileNameExceptExt = Path.GetFileNameWithoutExtension (sInDeviceFileFullPath);
				string sInDeviceFileExt = Path.GetExtension (sInDeviceFileFullPath);
				string sOutSubTitleFileDirPath = Path.GetDirectoryName (sInDeviceFileFullPath);
				
				//"_"때문에 이중으로 국가코드가 붙는 상황을 대비한다.
				if (sInDeviceFileNameExceptExt.Contains ("_" + sCountryCode)) {
					//국가 코드가 포함되어 있으면 그냥 로드한다.
					textAsset = File.ReadAllText (sInDeviceFileFullPath, Encoding.UTF8);
				} else {
					//국가 코드가 포함되어 있지 않으면 복사 본을 만들어 리턴한다.
					sb.Remove (0, sb.Length);
					sb.Append (sOutSubTitleFileDirPath);
					sb.Append (Path.DirectorySeparatorChar);
					sb.Append (sInDeviceFileNameExceptExt);
					sb.Append ("_");
					sb.Append (sCountryCode);
					sb.Append (sInDeviceFileExt);
					
					textAsset = File.ReadAllText (sb.ToString (), Encoding.UTF8);
				}
			}
		}
		catch (Exception) {
			return false;
		}
		
		if (textAsset == null) {
			return false;
		}
		
		// XML 파싱.
		return LoadWithString (textAsset);
	}
	
	/// <summary>
	/// Loads the with text asset.
	/// </summary>
	/// <returns><c>true</c>, if with text asset was loaded, <c>false</c> otherwise.</returns>
	/// <param name="textAsset">Text asset. XML File.</param>
	public bool LoadWithTextAsset (TextAsset textAsset)
	{
		if (textAsset == null) {
			return false;
		}
		
		// XML 파일 Load
		XmlDocument xmlDocu = null;
		xmlDocu = new XmlDocument ();
		if (xmlDocu == null) {
			return false;
		}
		// A null resolver keeps LoadXml from fetching external DTDs or entities.
		xmlDocu.XmlResolver = null;
		
		// A parse error returns false before InitXMLData, so the previous table stays.
		try {
			xmlDocu.LoadXml (textAsset.text);
		} 
		catch (XmlException) {
			return false;
		}
		
		InitXMLData (xmlDocu);
		return true;
	}
	
	/// <summary>
	/// Loads the with XML file with textAsset.
	/// </summary>
	/// <returns><c>true</c>, if with XML was loaded, <c>false</c> otherwise.</returns>
	/// <param name="sXMLString">S XML string.</param>
	public bool LoadWithXMLStringBuffer (string sXMLString)
	{
		// In-memory XML entry point; null text returns false.
		return LoadWithString (sXMLString);
	}
	
	/// <summary>
	/// Gets the string with key.
	/// </summary>
	/// <returns>The string matching Key value. None if not avaible</returns>
	/// <param name="sKey">Key string.</param>
	/// <param name="arglist">Arglist."{0}" " {1}'s " Such a value,'{placeholders}'</param>
	public string GetStringWithKey (string sKey, params object[] arglist)
	{
		// An absent key and an unloaded table both give null, with no error text.
		string sValue = null;
		
		// 해당 Key 값에 매칭되는 스트링 값이 있으면 얻어온다.
		if (m_dictText == null || m_dictText.TryGetValue (sKey, out sValue) == false) {
			return null;
		}
		
		// 벨류값에 들어갈 인자값이 있을 경우.
		if (arglist.Length > 0) {
			// 조사처리 한 번 거쳐주고.
			sValue = PostPositionProcess (sValue, arglist);
			
			//포맷처리 한번 해줌. 벨류값에 들어가는 인수값이 있을 경우.
			sValue = string.Format (sValue, arglist);
		}		
		// With no arguments the stored text is returned unformatted. With arguments, particle
		// markers are rewritten first, because that step needs the {i} placeholders that Format
		// replaces.
		return sValue;
	}
	#endregion
	#region 내부 함수
	// 조사 처리
	// sStrValue에 조사가 있으면 "%로" -> "으로" 이런식으로 바꿔주는 함수.
	private string PostPositionProcess (string sStrValue, object[] arglist)
	{
		// Text without any of the five markers is returned as is.
		if (sStrValue == null || CheckPostPositionChange (sStrValue) == false) {
			return sStrValue;
		}
		
		// StringBuilder 변환. 코드 흐름 간소화.
		StringBuilder sb = new StringBuilder (sStrValue);
		
		// 조사는 "은(는)", "이(가)" 이런식. 5가지.
		PostPositionProcessOne (sb, arglist, "은(는)", "은", "은", "는");
		// Each call handles one marker type. The forms passed are the default, the form after a
		// final consonant and the form after none. "{0}이(가)" with "밥" gives "{0}이", with "사과"
		// gives "{0}가".
		PostPositionProcessOne (sb, arglist, "이(가)", "이", "이", "가");
		PostPositionProcessOne (sb, arglist, "을(를)", "을", "을", "를");
		PostPositionProcessOne (sb, arglist, "과(와)", "과", "과", "와");
		PostPositionProcessOne (sb, arglist, "으로(로)", "으로", "으로", "로");
		
		return sb.ToString ();// 코드 흐름 간소화.
	}
	// STEP01
	// 조사 있는 부분 찾아서, 바꿔주는 함수~!
	// sCheckData = 찾을 부분이 되겠쥬?
	// sStrValue = 검색 대상이 되시라고~!
	// sModifyDefaultString = "%로" -> "로" 이렇게 대체하고 싶을 때, 이 값은 디폴트 값을 의미함. 조사에서는 "로"에 해당하시지요.
	// sModifyBatchimString = "%은" -> "느" 이렇게 대체하고 싶을 때, "받침O"의 의미로 사용됩니다. 조사에서는 "은"인셈.
	// sModifyNoBatchimString = "%은" -> "는" 이렇게 대체하고 싶을 때, "받침X"의 의미로 사용합니다. 조사에서는 "는"인셈.
	private static void PostPositionProcessOne (StringBuilder sbStrValue, object[] arglist, string sCheckData, string sModifyDefaultString, string sModifyBatchimString, string sModifyNoBatchimString)
	{
		string sCompare = sbStrValue.ToString ();
		
		// Always rewrites the first remaining marker into a form without parentheses, so each pass
		// removes one and the loop ends.
		while (sbStrValue.ToString ().Contains(sCheckData)) {
			sCompare = sbStrValue.ToString ();
			int nIndex = sCompare.IndexOf (sCheckData);
			
			// Fewer than three characters before the marker leave no room for a "{i}", so the
			// default form is used.
			if (nIndex < 3) { // 좀더 정확히는, {1}은(는) sCheckData.Length이상 이어야 함.
				// default형으로 바꿔줌
				sbStrValue.Remove (nIndex, sCheckData.Length);
				sbStrValue.Insert (nIndex, sModifyDefaultString);
				continue;
			}
			
			int nTargetIndex = -1;
			// sCompare matches sbStrValue at this point, so the positions found apply directly.
			PostPositionProcessFindUp (ref nTargetIndex, arglist, sCompare, nIndex);//STEP02
			
			if (nTargetIndex == -1) {
				// default형으로 바꿔줌
				sbStrValue.Remove (nIndex, sCheckData.Length);
				sbStrValue.Insert (nIndex, sModifyDefaultString);
			} else {
				PostPositionProcessFindBatchim(nIndex, nTargetIndex, sbStrValue, arglist, sCheckData, sModifyDefaultString,
				                               sModifyBatchimString, sModifyNoBatchimString);
			}
		}
	}
	
	// %가 있는 인자를 찾아서 받침 유무별로 sbStrValue를 조사로 바꿈.
	private static void PostPositionProcessFindBatchim(int nIndex, int nTargetIndex, StringBuilder sbStrValue, object[] arglist, string sCheckData, string sModifyDefaultString, 
	                                                   string sModifyBatchimString, string sModifyNoBatchimString)
	{
		
		// Out-of-range argument index: default form.
		if (arglist.Length - 1 < nTargetIndex || nTargetIndex < 0) {
			// default형으로 바꿔줌
			sbStrValue.Remove (nIndex, sCheckData.Length);
			sbStrValue.Insert (nIndex, sModifyDefaultString);
			return;
		}
		
		// 인수가 없으면 조사바꿔주고 넘어감.
		string strTarget = arglist [nTargetIndex] as string;	// 변경 대상의 앞쪽에 있는 스트링 값.
		// Non-string or empty arguments get the default form, so an int argument never selects a
		// consonant-dependent form.
		if (string.IsNullOrEmpty (strTarget)) {
			// default형으로 바꿔줌
			sbStrValue.Remove (nIndex, sCheckData.Length);
			sbStrValue.Insert (nIndex, sModifyDefaultString);
			return;
		}
		
		//유니코드 받침 유무 해석.
		int nLastChar = strTarget [strTarget.Length - 1];	// 변경 대상의 앞쪽에 있는 스트링 값의 끝에 있는 캐릭터 유니코드 확인.
		
		// Last character inside the Unicode Hangul syllable block with a nonzero remainder mod 28
		// has a final consonant; anything else, including non-Hangul text, takes the no-consonant
		// form.
		if (0xac00 <= nLastChar && nLastChar <= 0xd7a3 && (((nLastChar - 0xac00) % 28) > 0)) {
			// 받침 유
			sbStrValue.Remove (nIndex, sCheckData.Length);
			sbStrValue.Insert (nIndex, sModifyBatchimString);
		} else {
			// 받침 무
			sbStrValue.Remove (nIndex, sCheckData.Length);
			sbStrValue.Insert (nIndex, sModifyNoBatchimString);
		}
	}
	
	
	// STEP02
	// ex) {0}은(는) => sCheckData는 (는). 은은 nIndex임.
	// sCompare에서 nIndex를 검색해서 nIndex 이전에 {0}이 있다고 하자. 그럼 nTargetIndex는 0임.
	// 만약 {1}이 더 가까우면 nTargetIndex는 1이고...
	// 조사는 "{0}"에서 0을 의미하는 것으로 추정되는데 이 0을 찾으려고.
	private static void PostPositionProcessFindUp (ref int nTargetIndex, object[] arglist, string sCompare, int nIndex)
	{
		// 해당 인덱스값이랑 가장 가까운 {}를 찾기 위해...
		int nMinIndex = ushort.MaxValue;
		
		// args 길이만큼 반복.
		for (int i = 0; i < arglist.Length; i++) {
			// "{"+i+"}"를 초기화
			StringBuilder sbPlaceHolder = new StringBuilder (8);
			sbPlaceHolder.Append ("{");
			sbPlaceHolder.Append (i);
			sbPlaceHolder.Append ("}");
			
			// 최근 {i}의 위치.
			int lastIndexOf = sCompare.LastIndexOf (sbPlaceHolder.ToString (), nIndex);
			
			
			// 최근 위치하고 조사_strKey 위치가 더 작아야 정상. 값이 클 수는 없음. 클 경우는 예외처리.
			if (lastIndexOf >= nIndex || lastIndexOf < 0) {
				// No "{i}" starts before the marker, so this argument is not a candidate.
				continue;
			}
			
			// 바로 앞에 붙어 있으면 더 찾을 필요 없음.
			// nMinIndex 값은 누적되서 최솟값을 유지함. lastIndexOf의 결과가 작을수록 구하려는 nIndex에 가까움.
			if (nIndex - lastIndexOf <= 3) {
				// Within three characters counts as directly attached; the search stops here even
				// if another placeholder is equally close.
				nTargetIndex = i;
				break;
			}
			
			// 가장 가까운 위치이면.. nTargetIndex 갱신.
			if (nMinIndex > nIndex - lastIndexOf) {
				// Keeps the closest placeholder so far; on equal distance the lower index stays.
				nTargetIndex = i;
				nMinIndex = nIndex - lastIndexOf;
			}
		}
	}
	
	// 조사 처리 관계요.
	// 찾으려는 strKey 값이 텍스트 내부에 있어서 그런 거지. 조사가 포함되어 있냐? 체크 유무.
	private bool CheckPostPositionChange (string sStrValue)
	{
		// Must match the five markers handled in PostPositionProcess.
		if (sStrValue.Contains ("은(는)") ||
		    sStrValue.Contains ("이(가)") ||
		    sStrValue.Contains ("을(를)") ||
		    sStrValue.Contains ("과(와)") ||
		    sStrValue.Contains ("으로(로)")) {
			return true;
		}
		return false;
	}

	// 실제 적용해서 리턴해주는 함수.
	private bool LoadWithString (string sXMLString)
	{
		if (sXMLString == null) {
			return false;
		}

		// XML 파싱.
		XmlDocument xmlDocu = null;
		xmlDocu = new XmlDocument ();
		if (xmlDocu == null) {
			return false;
		}
		xmlDocu.XmlResolver = null;
		
		try {
			xmlDocu.LoadXml (sXMLString);
		} 
		catch (XmlException) {
			return false;
		}
		// Runs only after a successful parse.
		InitXMLData (xmlDocu);
		return true;
	}
	
	// XML 파일 읽어와서 처리해주는 부분.
	private void InitXMLData (XmlDocument xmlDocu)
	{
		// The new table is installed before reading, so entries are added as they are read and an
		// exception midway leaves those read so far.
		m_dictText = new Dictionary<string, string> ();

		// List 형태로 Key, Value 형태 데이터 저장.
		foreach (XmlNode nodeData in xmlDocu.SelectNodes("TextList/Text")) {
			string sKey = nodeData.SelectSingleNode ("Key").InnerText;
			// Both Key and Value children are required here; a missing one makes InnerText throw.
			string sValue = nodeData.SelectSingleNode ("Value").InnerText;
			
			// PlaceHolder를 {}에 해당하는 형식으로 변경.
			sValue = sValue.Replace ("\\n", "\n");
			// Literal braces are doubled so string.Format prints them once. The %i placeholders
			// are made after this, so they stay single: "{x} %0" becomes "{{x}} {0}", and
			// formatting with "A" gives "{x} A".
			sValue = sValue.Replace ("{", "{{");
			sValue = sValue.Replace ("}", "}}");
			
			// "%0 %1" becomes "{0} {1}"; the pass stops at the first missing index, so "%0 %2"
			// keeps "%2".
			for (int i = 0; i < 10; i++) {
				string sCheckValue = "%" + i;
				if (sValue.Contains (sCheckValue)) {
					string sChangeValue = "{" + i + "}";
					sValue = sValue.Replace (sCheckValue, sChangeValue);
				} else {
					break;
				}
			}
			
			// "%*"형태는 "%"로 교체. "%"가 있으면 String.Format() 함수에서 excption이 발생함.
			string sCheckValue2 = "%*";
			if (sValue.Contains (sCheckValue2)) {
				sValue = sValue.Replace (sCheckValue2, "%");
			}
			// Add throws on a duplicate key, and LoadWithString does not catch it, so key names
			// must be unique in the file.
			m_dictText.Add (sKey, sValue);
		}
	}
	#endregion
}
