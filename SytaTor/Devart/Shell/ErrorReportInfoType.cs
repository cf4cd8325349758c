namespace Devart.Shell
{
	/// <summary>
	/// The sections of an error report.
	/// </summary>
	public enum ErrorReportInfoType
	{
		Exception,
		Environment,
		Connections
	}
}
