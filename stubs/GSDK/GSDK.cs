// Stands in for the GSDK platform SDK: channel, platform and version from settings, WeChat sign-in and exit.
using System;
using GSDKUnityLib.Account.WXLogin;

namespace GSDKUnityLib
{
	public class GSDK
	{
		private static GSDK _instance;

		public static GSDK Instance
		{
			get
			{
				if (_instance == null) _instance = new GSDK();
				return _instance;
			}
		}

		public object InitializeParam;

		private static string Setting(string name, string defaultValue)
		{
			string v = Environment.GetEnvironmentVariable(name);
			return v == null ? defaultValue : v;
		}

		public string GSDKChannelName { get { return Setting("GSDK_CHANNEL", "official"); } }

		public string GSDKPlatformName { get { return Setting("GSDK_PLATFORM_NAME", "official"); } }

		public string GSDKPlatformIDStr { get { return Setting("GSDK_PLATFORM_ID", "0"); } }

		public string PackageVersionName { get { return Setting("GSDK_VERSION_NAME", "1.0.0"); } }

		public string PackageVersionCodeStr { get { return Setting("GSDK_VERSION_CODE", "1"); } }

		public bool IsInternalNetworkPlatform()
		{
			return Setting("GSDK_INTERNAL_NETWORK", "0") == "1";
		}

		public void Initialize(object param)
		{
			InitializeParam = param;
		}

		public void ChangeWXLoginUUID() { }

		// Answers at once: Success with account GSDK_WX_ACCOUNT, or Canceled when that setting is empty.
		public void StartWXLoginWithGUI(Action<WXLoginResultInfo> callback)
		{
			string account = Setting("GSDK_WX_ACCOUNT", "10001");
			WXLoginResultInfo result = new WXLoginResultInfo();
			if (account == "")
			{
				result.Status = EWXLoginResultStatus.Canceled;
			}
			else
			{
				result.Status = EWXLoginResultStatus.Success;
				result.wxAccountInfo = new WXAccountInfo { AccountID = account, AccountName = "wx user", Game = "cat", LoggedIn = true, LoginTime = DateTime.Now.ToString() };
			}
			callback(result);
		}

		public void platformExitGame(Action<bool> callback)
		{
			callback(true);
		}

		public void OnAppExiting() { }
	}
}
