using System;
using System.Collections.Generic;
using System.Globalization;
using LitJson;

namespace BpJsonUnity {
/// <summary>
/// A JSON object: its members by key. A key that is absent gives null; asking for a value, array
/// or object where the member holds another kind throws InvalidCastException.
/// </summary>
public class JSonUnityObject : JSonUnityValueBase {
	private Dictionary<string, JSonUnityValueBase> m_members = null;

	public JSonUnityObject() : base(eJSonUnityValueType.Type_Object) {
		m_members = new Dictionary<string, JSonUnityValueBase>();
	}

	/// <summary>
	/// Reads "key": value pairs until the object's closing brace. A key given twice keeps the last
	/// value.
	/// </summary>
	public void Parse(JsonReader reader) {
		while(reader.Read()) {
			if(reader.Token == JsonToken.ObjectEnd) {
				return;
			}
			if(reader.Token != JsonToken.PropertyName) {
				throw new JsonException("JSON object member without a key");
			}
			string sKey = (string)reader.Value;
			JSonUnityValueBase value = JSonUnity.ParseValueFromReader(reader);
			if(value == null) {
				throw new JsonException(string.Format("JSON object member \"{0}\" without a value", sKey));
			}
			m_members[sKey] = value;
		}
		throw new JsonException("JSON object is not closed");
	}

	/// <summary>
	/// The member as text: a string as it is, a number as written, true/false, and null for a JSON
	/// null or an absent key.
	/// </summary>
	public string GetValueWithKey(string sKey) {
		JSonUnityValueBase value;
		if(!m_members.TryGetValue(sKey, out value)) {
			return null;
		}
		return ((JSonUnityValue)value).GetValue();
	}

	public JSonUnityArray GetArrayWithKey(string sKey) {
		JSonUnityValueBase value;
		if(!m_members.TryGetValue(sKey, out value)) {
			return null;
		}
		return (JSonUnityArray)value;
	}

	public JSonUnityObject GetObjectWithKey(string sKey) {
		JSonUnityValueBase value;
		if(!m_members.TryGetValue(sKey, out value)) {
			return null;
		}
		return (JSonUnityObject)value;
	}
}

/// <summary>
/// Parses one JSON text whose root is an object. Text that is not such JSON leaves the object
/// empty and GetError tells why; GetError is null after a good parse.
/// </summary>
public class JSonUnity : JSonUnityObject {
	private string m_sError = null;

	public JSonUnity(string sJson) {
		try {
			JsonReader reader = new JsonReader(sJson ?? string.Empty);
			if(!reader.Read() || reader.Token != JsonToken.ObjectStart) {
				m_sError = "JSON root is not an object";
				return;
			}
			Parse(reader);
		}
		catch(Exception e) {
			m_sError = e.Message;
		}
	}

	public string GetError() {
		return m_sError;
	}

	/// <summary>
	/// Reads the next value from the reader: a JSonUnityValue for a string, number, true/false or
	/// null, a JSonUnityArray or JSonUnityObject read to its end for a bracket or brace. Returns
	/// null at the end of the enclosing array or object, or of the text.
	/// Numbers keep the text the current culture writes, so the getters' Parse reads them back.
	/// </summary>
	public static JSonUnityValueBase ParseValueFromReader(JsonReader reader) {
		if(!reader.Read()) {
			return null;
		}
		switch(reader.Token) {
		case JsonToken.ArrayStart: {
			JSonUnityArray array = new JSonUnityArray();
			array.Parse(reader);
			return array;
		}
		case JsonToken.ObjectStart: {
			JSonUnityObject obj = new JSonUnityObject();
			obj.Parse(reader);
			return obj;
		}
		case JsonToken.ArrayEnd:
		case JsonToken.ObjectEnd:
			return null;
		case JsonToken.Boolean: {
			JSonUnityValue value = new JSonUnityValue(eJSonUnityValueType.Type_Boolean);
			value.SetValue((bool)reader.Value ? "true" : "false");
			return value;
		}
		case JsonToken.Null:
			return new JSonUnityValue(eJSonUnityValueType.Type_Null);
		case JsonToken.String:
			return MakeValue(eJSonUnityValueType.Type_String, reader.Value);
		case JsonToken.Int:
			return MakeValue(eJSonUnityValueType.Type_Int, reader.Value);
		case JsonToken.Long:
			return MakeValue(eJSonUnityValueType.Type_Long, reader.Value);
		case JsonToken.Double:
			return MakeValue(eJSonUnityValueType.Type_Double, reader.Value);
		}
		throw new JsonException("Unexpected JSON token " + reader.Token);
	}

	private static JSonUnityValue MakeValue(eJSonUnityValueType eType, object value) {
		JSonUnityValue result = new JSonUnityValue(eType);
		result.SetValue(Convert.ToString(value, CultureInfo.CurrentCulture));
		return result;
	}
}
}
