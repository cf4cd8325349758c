using System;

namespace Devart.Shell
{
	/// <summary>
	/// Keeps the modules' error handlers and makes error reports with their sections.
	/// </summary>
	[System.Runtime.InteropServices.Guid("5A0C36E1-7D2B-4B6E-9E43-2F1D8C0B7A51")]
	public interface IErrorReportService
	{
		void AddErrorHandler(IErrorHandler handler);

		void RemoveErrorHandler(IErrorHandler handler);

		/// <summary>
		/// True when a handler asks that the exception not be shown.
		/// </summary>
		bool ShouldSuppressException(object sender, Exception exception);

		/// <summary>
		/// The report of an exception: its text, the program and machine, and each handler's
		/// sections (the open connections among them).
		/// </summary>
		string CreateReport(object sender, Exception exception);

		/// <summary>
		/// True when a handler takes the exception as a message exception, told of by a message
		/// and not a report; message is the handler's custom message, else the exception's, or
		/// null when the handler asks that it not be shown.
		/// </summary>
		bool IsMessageException(object sender, Exception exception, out string message);

		/// <summary>
		/// True when a handler says the program cannot go on after the exception.
		/// </summary>
		bool IsFatalException(object sender, Exception exception);
	}
}
