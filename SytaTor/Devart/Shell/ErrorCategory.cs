namespace Devart.Shell
{
	/// <summary>
	/// The kind of an Error List item.
	/// </summary>
	public enum ErrorCategory
	{
		Error,
		Warning,
		Message,
		Information,
		TaskList,
		CriticalError
	}
}
