using System.Threading;

namespace App.Licensing
{
	/// <summary>
	/// After RefreshLicense reused the stored machine ids, builds and stores them anew once, in the
	/// background.
	/// </summary>
	internal static class ReminderScheduler
	{
		public static Timer ReminderTimer;

		public static void OnReminder(object state)
		{
			Timer timer = Interlocked.Exchange(ref ReminderTimer, null);
			if (timer == null)
				return;
			timer.Dispose();
			MachineLicenseProvider.RefreshLicense(true);
		}
	}
}
