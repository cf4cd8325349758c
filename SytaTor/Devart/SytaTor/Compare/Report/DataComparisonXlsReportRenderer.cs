/*
 * Writes a data comparison report to a stream as an Excel XML spreadsheet. Render opens one
 * workbook with one worksheet and one table. It writes a title row, then for each side a title row
 * and its info rows, then a header row and one row per compared object. Every row goes through
 * Row, which picks a cell's type from the runtime type of its value. Subclasses supply the
 * provider and may replace the info rows of a side.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using Devart.SytaTor.Compare.Cache;

namespace Devart.SytaTor.Compare.Report
{
	/// <summary>
	/// The Excel report of a data comparison, as an XML spreadsheet (which Excel opens as .xls):
	/// the rows that describe each side, the header row and one row per compared object.
	/// </summary>
	public abstract class DataComparisonXlsReportRenderer : ComparisonReportRenderer
	{
		protected DataComparisonXlsReportRenderer(ComparisonReportOptionGroup options, DataComparison comparison, IDataSerializer serializer, IDmlGenerator generator)
			: base(options, comparison, serializer, generator)
		{
		}

		protected abstract IDatabaseProvider GetProvider(IDatabaseProviderService service);

		/// <summary>
		/// The name and value rows that describe a side; the default names the side's title.
		/// </summary>
		protected virtual IDictionary<string, object> GetProviderInfo(IMetadataProvider provider)
		{
			// One row is produced, with the provider's name in the first cell and an empty second
			// cell.
			return new Dictionary<string, object> { { provider.Name, string.Empty } };
		}

		/// <summary>
		/// Every element and attribute is written in this namespace.
		/// </summary>
		const string Ss = "urn:schemas-microsoft-com:office:spreadsheet";

		/// <summary>
		/// Only a boxed long becomes a Number cell. For example, a count of 42 gives Number "42",
		/// while the string "42" stays a String. Values are written with the invariant culture. A
		/// null value becomes an empty String cell.
		/// </summary>
		static void Row(XmlWriter writer, params object[] cells)
		{
			writer.WriteStartElement("Row", Ss);
			foreach (object cell in cells)
			{
				writer.WriteStartElement("Cell", Ss);
				writer.WriteStartElement("Data", Ss);
				writer.WriteAttributeString("Type", Ss, cell is long ? "Number" : "String");
				writer.WriteString(System.Convert.ToString(cell, System.Globalization.CultureInfo.InvariantCulture));
				writer.WriteEndElement();
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		public override void Render(Stream output)
		{
			// Disposing the writer flushes it. By default the XmlWriter leaves the underlying
			// stream open.
			using (XmlWriter writer = XmlWriter.Create(output, new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true }))
			{
				// This processing instruction marks the XML as an Excel workbook.
				writer.WriteProcessingInstruction("mso-application", "progid=\"Excel.Sheet\"");
				writer.WriteStartElement("Workbook", Ss);
				writer.WriteStartElement("Worksheet", Ss);
				writer.WriteAttributeString("Name", Ss, CompareSR.Report_ComparisonReport);
				writer.WriteStartElement("Table", Ss);
				Row(writer, CompareSR.Report_ComparisonReport, GetProviderName(GetProvider));
				foreach (KeyValuePair<string, IMetadataProvider> side in new[] {
					new KeyValuePair<string, IMetadataProvider>(CompareSR.HtmlReport_Source, Comparison.SourceProvider),
					new KeyValuePair<string, IMetadataProvider>(CompareSR.HtmlReport_Target, Comparison.TargetProvider) })
				{
					Row(writer, side.Key, GetProviderTitle(side.Value));
					foreach (KeyValuePair<string, object> info in GetProviderInfo(side.Value))
						Row(writer, info.Key, info.Value);
				}
				// The empty first header cell sits above the column of object names.
				List<object> header = new List<object> { string.Empty };
				header.AddRange(CountHeaders);
				Row(writer, header.ToArray());
				foreach (KeyValuePair<string, long[]> row in GetObjectRows())
				{
					List<object> cells = new List<object> { row.Key };
					// Counts are added as long so that Row types them as numbers.
					foreach (long count in row.Value)
						cells.Add(count);
					Row(writer, cells.ToArray());
				}
				// Closes Table, Worksheet and Workbook, in the reverse of the order they were
				// opened.
				writer.WriteEndElement();
				writer.WriteEndElement();
				writer.WriteEndElement();
			}
		}
	}
}
