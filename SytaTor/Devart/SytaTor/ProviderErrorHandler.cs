using System;
using System.Text;
using Devart.Shell;

namespace Devart.SytaTor
{
	/// <summary>
	/// A provider module's say in how the shell treats an exception: its database errors are shown
	/// by their messages; a provider gives friendlier messages for some of them.
	/// </summary>
	public class ProviderErrorHandler : IErrorHandler
	{
		public ProviderErrorHandler(object databaseProviderModule)
		{
			Module = databaseProviderModule;
		}

		public object Module { get; private set; }

		public virtual bool ShouldSuppressException(object sender, Exception exception)
		{
			return false;
		}

		/// <summary>
		/// A database error (the server's or the provider's, DbException) tells the user what went
		/// wrong by its message, as does one the handler gives its own message for.
		/// </summary>
		public virtual bool IsMessageException(object sender, Exception exception)
		{
			return exception is System.Data.Common.DbException || GetCustomMessage(exception) != null;
		}

		public virtual bool ShouldShowMessageException(object sender, Exception exception)
		{
			return IsMessageException(sender, exception);
		}

		public virtual string GetCustomMessage(Exception ex)
		{
			return null;
		}

		public virtual bool IsFatalException(object sender, Exception exception)
		{
			return false;
		}

		public virtual void AddErrorReportText(ErrorReportInfoType infoType, StringBuilder text, object sender, IProductInfo productInfo, ErrorReportData data)
		{
		}
	}
}
