namespace Devart.Common
{
	/// <summary>
	/// What a ConnectionLost handler asks for after the connection broke.
	/// </summary>
	public enum RetryMode
	{
		Raise,
		Reexecute,
		Automatic
	}
}
