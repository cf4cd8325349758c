using System;
using System.Text;

namespace Devart.Shell
{
	/// <summary>
	/// A module's say in how the shell treats an exception, and its part of an error report.
	/// </summary>
	public interface IErrorHandler
	{
		bool ShouldSuppressException(object sender, Exception exception);

		bool IsMessageException(object sender, Exception exception);

		bool ShouldShowMessageException(object sender, Exception exception);

		/// <summary>
		/// The text to show instead of the exception's message, or null.
		/// </summary>
		string GetCustomMessage(Exception exception);

		bool IsFatalException(object sender, Exception exception);

		void AddErrorReportText(ErrorReportInfoType infoType, StringBuilder text, object sender, IProductInfo productInfo, ErrorReportData data);
	}
}
