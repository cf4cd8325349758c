using System;

namespace Devart.Shell
{
	/// <summary>
	/// What an error report is made for.
	/// </summary>
	public class ErrorReportData
	{
		public ErrorReportData(Exception exception)
		{
			Exception = exception;
		}

		public Exception Exception { get; private set; }
	}
}
