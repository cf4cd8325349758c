namespace Devart.Shell
{
	/// <summary>
	/// The debugger of SQL routines; a document being debugged keeps running when it is closed.
	/// </summary>
	[System.Runtime.InteropServices.Guid("0E6C4B5A-93D1-5F27-A8B4-71C2E9D06F13")]
	public interface IDebuggerService
	{
		bool IsDocumentDebugging(string moniker);
	}
}
