using System;
using System.ComponentModel;

namespace Devart.Shell
{
	/// <summary>
	/// An operation whose events and status text reach the user interface through Target (the
	/// main thread's control); inMainThread tells that the work runs on that thread.
	/// </summary>
	public abstract class AsyncUIOperation : AsyncOperation
	{
		ISynchronizeInvoke target;
		string statusText;
		protected bool inMainThread;

		public ISynchronizeInvoke Target
		{
			get { return target ?? ServiceManager.AsyncOperations.Target; }
			set { target = value; }
		}

		/// <summary>
		/// The text of the operation's state, shown in the status bar.
		/// </summary>
		public string StatusText
		{
			get { return statusText; }
			set
			{
				statusText = value;
				IStatusBarService statusBar = ServiceManager.TryGetService<IStatusBarService>();
				if (statusBar != null)
					Fire(new Action<string>(statusBar.SetText), value);
			}
		}

		protected override void BeforeStart()
		{
			inMainThread = inCurrentThread && !Target.InvokeRequired;
		}

		/// <summary>
		/// Posts the call to the main thread; null when there is nothing to call.
		/// </summary>
		protected IAsyncResult FireAsync(Delegate handler, object[] args)
		{
			return handler == null ? null : Target.BeginInvoke(handler, args);
		}

		protected override void Fire(Delegate handler, params object[] args)
		{
			if (handler != null && Target.InvokeRequired)
				Target.Invoke(handler, args);
			else
				base.Fire(handler, args);
		}
	}
}
