/// <summary>
/// Codes group by thousand: 1xxx server and token, 2xxx parameters, 3xxx resources, 4xxx service
/// and device limits.
/// </summary>
public enum GameDataCloudRequestStatus
{
	OK = 0,					// 成功
	InternalError = 1000,	// 服务器端错误 
	InvalidAction = 1001,	// 无效的action
	InvalidToken = 1002,	// 无效的token
	TokenExpired = 1003,	// token过期
	NotFoundParam = 2000,	// 参数找不到（必须包含该参数，但不包含）
	EmptyParam = 2001,	    // 参数不能为空（可以包含这个参数，但是值是空）
	NotFoundResource = 3000,// 接口中找不到需要的资源
    NotAvailable = 4000,    // 服务不可用
    DeviceError = 4001,     // 设备不合法
    AccessTimesLimit = 4002 // 超过设备当日访问次数
}
