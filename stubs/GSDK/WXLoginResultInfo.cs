// Stands in for GSDK's WeChat sign-in result: a status and, on success, the account.
namespace GSDKUnityLib.Account.WXLogin
{
	public class WXLoginResultInfo
	{
		public EWXLoginResultStatus Status;
		public WXAccountInfo wxAccountInfo;
	}
}
