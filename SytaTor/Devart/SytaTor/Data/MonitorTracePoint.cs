namespace Devart.SytaTor.Data
{
	/// <summary>
	/// Whether a monitor trace is taken before or after the traced call.
	/// </summary>
	public enum MonitorTracePoint
	{
		Before,
		After
	}
}
