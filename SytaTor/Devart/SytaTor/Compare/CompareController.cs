using System;
using System.Threading;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// Runs a data comparison on a worker thread and tells when it has ended (Error holds what
	/// stopped it).
	/// </summary>
	public class CompareController
	{
		public event EventHandler Completed;

		public Exception Error { get; private set; }

		public bool IsRunning { get; private set; }

		public void Start(IDataComparison comparison)
		{
			if (IsRunning)
				throw new InvalidOperationException("The comparison is running.");
			IsRunning = true;
			Error = null;
			new Thread(() => Run(comparison)) { IsBackground = true }.Start();
		}

		void Run(IDataComparison comparison)
		{
			try
			{
				Compare(comparison);
			}
			catch (Exception ex)
			{
				Error = ex;
			}
			IsRunning = false;
			EventHandler completed = Completed;
			if (completed != null)
				completed(this, EventArgs.Empty);
		}

		protected virtual void Compare(IDataComparison comparison)
		{
			comparison.Compare();
		}
	}
}
