namespace Devart.Shell
{
	/// <summary>
	/// Shows notifications; nothing in this program registers it.
	/// </summary>
	[System.Runtime.InteropServices.Guid("5B6C3E2A-8D1F-4A7B-9E0C-2F4D6A8B1C3E")]
	public interface INotificationService
	{
		void ShowNotivication(NotificationInfo info);
	}
}
