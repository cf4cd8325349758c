/*
 * Writes a data comparison report to a stream as one UTF-8 HTML page. Render builds the whole page
 * in a StringBuilder and writes its bytes only at the end. The page has a heading, then a section
 * for the source and one for the target, then an options table, then a summary table with a header
 * row and one row per compared object. Subclasses supply the provider passed to GetProviderName
 * and the rows of each side's table.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using Devart.SytaTor.Compare.Cache;

namespace Devart.SytaTor.Compare.Report
{
	/// <summary>
	/// The HTML report of a data comparison: the sides (the provider's rows of each), the
	/// options and the summary table of the compared objects.
	/// </summary>
	public abstract class DataComparisonHtmlReportRenderer : ComparisonReportRenderer
	{
		protected DataComparisonHtmlReportRenderer(ComparisonReportOptionGroup options, DataComparison comparison, IDataSerializer serializer, IDmlGenerator generator)
			: base(options, comparison, serializer, generator)
		{
		}

		/// <summary>
		/// The table rows that describe a side.
		/// </summary>
		protected abstract string GetProviderHtml(IMetadataProvider provider);

		protected abstract IDatabaseProvider GetDatabaseProvider(IDatabaseProviderService service);

		/// <summary>
		/// Encodes markup characters so that names and option values from the comparison show as
		/// text; a null becomes an empty string.
		/// </summary>
		static string E(string text)
		{
			return WebUtility.HtmlEncode(text ?? string.Empty);
		}

		public override void Render(Stream output)
		{
			StringBuilder sb = new StringBuilder();
			// The declared charset matches the encoding used when the text is turned into bytes at
			// the end.
			sb.Append("<!DOCTYPE html>\r\n<html>\r\n<head><meta charset=\"utf-8\"><title>").Append(E(CompareSR.Report_ComparisonReport)).Append("</title></head>\r\n<body>\r\n");
			sb.Append("<h1>").Append(E(CompareSR.Report_ComparisonReport)).Append(' ').Append(E(GetProviderName(GetDatabaseProvider))).Append("</h1>\r\n");
			// Source is always rendered before target. GetProviderHtml's output is appended
			// without encoding, so it must already be table-row markup.
			foreach (KeyValuePair<string, IMetadataProvider> side in new[] {
				new KeyValuePair<string, IMetadataProvider>(CompareSR.HtmlReport_Source, Comparison.SourceProvider),
				new KeyValuePair<string, IMetadataProvider>(CompareSR.HtmlReport_Target, Comparison.TargetProvider) })
				sb.Append("<h2>").Append(E(side.Key)).Append(": ").Append(E(GetProviderTitle(side.Value))).Append("</h2>\r\n<table>\r\n")
					.Append(GetProviderHtml(side.Value)).Append("\r\n</table>\r\n");
			sb.Append("<h2>").Append(E(CompareSR.HtmlReport_ComparisonOptions)).Append("</h2>\r\n<table>\r\n");
			foreach (KeyValuePair<string, string> option in GetOptionsToRender())
				sb.Append("<tr><td>").Append(E(option.Key)).Append("</td><td>").Append(E(option.Value)).Append("</td></tr>\r\n");
			// The empty first header cell sits above the column of object names.
			sb.Append("</table>\r\n<h2>").Append(E(CompareSR.HtmlReport_Summary)).Append("</h2>\r\n<table border=\"1\">\r\n<tr><th></th>");
			foreach (string header in CountHeaders)
				sb.Append("<th>").Append(E(header)).Append("</th>");
			sb.Append("</tr>\r\n");
			// Each row is the object's name and then one cell per count. Its columns line up with
			// the headers only when the array holds as many counts as CountHeaders.
			foreach (KeyValuePair<string, long[]> row in GetObjectRows())
			{
				sb.Append("<tr><td>").Append(E(row.Key)).Append("</td>");
				foreach (long count in row.Value)
					sb.Append("<td>").Append(count.ToString(cultureInfo)).Append("</td>");
				sb.Append("</tr>\r\n");
			}
			sb.Append("</table>\r\n</body>\r\n</html>\r\n");
			// A UTF8Encoding built with false writes no byte order mark. The stream is neither
			// flushed nor closed here.
			byte[] bytes = new UTF8Encoding(false).GetBytes(sb.ToString());
			output.Write(bytes, 0, bytes.Length);
		}
	}
}
