using System;
using System.Drawing;

namespace Devart.Shell
{
	/// <summary>
	/// A notification the shell shows for a while (INotificationService).
	/// </summary>
	public class NotificationInfo
	{
		public string Caption { get; set; }

		public string Text { get; set; }

		public Image Image { get; set; }

		/// <summary>
		/// Milliseconds before it is shown.
		/// </summary>
		public int BeforeShowDelay { get; set; }

		/// <summary>
		/// Milliseconds it stays shown.
		/// </summary>
		public int AutoHideDelay { get; set; }

		/// <summary>
		/// Run with the value of the item clicked.
		/// </summary>
		public Action<string> ItemClick { get; set; }
	}
}
