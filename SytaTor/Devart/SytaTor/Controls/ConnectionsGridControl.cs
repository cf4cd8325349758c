using System;
using System.Data.Common;
using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Controls;

namespace Devart.SytaTor.Controls
{
	/// <summary>
	/// The saved connections of a provider in a grid: name, server, user and database, read from
	/// each connection's display string; the user picks one.
	/// </summary>
	public class ConnectionsGridControl : ScalableControl
	{
		readonly ListView grid = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = false, HideSelection = false };

		public ConnectionsGridControl()
		{
			grid.Columns.Add(ProviderSR.ConnectionsGridControl_ColumnName, 140);
			grid.Columns.Add(ProviderSR.ConnectionsGridControl_ColumnServer, 120);
			grid.Columns.Add(ProviderSR.ConnectionsGridControl_ColumnUser, 90);
			grid.Columns.Add(ProviderSR.ConnectionsGridControl_ColumnDatabase, 110);
			grid.SelectedIndexChanged += delegate { if (SelectedConnectionChanged != null) SelectedConnectionChanged(this, EventArgs.Empty); };
			Controls.Add(grid);
		}

		public event EventHandler SelectedConnectionChanged;

		/// <summary>
		/// Lists the saved connections of the provider (of every provider when it is empty).
		/// </summary>
		public void Fill(Guid provider)
		{
			grid.Items.Clear();
			IDataConnectionService connections = ServiceManager.GetService<IDataConnectionService>();
			for (int i = 0; i < connections.Count; i++)
			{
				IDataConnection connection = connections[i];
				if (provider != Guid.Empty && connection.Provider != provider)
					continue;
				DbConnectionStringBuilder builder = new DbConnectionStringBuilder { ConnectionString = connection.DisplayConnectionString ?? string.Empty };
				grid.Items.Add(new ListViewItem(new[] { connection.Name, Value(builder, "Host"), Value(builder, "User Id"), Value(builder, "Database") }) { Tag = connection });
			}
		}

		static string Value(DbConnectionStringBuilder builder, string key)
		{
			object value;
			return builder.TryGetValue(key, out value) ? Convert.ToString(value) : string.Empty;
		}

		public IDataConnection SelectedConnection
		{
			get { return grid.SelectedItems.Count == 0 ? null : (IDataConnection)grid.SelectedItems[0].Tag; }
			set
			{
				foreach (ListViewItem item in grid.Items)
					item.Selected = item.Tag == value;
			}
		}
	}
}
