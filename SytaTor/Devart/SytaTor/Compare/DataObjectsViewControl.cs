using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Devart.SytaTor.Compare.Cache;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// The rows of the table selected in a data comparison document: a page each for the rows only
	/// in the source, only in the target, and the different rows (each compared column of the
	/// source, then its target value beside it when it is not a key column).
	/// </summary>
	public class DataObjectsViewControl : UserControl
	{
		readonly TabControl tabs = new TabControl { Dock = DockStyle.Fill };
		readonly DataGridView onlyInSource = Grid(), onlyInTarget = Grid(), different = Grid();
		DataComparisonObject comparisonObject;

		public DataObjectsViewControl()
		{
			AddPage(CompareSR.OnlyInSourceRecords, onlyInSource);
			AddPage(CompareSR.OnlyInTargetRecords, onlyInTarget);
			AddPage(CompareSR.DifferentRecords, different);
			Controls.Add(tabs);
		}

		static DataGridView Grid()
		{
			return new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false };
		}

		void AddPage(string caption, DataGridView grid)
		{
			TabPage page = new TabPage(caption);
			page.Controls.Add(grid);
			tabs.TabPages.Add(page);
		}

		/// <summary>
		/// The schema the table's name is shown in.
		/// </summary>
		protected virtual string GetTableSchema(IDbTable table)
		{
			return table.Owner;
		}

		/// <summary>
		/// The compared table whose rows are shown; null shows none.
		/// </summary>
		public DataComparisonObject ComparisonObject
		{
			get { return comparisonObject; }
			set
			{
				comparisonObject = value;
				foreach (DataGridView grid in new[] { onlyInSource, onlyInTarget, different })
				{
					grid.Rows.Clear();
					grid.Columns.Clear();
				}
				Text = value == null || value.Source == null ? string.Empty : GetTableSchema(value.Source) + "." + value.Source.Name;
				if (value == null || !value.IsCompared)
					return;
				List<string> names = value.CompareColumns.Select(c => c.Source.Name).ToList();
				int keys = value.KeyColumns.Count;
				foreach (string name in names)
				{
					onlyInSource.Columns.Add(name, name);
					onlyInTarget.Columns.Add(name, name);
				}
				for (int i = 0; i < names.Count; i++)
				{
					different.Columns.Add(names[i], names[i]);
					if (i >= keys)
						different.Columns.Add(names[i] + "_target", names[i] + " (" + CompareSR.ComparisonTarget + ")");
				}
				foreach (Record record in value.OnlyInSourceRecords)
					onlyInSource.Rows.Add(record.Values.Take(names.Count).Select((v, i) => Format(v, i)).ToArray());
				foreach (Record record in value.OnlyInTargetRecords)
					onlyInTarget.Rows.Add(record.Values.Select((v, i) => Format(v, i)).ToArray());
				foreach (KeyValuePair<Record, Record> pair in value.DifferentRecords)
					different.Rows.Add(Enumerable.Range(0, names.Count)
						.SelectMany(i => i < keys ? new[] { Format(pair.Key.Values[i], i) } : new[] { Format(pair.Key.Values[i], i), Format(pair.Value.Values[i], i) }).ToArray());
			}
		}

		/// <summary>
		/// A value as text: a large value of any type but binary (text, an array, a bit string)
		/// kept as the UTF-16 bytes of its text as that text, binary data in hex.
		/// </summary>
		object Format(object value, int column)
		{
			byte[] bytes = value as byte[];
			if (bytes == null)
				return value is DBNull ? "(null)" : Convert.ToString(value, CultureInfo.CurrentCulture);
			if (comparisonObject.FieldTypes != null && column < comparisonObject.FieldTypes.Length && comparisonObject.FieldTypes[column] != typeof(byte[]))
				return Encoding.Unicode.GetString(bytes);
			return "0x" + BitConverter.ToString(bytes).Replace("-", string.Empty);
		}
	}
}
