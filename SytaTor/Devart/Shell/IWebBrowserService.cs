namespace Devart.Shell
{
	/// <summary>
	/// A browser inside the program that links open in; the program has none, so links open in
	/// the system's browser.
	/// </summary>
	[System.Runtime.InteropServices.Guid("F7F01176-4A87-4D10-AB9D-325AC5CF6333")]
	public interface IWebBrowserService
	{
		void Navigate(string url);
	}
}
