namespace Devart.Common
{
	/// <summary>
	/// The operation during which a connection was lost.
	/// </summary>
	public enum ConnectionLostCause
	{
		Execute,
		Reading,
		BeginTransaction
	}
}
