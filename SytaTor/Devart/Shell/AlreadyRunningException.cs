using System;

namespace Devart.Shell
{
	/// <summary>
	/// An operation was started, or its input changed, while it runs.
	/// </summary>
	public class AlreadyRunningException : InvalidOperationException
	{
		public AlreadyRunningException()
			: base(SR.OperationAlreadyRunning)
		{
		}
	}
}
