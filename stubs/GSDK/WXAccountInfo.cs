// Stands in for GSDK's signed-in WeChat account.
namespace GSDKUnityLib.Account.WXLogin
{
	public class WXAccountInfo
	{
		public string AccountID;
		public string AccountName;
		public string Game;
		public bool LoggedIn;
		public string LoginTime;
	}
}
