namespace Devart.Shell
{
	/// <summary>
	/// The text of the main window's status bar.
	/// </summary>
	[System.Runtime.InteropServices.Guid("8016534E-5D94-4A95-8793-D408BB9FEED6")]
	public interface IStatusBarService
	{
		void SetText(string text);
	}
}
