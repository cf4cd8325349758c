using System;
using System.Text;
using Devart.Shell;
using Devart.SytaTor;

namespace ErrorReporting
{
    /// <summary>
    /// Shell error handler that leaves every exception to default handling and adds only connection
    /// details to error reports.
    /// </summary>
    internal sealed class ErrorHandler : IErrorHandler
    {
        public ErrorHandler()
        {
        }

        public bool ShouldSuppressException(object c, Exception e)
        {
            return false;
        }

        public bool IsMessageException(object c, Exception e)
        {
            return false;
        }

        public bool ShouldShowMessageException(object c, Exception e)
        {
            return false;
        }

        public string GetCustomMessage(Exception c)
        {
            return null;
        }

        public bool IsFatalException(object c, Exception e)
        {
            return false;
        }

        public void AddErrorReportText(Devart.Shell.ErrorReportInfoType c, StringBuilder e, object f, Devart.Shell.IProductInfo o, Devart.Shell.ErrorReportData s)
        {
            // Only the Connections section gets text here; every other report section is left
            // untouched.
            if (c == Devart.Shell.ErrorReportInfoType.Connections)
            {
                SytaTorUtils.GenerateConnectionsInfo(e);
            }
        }
    }
}
