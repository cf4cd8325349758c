using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Devart.SytaTor.Compare.Cache;

namespace Devart.SytaTor.Compare.Report
{
	/// <summary>
	/// The CSV report of a data comparison: the rows that describe each side, then a header row
	/// and one row per compared object with its counts.
	/// </summary>
	public abstract class DataComparisonCsvReportRenderer<T> : ComparisonReportRenderer
	{
		protected DataComparisonCsvReportRenderer(ComparisonReportOptionGroup options, DataComparison comparison, IDataSerializer serializer, IDmlGenerator generator)
			: base(options, comparison, serializer, generator)
		{
		}

		protected abstract IDatabaseProvider GetProvider(IDatabaseProviderService service);

		/// <summary>
		/// The name and value rows that describe a side; the default names the side's title.
		/// </summary>
		protected virtual List<string[]> GetProviderInfo(IMetadataProvider provider)
		{
			return new List<string[]> { new[] { provider.Name } };
		}

		static string Line(IEnumerable<string> values)
		{
			return string.Join(",", values.Select(v => "\"" + (v ?? string.Empty).Replace("\"", "\"\"") + "\""));
		}

		public override void Render(Stream output)
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendLine(Line(new[] { CompareSR.Report_ComparisonReport, GetProviderName(GetProvider) }));
			sb.AppendLine(Line(new[] { CompareSR.HtmlReport_Source, GetProviderTitle(Comparison.SourceProvider) }));
			foreach (string[] row in GetProviderInfo(Comparison.SourceProvider))
				sb.AppendLine(Line(row));
			sb.AppendLine(Line(new[] { CompareSR.HtmlReport_Target, GetProviderTitle(Comparison.TargetProvider) }));
			foreach (string[] row in GetProviderInfo(Comparison.TargetProvider))
				sb.AppendLine(Line(row));
			sb.AppendLine(Line(new[] { string.Empty }.Concat(CountHeaders)));
			foreach (KeyValuePair<string, long[]> row in GetObjectRows())
				sb.AppendLine(Line(new[] { row.Key }.Concat(row.Value.Select(c => c.ToString(cultureInfo)))));
			byte[] bytes = new UTF8Encoding(false).GetBytes(sb.ToString());
			output.Write(bytes, 0, bytes.Length);
		}
	}
}
