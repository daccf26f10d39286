// The engine's stand-in: the bridge to Android Java classes. The device SDKs behind it are not here, so every call answers with the default value.
namespace UnityEngine
{
	public class AndroidJavaObject
	{
		// className names the Java class whose constructor args would go to.
		public AndroidJavaObject(string className, params object[] args)
		{
		}

		public void CallStatic(string methodName, params object[] args) { }
		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return default(ReturnType); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
