namespace Devart.Shell
{
	/// <summary>
	/// A document the debugger can run.
	/// </summary>
	public interface IDebugDocument
	{
		bool CanLaunchDebug { get; }

		bool Debuggable { get; }
	}
}
