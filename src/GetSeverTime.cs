using System;
using LitJson;

/// <summary>
/// Server time, kept as an offset from the local clock once fetched.
/// </summary>
public class GetSeverTime
{
	private static GetSeverTime _instance;
	private TimeSpan offset = TimeSpan.Zero;

	public static GetSeverTime GetInstance()
	{
		if (_instance == null)
		{
			_instance = new GetSeverTime();
		}
		return _instance;
	}

	public DateTime GetTime()
	{
		return DateTime.Now + offset;
	}

	/// <summary>
	/// Seconds since 1970-01-01 00:00 local time.
	/// </summary>
	public static int ConvertDateTimeInt(DateTime time)
	{
		return (int)(time - TimeZoneInfo.ConvertTimeFromUtc(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc), TimeZoneInfo.Local)).TotalSeconds;
	}

	public void GetServerTimeForPHP()
	{
		requestFunction.GetInstance().GetServerTime(delegate(string result)
		{
			if (result == "Error")
			{
				return;
			}
			JsonData jd = JsonMapper.ToObject(result);
			if ((int)jd["status"] == 0)
			{
				offset = DateTimeOffset.FromUnixTimeSeconds(long.Parse(jd["data"]["timestamp"].ToString())).LocalDateTime - DateTime.Now;
			}
		});
	}
}
