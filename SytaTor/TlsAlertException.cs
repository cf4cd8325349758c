/*
 * Exception that carries an ErrorCode alongside its message. The extension parser and TlsStream
 * throw it, and Alert exposes the code read-only.
 */
using System;

internal class TlsAlertException : Devart.Common.DbProviderException
{
    private ErrorCode alert;
    public TlsAlertException(ErrorCode alert, string message) : this(null, alert, message)
    {}

    public TlsAlertException(Exception innerException, ErrorCode alert, string message) : base(message, innerException)
    {
        this.alert = alert;
    }

    public ErrorCode Alert
    {
        get { return alert; }
    }
}
