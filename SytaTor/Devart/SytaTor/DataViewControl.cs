using System.Data;
using System.Windows.Forms;
using Devart.Shell;
using JallaRel.Data;

namespace Devart.SytaTor
{
	/// <summary>
	/// The grid of a document's Data view (and of the Data window): one tab per result set. Rows
	/// a run left on its open reader (the data set's FetchConnection) are read here, and that
	/// connection is given back.
	/// </summary>
	public class DataViewControl : UserControl, IDataView
	{
		readonly TabControl tabs = new TabControl { Dock = DockStyle.Fill };

		public DataViewControl()
		{
			Text = GlossaryRes.Data;
			Controls.Add(tabs);
		}

		public IDocument CurrentDocument { get; set; }

		public SqlExecutor SqlExecutor { get; set; }

		public bool ReadOnly { get; set; }

		public bool PaginalMode
		{
			get { return (bool)ServiceManager.Options.GetValue("DataEditor", "DefaultPaginalMode"); }
		}

		public int PageLength
		{
			get { return (int)ServiceManager.Options.GetValue("DataEditor", "DefaultPageLength"); }
		}

		public IDataConnectionSupport ConnectionSupport { get; set; }

		public System.Guid Provider
		{
			get { return ConnectionSupport == null ? System.Guid.Empty : ConnectionSupport.Provider; }
		}

		public bool AllowChangeConnection
		{
			get { return false; }
		}

		public bool ConnectOnActivate
		{
			get { return false; }
			set { }
		}

		public string DatabaseName { get; set; }

		public void ViewData(DataSet dataSet)
		{
			IDbConnection fetchConnection = dataSet.ExtendedProperties["FetchConnection"] as IDbConnection;
			if (fetchConnection != null)
			{
				dataSet.ExtendedProperties.Remove("FetchConnection");
				try
				{
					foreach (DataTable table in dataSet.Tables)
						if (table is IDbDataTable)
							((IDbDataTable)table).Fill();
				}
				finally
				{
					if (ConnectionSupport != null)
						ConnectionSupport.UnlockIDbConnection(fetchConnection);
				}
			}
			// Mono's TabControl, when a removed page holds the focus, passes it to the tabs while their
			// selected index still names that page: the focus leaves the pages before they go.
			if (tabs.ContainsFocus)
				tabs.Select();
			tabs.TabPages.Clear();
			foreach (DataTable table in dataSet.Tables)
			{
				TabPage page = new TabPage(table.TableName);
				DataGridView grid = new DataGridView
				{
					Dock = DockStyle.Fill,
					DataSource = table,
					ReadOnly = ReadOnly || true.Equals(table.ExtendedProperties["ReadOnly"]),
					AllowUserToAddRows = false,
					AllowUserToDeleteRows = false
				};
				grid.DataBindingComplete += AddBinaryColumns;
				grid.CellFormatting += FormatBinary;
				page.Controls.Add(grid);
				tabs.TabPages.Add(page);
			}
		}

		/// <summary>
		/// Mono's grid makes no column for binary data (byte[]): a read-only text column takes its place.
		/// </summary>
		static void AddBinaryColumns(object sender, DataGridViewBindingCompleteEventArgs e)
		{
			DataGridView grid = (DataGridView)sender;
			foreach (DataColumn column in ((DataTable)grid.DataSource).Columns)
				if (column.DataType == typeof(byte[]) && !grid.Columns.Contains(column.ColumnName))
					grid.Columns.Insert(column.Ordinal, new DataGridViewTextBoxColumn { Name = column.ColumnName, DataPropertyName = column.ColumnName, HeaderText = column.ColumnName, ReadOnly = true });
		}

		/// <summary>
		/// Binary data in hex, as the comparison document shows it.
		/// </summary>
		static void FormatBinary(object sender, DataGridViewCellFormattingEventArgs e)
		{
			byte[] bytes = e.Value as byte[];
			if (bytes != null)
			{
				e.Value = "0x" + System.BitConverter.ToString(bytes).Replace("-", string.Empty);
				e.FormattingApplied = true;
			}
		}

		public void EndEdit()
		{
			foreach (TabPage page in tabs.TabPages)
				((DataGridView)page.Controls[0]).EndEdit();
		}
	}
}
