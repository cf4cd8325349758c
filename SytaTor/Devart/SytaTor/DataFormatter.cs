using System;
using System.Data;
using System.Globalization;
using System.Text;

namespace Devart.SytaTor
{
	/// <summary>
	/// Formats a reader's rows as text: one fixed-width column per field, as wide as its name or
	/// its size (at most MaxWidth), separated by a space.
	/// </summary>
	public class DataFormatter
	{
		const int MaxWidth = 40;
		protected readonly IDataReader reader;
		readonly int[] widths;

		public DataFormatter(IDataReader reader)
		{
			this.reader = reader;
			widths = new int[reader.FieldCount];
			DataTable schema = reader.GetSchemaTable();
			for (int i = 0; i < widths.Length; i++)
			{
				int size = schema != null && i < schema.Rows.Count && schema.Rows[i]["ColumnSize"] is int ? (int)schema.Rows[i]["ColumnSize"] : 0;
				widths[i] = Math.Max(reader.GetName(i).Length, Math.Min(Math.Max(size, 10), MaxWidth));
			}
		}

		public string FormatHeader()
		{
			StringBuilder names = new StringBuilder();
			StringBuilder lines = new StringBuilder();
			for (int i = 0; i < widths.Length; i++)
			{
				names.Append(Cell(reader.GetName(i), i));
				lines.Append(Cell(new string('-', widths[i]), i));
			}
			return names.ToString().TrimEnd() + Environment.NewLine + lines.ToString().TrimEnd();
		}

		public string FormatRecord()
		{
			StringBuilder record = new StringBuilder();
			for (int i = 0; i < widths.Length; i++)
				record.Append(Cell(FormatValue(i), i));
			return record.ToString().TrimEnd();
		}

		/// <summary>
		/// The text of the current row's field; NULL for a null.
		/// </summary>
		protected virtual string FormatValue(int index)
		{
			if (reader.IsDBNull(index))
				return "NULL";
			object value = reader.GetValue(index);
			return Convert.ToString(value, CultureInfo.CurrentCulture);
		}

		string Cell(string text, int index)
		{
			text = (text ?? string.Empty).Replace("\r", " ").Replace("\n", " ");
			if (text.Length > widths[index])
				text = text.Substring(0, widths[index]);
			return text.PadRight(widths[index] + 1);
		}
	}
}
