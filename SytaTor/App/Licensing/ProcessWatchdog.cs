using System.Diagnostics;
using System.Threading;

namespace App.Licensing
{
	/// <summary>
	/// Ends the process when its timer fires, after a failed licence check that must exit, so that
	/// holding the message open does not keep the program running.
	/// </summary>
	internal sealed class ProcessWatchdog
	{
		public static Timer WatchTimer;

		public void OnWatch(object state)
		{
			Process.GetCurrentProcess().Kill();
		}
	}
}
