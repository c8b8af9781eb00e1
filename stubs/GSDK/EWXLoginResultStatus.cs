// Stands in for GSDK's WeChat sign-in result status; the game uses both naming schemes.
namespace GSDKUnityLib.Account.WXLogin
{
	public enum EWXLoginResultStatus
	{
		EWXLoginResult_Success = 0,
		Success = 0,
		EWXLoginResult_Canceled = 1,
		Canceled = 1,
		EWXLoginResult_Failed = 2,
		Failed = 2,
	}
}
