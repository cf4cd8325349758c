using System.Collections.Generic;

namespace Devart.SytaTor
{
	/// <summary>
	/// A column as a DML statement writes it: its name, its values (one per row for a condition),
	/// whether it stands in the WHERE clause, the SELECT list or the ORDER BY, its declared type
	/// and the type its values are written as (ConvertType). An already formatted value is
	/// written as it is.
	/// </summary>
	public class DmlColumnInfo
	{
		private readonly List<object> values = new List<object>();

		public DmlColumnInfo()
		{
		}

		public DmlColumnInfo(string columnName, string columnType, object value, bool isConditional)
		{
			ColumnName = columnName;
			ColumnType = ConvertType = columnType;
			IsConditional = isConditional;
			values.Add(value);
		}

		public string ColumnName { get; set; }

		public string ColumnType { get; set; }

		public string ConvertType { get; set; }

		public int? ColumnPrecision { get; set; }

		public int? ColumnScale { get; set; }

		public IList<object> Values
		{
			get { return values; }
		}

		public bool IsConditional { get; set; }

		public bool IsSelectable { get; set; }

		public bool IsOrderable { get; set; }

		public bool IsAlreadyFormatted { get; set; }
	}
}
