/*
 * Error handler that leaves every exception unclassified: all five predicates return false, and
 * GetCustomMessage returns null. Its only contribution is to error reports, where it appends
 * connection details when the Connections section is being built.
 */
using System;
using System.Text;
using Devart.Shell;
using Devart.SytaTor;

namespace ErrorReporting
{
    internal sealed class ErrorHandler : IErrorHandler
    {
        public ErrorHandler()
        {
        }

        public bool ShouldSuppressException(object sender, Exception exception)
        {
            return false;
        }

        public bool IsMessageException(object sender, Exception exception)
        {
            return false;
        }

        public bool ShouldShowMessageException(object sender, Exception exception)
        {
            return false;
        }

        public string GetCustomMessage(Exception exception)
        {
            return null;
        }

        public bool IsFatalException(object sender, Exception exception)
        {
            return false;
        }

        /// <summary>
        /// Other info types leave the shared builder unchanged; for Connections,
        /// GenerateConnectionsInfo writes straight into it.
        /// </summary>
        public void AddErrorReportText(Devart.Shell.ErrorReportInfoType infoType, StringBuilder text, object sender, Devart.Shell.IProductInfo productInfo, Devart.Shell.ErrorReportData data)
        {
            if (infoType == Devart.Shell.ErrorReportInfoType.Connections)
            {
                SytaTorUtils.GenerateConnectionsInfo(text);
            }
        }
    }
}
