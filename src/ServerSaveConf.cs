/// <summary>
/// Restore limits from the server; 0 = no count shown.
/// </summary>
public class ServerSaveConf
{
	public int SameDeviceAccessTimesThreshold;
	public int DifferentDeviceAccessTimesThreshold;
}
