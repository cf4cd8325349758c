namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// The kinds of comparison reports: the HTML report (SynchronizationScript), the Excel
	/// report (SynchronizationPreview) and the CSV report.
	/// </summary>
	public enum ReportType
	{
		SynchronizationScript,
		SynchronizationPreview,
		Csv
	}
}
