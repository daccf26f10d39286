// Stands for the billing SDK behind "bp.bridge.BridgeForQUASARENInApp": there is no store, so every purchase answers as failed, unpaid.
namespace DeviceSDK
{
	static class Store
	{
		public static object Call(string method, object[] args)
		{
			if (method == "Purchase")
			{
				NativeMessages.Send("SeldeTraInAppManager", "Event_QUASARENInAppPurchase_Fail_WithJSonData",
					"{\"ErrorCode\":-1,\"ProductId\":\"" + (string)args[0] + "\"}");
			}
			return null;
		}
	}
}
