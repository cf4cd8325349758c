/*
 * Stands in for a provider module's error handler: every member passes its arguments unchanged to
 * the module's ProviderErrorHandler and returns its answer. The handler is fetched from the module
 * on each call, so whatever the module holds at that moment receives it.
 */
using System;
using System.Text;
using Devart.Shell;

namespace Devart.SytaTor
{
	/// <summary>
	/// A provider module's error handler as the error report service keeps it: each call goes to
	/// the module's ProviderErrorHandler.
	/// </summary>
	internal sealed class ErrorHandlerWrapper : IErrorHandler
	{
		/// <summary>
		/// The module must be non-null and expose a handler whenever an error is reported, or the
		/// forwarding throws.
		/// </summary>
		readonly DatabaseProviderModule module;

		public ErrorHandlerWrapper(DatabaseProviderModule module)
		{
			this.module = module;
		}

		public bool ShouldSuppressException(object sender, Exception exception)
		{
			return module.ProviderErrorHandler.ShouldSuppressException(sender, exception);
		}

		public bool IsMessageException(object sender, Exception exception)
		{
			return module.ProviderErrorHandler.IsMessageException(sender, exception);
		}

		public bool ShouldShowMessageException(object sender, Exception exception)
		{
			return module.ProviderErrorHandler.ShouldShowMessageException(sender, exception);
		}

		public string GetCustomMessage(Exception exception)
		{
			return module.ProviderErrorHandler.GetCustomMessage(exception);
		}

		public bool IsFatalException(object sender, Exception exception)
		{
			return module.ProviderErrorHandler.IsFatalException(sender, exception);
		}

		public void AddErrorReportText(ErrorReportInfoType infoType, StringBuilder text, object sender, IProductInfo productInfo, ErrorReportData data)
		{
			module.ProviderErrorHandler.AddErrorReportText(infoType, text, sender, productInfo, data);
		}
	}
}
