using System.ComponentModel;
using Devart.Shell;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// The options of a comparison report: its kind and the file it is written to.
	/// </summary>
	public class ComparisonReportOptionGroup : OptionGroup
	{
		[DefaultValue(ReportType.SynchronizationScript), Persistent]
		public ReportType ReportType { get; set; }

		[DefaultValue(""), Persistent]
		public string FileName { get; set; }

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
