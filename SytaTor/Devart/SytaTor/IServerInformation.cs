namespace Devart.SytaTor
{
	/// <summary>
	/// What the connected server is and supports; queries that differ between server versions
	/// ask it (for example "SupportExclusionConstraint", "TriggerSource").
	/// </summary>
	public interface IServerInformation
	{
		bool IsPropertySupported(string propertyName);
	}
}
