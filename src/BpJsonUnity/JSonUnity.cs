/*
 * Value types for a JSON tree read with LitJson's JsonReader: leaves hold their text as a string,
 * and arrays hold ordered child values filled by Parse. The typed getters convert on demand, so a
 * bad index, a wrong element kind or unparsable text throws at read time, not during parsing.
 */
using System.Collections.Generic;
using LitJson;

namespace BpJsonUnity {

public class JSonUnityValueBase {
	protected eJSonUnityValueType m_eValueType;
	public JSonUnityValueBase(eJSonUnityValueType valueType) {
		ValueType = valueType;
	}
	
	public eJSonUnityValueType ValueType {
		get { return m_eValueType; }
		set { m_eValueType = value; }
	}
}

public class JSonUnityValue : JSonUnityValueBase {
	/// <summary>
	/// The scalar is kept as a string; the array's int, long and float getters parse it each time
	/// they are read.
	/// </summary>
	private string m_sValue = null;

	public JSonUnityValue(eJSonUnityValueType valueType) : base(valueType) { }

	public void SetValue(string sValue) {
		m_sValue = sValue;
	}

	public string GetValue() {
		return m_sValue;
	}
}

public class JSonUnityArray : JSonUnityValueBase {
	private List<JSonUnityValueBase> m_values = null;

	public JSonUnityArray() : base(eJSonUnityValueType.Type_Array) {
		m_values = new List<JSonUnityValueBase>();
	}

	/// <summary>
	/// Reads child values until ParseValueFromReader returns null, which ends the array; elements
	/// keep reader order.
	/// </summary>
	public void Parse(JsonReader reader) {
		while(true) {
			JSonUnityValueBase value = JSonUnity.ParseValueFromReader(reader);
			if(value == null) {
				break;
			}
			m_values.Add(value);
		}
	}

	public string GetValueWithIndex(int nIndex) {
		// Casts to JSonUnityValue, so an object or array element here throws InvalidCastException,
		// and an index outside 0..Count-1 throws ArgumentOutOfRangeException.
		JSonUnityValue value = (JSonUnityValue)m_values[nIndex];
		return value.GetValue();
	}
	
	public int GetValueWithIndexInt(int nIndex) {
		JSonUnityValue value = (JSonUnityValue)m_values[nIndex];
		return int.Parse(value.GetValue());
	}

	public long GetValueWithIndexLong(int nIndex) {
		JSonUnityValue value = (JSonUnityValue)m_values[nIndex];
		return long.Parse(value.GetValue());
	}
	
	public float GetValueWithIndexFloat(int nIndex) {
		JSonUnityValue value = (JSonUnityValue)m_values[nIndex];
		return float.Parse(value.GetValue());
	}
	
	public JSonUnityObject GetObjectWithIndex(int nIndex) {
		JSonUnityObject value = (JSonUnityObject)m_values[nIndex];
		return value;
	}
	
	public JSonUnityArray GetArrayWithIndex(int nIndex) {
		JSonUnityArray value = (JSonUnityArray)m_values[nIndex];
		return value;
	}

	public int Count { get { return m_values.Count; } private set {} }
}
}
