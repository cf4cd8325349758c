/*
 * Keeps a list of error handlers and answers each exception question by asking them. CreateReport
 * builds a sectioned text report, and every handler may add to each section.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Devart.Shell
{
	internal sealed class ErrorReportService : IErrorReportService
	{
		readonly List<IErrorHandler> handlers = new List<IErrorHandler>();

		public void AddErrorHandler(IErrorHandler handler)
		{
			handlers.Add(handler);
		}

		public void RemoveErrorHandler(IErrorHandler handler)
		{
			handlers.Remove(handler);
		}

		public bool ShouldSuppressException(object sender, Exception exception)
		{
			// True as soon as any handler says so; with no handlers it is false.
			return handlers.Exists(h => h.ShouldSuppressException(sender, exception));
		}

		public bool IsMessageException(object sender, Exception exception, out string message)
		{
			message = null;
			// Only the first handler that claims the exception is asked further.
			IErrorHandler handler = handlers.Find(h => h.IsMessageException(sender, exception));
			if (handler == null)
				return false;
			// If that handler does not want a message shown, message stays null but the method
			// still returns true. Otherwise the handler's custom text wins over exception.Message.
			if (handler.ShouldShowMessageException(sender, exception))
				message = handler.GetCustomMessage(exception) ?? exception.Message;
			return true;
		}

		public bool IsFatalException(object sender, Exception exception)
		{
			return handlers.Exists(h => h.IsFatalException(sender, exception));
		}

		public string CreateReport(object sender, Exception exception)
		{
			IProductInfo productInfo = ServiceManager.Shell == null ? null : ServiceManager.Shell.ProductInfo;
			ErrorReportData data = new ErrorReportData(exception);
			StringBuilder text = new StringBuilder();
			// Writes one section per ErrorReportInfoType value in ascending value order. Each
			// section opens with a bracketed name such as "[Exception]" and closes with a blank
			// line.
			foreach (ErrorReportInfoType infoType in Enum.GetValues(typeof(ErrorReportInfoType)))
			{
				text.AppendLine("[" + infoType + "]");
				if (infoType == ErrorReportInfoType.Exception)
					text.AppendLine(exception.ToString());
				else if (infoType == ErrorReportInfoType.Environment)
					text.AppendLine(string.Format("{0} {1}; {2}; CLR {3}", productInfo == null ? null : productInfo.ProductName,
						productInfo == null ? null : productInfo.Version, Environment.OSVersion, Environment.Version));
				foreach (IErrorHandler handler in handlers)
					handler.AddErrorReportText(infoType, text, sender, productInfo, data);
				text.AppendLine();
			}
			return text.ToString();
		}
	}
}
