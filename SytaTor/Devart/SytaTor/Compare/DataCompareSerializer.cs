using System.Linq;
using System.Xml;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// Writes a data comparison's table filters into its document and reads them back onto the
	/// tables of the same names.
	/// </summary>
	public abstract class DataCompareSerializer
	{
		/// <summary>
		/// The name a table is saved under.
		/// </summary>
		protected abstract string GetObjectName(IDbTable table);

		public void Save(XmlWriter writer, IDataComparison comparison)
		{
			writer.WriteStartElement("Filters");
			foreach (DataComparisonObject o in comparison.Result.ComparisonObjects.Where(o => o.IsSourceFiltered || o.IsTargetFiltered))
			{
				writer.WriteStartElement("Filter");
				writer.WriteAttributeString("Source", GetObjectName(o.Source));
				writer.WriteAttributeString("Target", GetObjectName(o.Target));
				writer.WriteAttributeString("SourceFilter", o.SourceFilter ?? string.Empty);
				writer.WriteAttributeString("TargetFilter", o.TargetFilter ?? string.Empty);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		public void Load(XmlElement filters, IDataComparison comparison)
		{
			foreach (XmlElement filter in filters.GetElementsByTagName("Filter"))
			{
				DataComparisonObject o = comparison.Result.ComparisonObjects.FirstOrDefault(c =>
					GetObjectName(c.Source) == filter.GetAttribute("Source") && GetObjectName(c.Target) == filter.GetAttribute("Target"));
				if (o == null)
					continue;
				o.SourceFilter = filter.GetAttribute("SourceFilter");
				o.TargetFilter = filter.GetAttribute("TargetFilter");
			}
		}
	}
}
