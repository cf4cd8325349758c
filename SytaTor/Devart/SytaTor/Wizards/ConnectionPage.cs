using System;
using System.IO;
using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Wizard;

namespace Devart.SytaTor.Wizards
{
	/// <summary>
	/// A wizard page naming a file, a saved connection and a database on it. The page reads and
	/// writes them through the wizard (ConnectionName, DatabaseName); the user may go on once a
	/// file and a connection are named.
	/// </summary>
	public abstract class ConnectionPage : WizardPage
	{
		protected readonly Label lbFileName = new Label(), lbConnection = new Label(), lbDatabase = new Label();
		protected readonly TextBox edFileName = new TextBox();
		protected readonly Button btBrowse = new Button();
		protected readonly ComboBox cbConnection = new ComboBox(), cbDatabase = new ComboBox();

		/// <summary>
		/// Where the file dialog opens: this file's folder.
		/// </summary>
		protected string initialDirectory;

		protected ConnectionPage(IWizard wizard)
			: base(wizard)
		{
			lbFileName.Text = ProviderRes.ConnectionPage_lbFileName_Text;
			lbConnection.Text = ProviderRes.ConnectionPage_lbConnection_Text;
			lbDatabase.Text = ProviderRes.ConnectionPage_lbDatabase_Text;
			btBrowse.Text = ProviderRes.ConnectionPage_btBrowse_Text;
			cbConnection.DropDownStyle = cbDatabase.DropDownStyle = ComboBoxStyle.DropDownList;
			Label[] labels = { lbFileName, lbConnection, lbDatabase };
			Control[] fields = { edFileName, cbConnection, cbDatabase };
			for (int i = 0; i < labels.Length; i++)
			{
				labels[i].SetBounds(0, 20 + i * 36, 100, 20);
				fields[i].SetBounds(104, 18 + i * 36, i == 0 ? 290 : 380, 22);
				fields[i].Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
				Controls.Add(labels[i]);
				Controls.Add(fields[i]);
			}
			btBrowse.SetBounds(400, 17, 84, 24);
			btBrowse.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			Controls.Add(btBrowse);
			edFileName.TextChanged += delegate { UpdateCanContinue(); };
			cbConnection.SelectedIndexChanged += OnConnectionChanged;
			btBrowse.Click += OnBrowse;
		}

		protected abstract string ConnectionName { get; set; }

		protected abstract string DatabaseName { get; set; }

		protected abstract FileDialog FileDialog { get; }

		protected abstract string[] GetDatabases();

		/// <summary>
		/// Lists the saved connections of the wizard's provider (all, when it has none yet) and
		/// selects the one of that name (none for no name).
		/// </summary>
		protected void SetInitialConnection(string connectionName)
		{
			IDataConnectionSupport support = ((SytaTorWizard)Wizard).ConnectionSupport;
			cbConnection.Items.Clear();
			IDataConnectionService connections = ServiceManager.GetService<IDataConnectionService>();
			for (int i = 0; i < connections.Count; i++)
				if (support == null || connections[i].Provider == support.Provider)
					cbConnection.Items.Add(connections[i].Name);
			cbConnection.SelectedIndex = connectionName == null ? -1 : cbConnection.Items.IndexOf(connectionName);
			UpdateCanContinue();
		}

		void OnConnectionChanged(object sender, EventArgs e)
		{
			cbDatabase.Items.Clear();
			if (cbConnection.SelectedIndex >= 0)
			{
				ConnectionName = (string)cbConnection.SelectedItem;
				try
				{
					// Listing the databases opens the connection: only when the user may choose.
					if (cbDatabase.Enabled)
						cbDatabase.Items.AddRange(GetDatabases());
				}
				catch (Exception ex)
				{
					ServiceManager.HandleException(this, ex);
				}
				string selected = cbDatabase.Items.Contains(DatabaseName ?? "") ? DatabaseName : ((SytaTorWizard)Wizard).ConnectionSupport.Database;
				if (!string.IsNullOrEmpty(selected) && !cbDatabase.Items.Contains(selected))
					cbDatabase.Items.Add(selected);
				cbDatabase.SelectedItem = selected;
			}
			UpdateCanContinue();
		}

		void OnBrowse(object sender, EventArgs e)
		{
			using (FileDialog dialog = FileDialog)
			{
				dialog.Filter = DbStringsRes.SqlFileFilter;
				if (!string.IsNullOrEmpty(initialDirectory))
				{
					dialog.InitialDirectory = Path.GetDirectoryName(Path.GetFullPath(initialDirectory));
					dialog.FileName = Path.GetFileName(initialDirectory);
				}
				if (dialog.ShowDialog(this) == DialogResult.OK)
					edFileName.Text = initialDirectory = dialog.FileName;
			}
		}

		void UpdateCanContinue()
		{
			CanContinue = edFileName.Text.Trim().Length > 0 && cbConnection.SelectedIndex >= 0;
		}

		public override void SaveState()
		{
			if (cbConnection.SelectedIndex >= 0)
				ConnectionName = (string)cbConnection.SelectedItem;
			DatabaseName = cbDatabase.SelectedItem as string;
		}
	}
}
