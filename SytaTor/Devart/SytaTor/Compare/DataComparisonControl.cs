namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// The tables of a data comparison: each source table with its target table and how many rows
	/// are only in the source, only in the target, different and identical.
	/// </summary>
	public abstract class DataComparisonControl : ComparisonControl<DataComparisonObject>
	{
		protected override string[] ColumnCaptions
		{
			get { return new[] { CompareSR.ComparisonSource, CompareSR.ComparisonTarget, CompareSR.OnlyInSourceRecords, CompareSR.OnlyInTargetRecords, CompareSR.DifferentRecords, CompareSR.IdenticalRecords }; }
		}

		protected override object[] GetCells(DataComparisonObject comparisonObject)
		{
			bool compared = comparisonObject.IsCompared;
			return new object[]
			{
				TableName(comparisonObject.Source), TableName(comparisonObject.Target),
				compared ? (object)comparisonObject.OnlyInSource : null, compared ? (object)comparisonObject.OnlyInTarget : null,
				compared ? (object)comparisonObject.Different : null, compared ? (object)comparisonObject.Equal : null
			};
		}

		protected override bool IsExcluded(DataComparisonObject comparisonObject)
		{
			return comparisonObject.IsExcluded;
		}

		static string TableName(IDbTable table)
		{
			return table == null ? null : table.Owner + "." + table.Name;
		}
	}
}
