namespace Devart.SytaTor
{
	/// <summary>
	/// A provider's SQL monitor: traces the provider's calls while active.
	/// </summary>
	public interface IDbMonitor
	{
		bool IsActive { get; set; }
	}
}
