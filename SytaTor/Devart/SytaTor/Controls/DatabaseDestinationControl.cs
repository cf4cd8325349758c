/*
 * A control that picks one side of a comparison as a live database: a saved connection of one
 * provider and a database name, both kept in a DatabaseDestinationPresenter. Picking a connection
 * goes through SetProperty, which opens the connection and lists its server's databases. Each
 * change raises PropertyChanged with Connection or DefaultCatalog.
 */
using System;
using System.Windows.Forms;
using Devart.Data;
using Devart.Shell;
using Devart.SytaTor.Compare;
using Devart.SytaTor.UI.Presenters;

namespace Devart.SytaTor.Controls
{
	/// <summary>
	/// A live database as a side of a comparison: a saved connection of the provider and a
	/// database read from its server. Changing either raises PropertyChanged.
	/// </summary>
	public class DatabaseDestinationControl : UserControl, IDestination
	{
		/// <summary>
		/// Only saved connections whose Provider equals this value are listed at start.
		/// </summary>
		readonly Guid provider;
		readonly ComboBox cbConnection = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
		/// <summary>
		/// DropDown style, so a database missing from the list can still be typed.
		/// </summary>
		readonly ComboBox cbDatabase = new ComboBox { DropDownStyle = ComboBoxStyle.DropDown };
		readonly DatabaseDestinationPresenter presenter = new DatabaseDestinationPresenter();

		public DatabaseDestinationControl(Guid provider)
		{
			this.provider = provider;
			Label lbConnection = new Label { Text = GlossaryRes.Connection, AutoSize = true }, lbDatabase = new Label { Text = GlossaryRes.Database, AutoSize = true };
			lbConnection.SetBounds(0, 4, 90, 20);
			cbConnection.SetBounds(94, 0, 200, 22);
			lbDatabase.SetBounds(0, 34, 90, 20);
			cbDatabase.SetBounds(94, 30, 200, 22);
			cbConnection.Anchor = cbDatabase.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
			// Sized to the combo boxes before they are added, so that their right anchors keep them
			// inside the control as it is resized.
			Size = new System.Drawing.Size(294, 56);
			Controls.AddRange(new Control[] { lbConnection, cbConnection, lbDatabase, cbDatabase });
			IDataConnectionService connections = ServiceManager.GetService<IDataConnectionService>();
			// Without the connection service, the list starts empty.
			if (connections != null)
				foreach (IDataConnection connection in connections)
					if (connection.Provider == provider)
						cbConnection.Items.Add(connection);
			cbConnection.DisplayMember = "Name";
			// Routed through SetProperty, which returns at once when the connection is already the
			// current one.
			cbConnection.SelectedIndexChanged += delegate { SetProperty(DestinationProperty.Connection, cbConnection.SelectedItem); };
			// Every text change, each keystroke included, updates the presenter and raises
			// DefaultCatalog.
			cbDatabase.TextChanged += delegate
			{
				presenter.DatabaseName = cbDatabase.Text;
				OnPropertyChanged(DestinationProperty.DefaultCatalog);
			};
		}

		public DestinationPresenter DestinationPresenter
		{
			get { return presenter; }
		}

		public StorageTypes Type
		{
			get { return StorageTypes.Database; }
		}

		public event EventHandler<PropertyChangedEventArgs<DestinationProperty>> PropertyChanged;

		void OnPropertyChanged(DestinationProperty property)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs<DestinationProperty>(property));
		}

		public bool IsPropertySupported(DestinationProperty propertyId)
		{
			return true;
		}

		public object GetProperty(DestinationProperty propertyId)
		{
			if (propertyId == DestinationProperty.Connection)
				return presenter.Connection;
			// Every property other than Connection answers with the database name.
			return presenter.DatabaseName;
		}

		/// <summary>
		/// A connection lists its server's databases (opening it) and selects its own database.
		/// </summary>
		public void SetProperty(DestinationProperty propertyId, object value)
		{
			// For other properties, the value must be a string, or the cast throws. Setting the
			// text raises DefaultCatalog through TextChanged only when the text differs.
			if (propertyId != DestinationProperty.Connection)
			{
				cbDatabase.Text = (string)value;
				return;
			}
			IDataConnection connection = (IDataConnection)value;
			// Setting the presenter's connection before SelectedItem makes the
			// SelectedIndexChanged raised there return here, so the combo does not re-enter this
			// method.
			if (connection == presenter.Connection)
				return;
			presenter.Connection = connection;
			// A connection not in the list, such as one of another provider, is appended so it can
			// be selected.
			if (!cbConnection.Items.Contains(connection) && connection != null)
				cbConnection.Items.Add(connection);
			cbConnection.SelectedItem = connection;
			cbDatabase.Items.Clear();
			// Kept before the list is cleared and written back at the end, so the chosen database
			// carries over to the new connection.
			string database = presenter.DatabaseName;
			// A null connection just empties the database list.
			if (connection != null)
				try
				{
					connection.ConnectionSupport.Open();
					cbDatabase.Items.AddRange(connection.ConnectionSupport.GetDatabaseNames(false));
				}
				catch (Exception ex)
				{
					// A failure to open or list is passed to HandleException; the list stays empty
					// and the change still goes ahead.
					ServiceManager.HandleException(this, ex);
				}
			// Connection is raised before the database text is restored. Restoring it raises
			// DefaultCatalog only if the text changed.
			OnPropertyChanged(DestinationProperty.Connection);
			cbDatabase.Text = database;
		}
	}
}
