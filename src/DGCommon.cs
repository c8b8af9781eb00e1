/// <summary>
/// Enums with fixed integer codes for account kind, gender, task category and report timing; the
/// explicit values keep each code the same even if members are reordered.
/// </summary>
public enum DCAccountType
{
    DC_Anonymous        = 0,               // <d.匿名>
    DC_Registered       = 1,               // <d.已注册>
    DC_SianWeibo        = 2,               // <d.新浪微博>
    DC_QQ               = 3,               // <d.腾讯QQ>
    DC_TencentWeibo     = 4,               // <d.腾讯微博>
    DC_ND91             = 5,               // <d.91账号>
    /// <summary>
    /// DC_Type1 to DC_Type10 are numbered slots 6 to 15 with no named meaning here.
    /// </summary>
    DC_Type1            = 6,
    DC_Type2            = 7,
    DC_Type3            = 8,
    DC_Type4            = 9,
    DC_Type5            = 10,
    DC_Type6            = 11,
    DC_Type7            = 12,
    DC_Type8            = 13,
    DC_Type9            = 14,
    DC_Type10           = 15,
}
    
public enum DCGender
{
    DC_UNKNOWN = 0,   // <o.未知>
    DC_MALE    = 1,   // <o.男> 
    DC_FEMALE  = 2   // <o.女>
}
    
public enum DCTaskType
{
    DC_GuideLine = 1,   // <d.引导任务>
    DC_MainLine  = 2,   // <d.主线任务>
    DC_BranchLine = 3,  // <d.支线任务>
    DC_Daily = 4,       // <d.日常任务>
    DC_Activity = 5,    // <d.活动任务>
    DC_Other = 6,       // <d.其他任务>
}

public enum DCReportMode
{
    /// <summary>
    /// Reports are sent either at once or only after the player logs in.
    /// </summary>
    DC_DEFAULT = 1,             // <d.立即发送>
    DC_AFTER_LOGIN = 2,         // <d.玩家登录后发送>
}
