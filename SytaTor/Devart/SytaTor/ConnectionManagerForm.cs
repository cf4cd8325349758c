/*
 * Shows the saved data connections from IDataConnectionService, limited to one provider when a
 * provider id is given, and lets the user create, edit, rename in place and delete them. The
 * connection field holds the current choice. The constructor seeds it, Load fills the list, and
 * selection changes keep it, the read-only connection string box and the buttons in step. Each
 * command that changes the service refills the list through FillListBoxConnections, which
 * reselects the current connection. While a row is being renamed, the buttons, the list's key
 * shortcuts and closing are all held back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data.Common;
using Devart.Shell;
using Devart.Shell.Controls;
using Devart.Shell.Common.Utils;
using Devart.Shell.Utils;
using Devart.SytaTor.Utils;

namespace Devart.SytaTor
{
	public class ConnectionManagerForm : SizeableDialog
	{
		/// <summary>
		/// Holds the preselected connection, the one new connection just added, or the single
		/// selected row; it is null when several rows or none are selected.
		/// </summary>
		public IDataConnection SelectedConnection
		{
			get { return connection; }
		}

		/// <summary>
		/// The preselected connection is kept only when no provider filter is set or it belongs to
		/// that provider.
		/// </summary>
		public ConnectionManagerForm(Guid providerId, IDataConnection selectedConnection)
		{
			InitializeComponent();
			InitializeText();
			lbConnStr.Font = WinUtils.FontTahomaBold;
			LayoutInfo = LayoutInfo.DialogMaximumWidth;
			HelpKeyword = DbHelpKeywords.ConnectionManager;

			providerGuid = providerId;
			// With an empty providerId any preselection is kept, null included; otherwise a
			// preselection from another provider is dropped, so Load falls back to the first
			// listed row.
			if (providerId == Guid.Empty || (selectedConnection != null && selectedConnection.Provider == providerId))
				connection = selectedConnection;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region events handlers
		/// <summary>
		/// KeyPreview is on, so Escape cancels the dialog even while the list has focus.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.KeyCode == Keys.Escape)
				DialogResult = DialogResult.Cancel;
		}

		private void ActiveForm_Load(object sender, EventArgs e)
		{
			FillListBoxConnections();
			// When nothing is preselected the first listed connection becomes current.
			if (this.connection == null && lbxConnections.Items.Count > 0)
			{
				this.connection = (IDataConnection)lbxConnections.Items[0];
				lbxConnections.SelectedIndex = 0;
			}
		}
		#endregion

		#region Procedures

		/// <summary>
		/// Rebuilds the list from the service, filtered by providerGuid when one is set, and
		/// reselects the current connection.
		/// </summary>
		void FillListBoxConnections()
		{
			IDataConnectionService service = ServiceManager.GetService<IDataConnectionService>();
			lbxConnections.Items.Clear();
			for (int i = 0; i < service.Count; i++)
			{
				IDataConnection s = service[i];
				// The current connection is matched by reference, so only the same instance is
				// reselected; setting SelectedItem also runs SelectedIndexChanged_Handler, which
				// refreshes the details box and buttons.
				if (providerGuid == Guid.Empty || s.Provider == providerGuid)
				{
					lbxConnections.Items.Add(s);
					if (this.connection != null && s == this.connection)
						lbxConnections.SelectedItem = s;
				}
			}
			colConnections.AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
		}

		void UpdateButtons()
		{
			// Edit needs exactly one selected item; no button works while a label is being edited
			// in place.
			btnEdit.Enabled = lbxConnections.IsEditing == false && lbxConnections.SelectedItems.Count == 1;
			btnDelete.Enabled = lbxConnections.IsEditing == false && lbxConnections.SelectedItems.Count > 0;
			btnNew.Enabled = !lbxConnections.IsEditing;
		}

		void OnAfterLabelEdit_Handler(object sender)
		{
			if (btnEdit.Enabled)
			{
				UpdateButtons();
			}
		}

		/// <summary>
		/// Runs on mouse move; the item already under the tooltip is stored in Tag so it is not
		/// reset on every move.
		/// </summary>
		void ClickList(int x, int y)
		{
			// IndexFromPoint gives a negative index over the empty area below the rows, so the
			// tooltip is cleared there.
			int index = lbxConnections.IndexFromPoint(x, y);
			if (index < 0)
			{
				toolTip1.RemoveAll();
				toolTip1.Tag = null;
				return;
			}
			else if (toolTip1.Tag != lbxConnections.Items[index])
			{
				IDataConnection conn = lbxConnections.Items[index] as IDataConnection;
				toolTip1.Active = false;
				toolTip1.ToolTipTitle = conn.Name;
				toolTip1.SetToolTip(lbxConnections, conn.DisplayConnectionString);
				toolTip1.Tag = lbxConnections.Items[index];
				toolTip1.Active = true;
			}
		}

		/// <summary>
		/// Returns null rather than an empty list when nothing is selected.
		/// </summary>
		IList<IDataConnection> GetSelectedConnections()
		{
			// The list allows extended multi-selection, so this may hold several connections.
			ListBox.SelectedObjectCollection items = lbxConnections.SelectedItems;
			if (items.Count > 0)
			{
				List<IDataConnection> connections = new List<IDataConnection>(items.Count);
				for (int i = 0; i < items.Count; i++)
				{
					connections.Add((IDataConnection)items[i]);
				}
				return connections;
			}
			return null;
		}
		#endregion

		#region InitializeComponent
		void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.lbConnections = new System.Windows.Forms.Label();
			this.lbxConnections = new Devart.Shell.Controls.EditableImageListBox();
			this.colConnections = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
			this.lbProperties = new Devart.Shell.Controls.CustomGroupBox();
			this.lbConnStr = new System.Windows.Forms.Label();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.btnNew = new System.Windows.Forms.Button();
			this.btnEdit = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			#region lbConnections
			this.lbConnections.AutoSize = true;
			this.lbConnections.Location = new System.Drawing.Point(5, 8);
			this.lbConnections.Name = "lbConnections";
			this.lbConnections.Size = new System.Drawing.Size(267, 13);
			this.lbConnections.TabIndex = 0;
			#endregion
			#region lbxConnections
			this.lbxConnections.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.lbxConnections.Location = new System.Drawing.Point(8, 24);
			this.lbxConnections.MinimumSize = new System.Drawing.Size(100, 100);
			this.lbxConnections.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lbxConnections.Name = "lbxConnections";
			this.lbxConnections.Size = new System.Drawing.Size(267, 170);
			this.lbxConnections.TabIndex = 1;
			this.lbxConnections.IntegralHeight = false;
			this.lbxConnections.SelectedIndexChanged += new System.EventHandler(SelectedIndexChanged_Handler);
			this.lbxConnections.MouseMove += new System.Windows.Forms.MouseEventHandler(MouseMove_Handler);
			this.lbxConnections.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(MouseDblClick_Handler);
			this.lbxConnections.BeginEditItem += new CancelEventHandler(BeforeLabelEdit_Handler);
			this.lbxConnections.EndEditItem += new EventHandler<EndEditItemEventArgs>(AfterLabelEdit_Handler);
			this.lbxConnections.KeyDown += new System.Windows.Forms.KeyEventHandler(KeyDown_Handler);
			#endregion
			#region lbProperties
			this.lbProperties.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.lbProperties.FlatStyle = FlatStyle.System;
			this.lbProperties.Location = new System.Drawing.Point(8, 200);
			this.lbProperties.Name = "lbProperties";
			this.lbProperties.Size = new System.Drawing.Size(267, 80);
			this.lbProperties.TabIndex = 2;
			this.lbProperties.Text = "";
			this.lbProperties.Controls.Add(this.textBox1);
			this.lbProperties.Controls.Add(this.lbConnStr);
			#endregion
			#region lbConnStr
			this.lbConnStr.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.lbConnStr.AutoSize = true;
			this.lbConnStr.Location = new System.Drawing.Point(8, 10);
			this.lbConnStr.Name = "lbConnStr";
			this.lbConnStr.Size = new System.Drawing.Size(250, 13);
			this.lbConnStr.TabIndex = 0;
			#endregion
			#region textBox1
			this.textBox1.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.textBox1.BorderStyle = BorderStyle.None;
			this.textBox1.Location = new System.Drawing.Point(8, 29);
			this.textBox1.Multiline = true;
			this.textBox1.Name = "textBox1";
			this.textBox1.ReadOnly = true;
			this.textBox1.Size = new System.Drawing.Size(250, 47);
			this.textBox1.TabIndex = 1;
			#endregion
			#region btnNew
			this.btnNew.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btnNew.Location = new System.Drawing.Point(286, 24);
			this.btnNew.Name = "btnNew";
			this.btnNew.Size = new System.Drawing.Size(91, 25);
			this.btnNew.TabIndex = 3;
			this.btnNew.UseVisualStyleBackColor = true;
			this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
			#endregion
			#region btnEdit
			this.btnEdit.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btnEdit.Enabled = false;
			this.btnEdit.Location = new System.Drawing.Point(286, 55);
			this.btnEdit.Name = "btnEdit";
			this.btnEdit.Size = new System.Drawing.Size(91, 25);
			this.btnEdit.TabIndex = 2;
			this.btnEdit.UseVisualStyleBackColor = true;
			this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
			#endregion
			#region btnDelete
			this.btnDelete.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btnDelete.Enabled = false;
			this.btnDelete.Location = new System.Drawing.Point(286, 86);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(91, 25);
			this.btnDelete.TabIndex = 3;
			this.btnDelete.UseVisualStyleBackColor = true;
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			#endregion
			#region btnClose
			this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnClose.Location = new System.Drawing.Point(286, 254);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(91, 25);
			this.btnClose.TabIndex = 5;
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new System.EventHandler(this.btnOk_Click);
			#endregion
			#region toolTip1
			this.toolTip1.AutomaticDelay = 3000;
			this.toolTip1.AutoPopDelay = 3000;
			this.toolTip1.InitialDelay = 700;
			this.toolTip1.ReshowDelay = 700;
			#endregion
			#region form
			this.AutoScaleMode = AutoScaleMode.None;
			this.Controls.Add(this.lbConnections);
			this.Controls.Add(this.lbProperties);
			this.Controls.Add(this.lbxConnections);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.btnEdit);
			this.Controls.Add(this.btnNew);
			this.HelpButton = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new Size(365, 250);
			this.ClientSize = new System.Drawing.Size(386, 286);
			this.AcceptButton = this.btnClose;
			this.Name = "ConnectionManagerForm";
			this.ShowIcon = false;
			this.KeyPreview = true;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Load += new System.EventHandler(this.ActiveForm_Load);
			this.ResumeLayout(false);
			#endregion
		}

		void InitializeText()
		{
			this.btnClose.Text = CommonServicesRes.ConnectionManagerForm_btnOk_Text;
			this.lbConnections.Text = CommonServicesRes.ConnectionManagerForm_lbConnections_Text;
			this.lbConnStr.Text = CommonServicesRes.ConnectionManagerForm_lbConnStr_Text;
			this.btnNew.Text = CommonServicesRes.ConnectionManagerForm_btnNew_Text;
			this.btnEdit.Text = CommonServicesRes.ConnectionManagerForm_btnEdit_Text;
			this.btnDelete.Text = CommonServicesRes.ConnectionManagerForm_btnDelete_Text;
			this.Text = CommonServicesRes.ConnectionManagerForm_this_Text;
		}

		void BeforeLabelEdit_Handler(object sender, CancelEventArgs e)
		{
			// In-place rename is allowed only when Edit is, which means a single item is selected.
			if (!btnEdit.Enabled)
			{
				e.Cancel = true;
				return;
			}
			UpdateButtons();
		}

		void AfterLabelEdit_Handler(object sender, EndEditItemEventArgs e)
		{
			// Buttons are restored before any early return, so a cancelled or empty edit still
			// re-enables them.
			UpdateButtons();
			// An empty name is ignored, so the old name stays.
			if (e.Canceled || string.IsNullOrEmpty(e.NewText))
				return;
			// BeforeLabelEdit_Handler only lets an edit start with one row selected, so
			// SelectedItem is the edited row; the rename changes the object itself and the list is
			// not refilled.
			IDataConnection conn = lbxConnections.SelectedItem as IDataConnection;
			if (conn != null)
				conn.Name = e.NewText;
		}

		void btnDelete_Click(object sender, EventArgs e)
		{
			IDataConnectionService service = ServiceManager.GetService<IDataConnectionService>();
			IList<IDataConnection> connections = GetSelectedConnections();
			// Nothing is removed when no row is selected or the user declines the question.
			if (connections == null || !ServiceManager.Messages.AskQuestion(this, CommonServicesSR.AskConnectionsDelete))
				return;
			// Cleared so the refill reselects nothing; setting SelectedIndex below sets the
			// current connection again through SelectedIndexChanged_Handler.
			connection = null;
			// The first selected index is captured before removal so the selection can move to a
			// neighbouring row, clamped to the last one; for example, deleting rows 3 and 4 of 5
			// selects row 3, the new last row.
			int curInd = lbxConnections.SelectedIndices[0];
			for (int index = 0; index < connections.Count; index++)
			{
				service.RemoveConnection(connections[index]);
			}
			FillListBoxConnections();
			// After the refill nothing is selected yet, so Edit and Delete are disabled until the
			// index below is applied.
			UpdateButtons();
			if (lbxConnections.Items.Count > 0)
			{
				if (curInd >= lbxConnections.Items.Count)
					curInd = lbxConnections.Items.Count - 1;
				lbxConnections.SelectedIndex = curInd;
			}
		}

		void btnEdit_Click(object sender, EventArgs e)
		{
			IList<IDataConnection> connections = GetSelectedConnections();
			// This local shadows the field, so editing never changes the dialog's current
			// connection.
			IDataConnection connection = connections != null && connections.Count == 1 ? connections[0] : null;
			if (connection != null)
			{
				// The connection string and name are read before the modify dialog runs, so the
				// values after it can be compared with them.
				IDataConnectionSupport session = connection.ConnectionSupport;
				string connStr = session.ConnectionString;
				string name = connection.Name;
				ServiceManager.GetService<IDataConnectionService>().ModifyConnection(connection);
				// The list is refilled only when the login or the name changed, and the name is
				// compared ignoring case.
				if (!session.LoginEquivalentTo(connStr) || string.Compare(connection.Name, name, StringComparison.OrdinalIgnoreCase) != 0)
				{
					FillListBoxConnections();
				}
			}
		}

		void btnNew_Click(object sender, EventArgs e)
		{
			// A null result leaves the list and the current connection as they were. Otherwise the
			// new connection becomes current before the refill so that it gets selected, provided
			// it passes the provider filter.
			IDataConnection conn = ServiceManager.GetService<IDataConnectionService>().PromptAndAddConnection(providerGuid);
			if (conn != null)
			{
				connection = conn;
				FillListBoxConnections();
			}
			UpdateButtons();
		}

		void MouseDblClick_Handler(object sender, MouseEventArgs e)
		{
			// A double-click anywhere, even below the rows, goes through btnEdit_Click, which does
			// nothing unless exactly one row is selected.
			btnEdit_Click(btnEdit, null);
		}

		void SelectedIndexChanged_Handler(object sender, EventArgs e)
		{
			IList<IDataConnection> connections = GetSelectedConnections();
			// With several rows selected there is no current connection and the details box is
			// empty, while Delete still acts on all of them.
			if (connections != null && connections.Count == 1)
			{
				textBox1.Text = connections[0].DisplayConnectionString;
				connection = connections[0];
			}
			else
			{
				textBox1.Text = string.Empty;
				connection = null;
			}
			UpdateButtons();
		}

		void MouseMove_Handler(object sender, MouseEventArgs e)
		{
			ClickList(e.X, e.Y);
		}

		void KeyDown_Handler(object sender, KeyEventArgs e)
		{
			// Shortcuts are ignored while renaming, so Delete and Enter reach the label editor
			// instead of deleting or opening the modify dialog.
			if (lbxConnections.IsEditing)
				return;
			// Keys.Add is the numeric keypad plus key.
			if (e.KeyCode == Keys.Add)
			{
				btnNew_Click(btnNew, null);
			}
			else if (e.KeyCode == Keys.Delete)
			{
				btnDelete_Click(btnDelete, null);
			}
			else if (e.KeyCode == Keys.Enter)
			{
				btnEdit_Click(btnEdit, null);
			}
		}

		/// <summary>
		/// Closing is blocked while a rename is in progress.
		/// </summary>
		void btnOk_Click(object sender, EventArgs e)
		{
			// Setting DialogResult closes the modal dialog; the caller then reads
			// SelectedConnection.
			if (!lbxConnections.IsEditing)
				this.DialogResult = DialogResult.OK;
		}
		#endregion

		/// <summary>
		/// Guid.Empty means no provider filter; the value is also passed to PromptAndAddConnection
		/// when a new connection is created.
		/// </summary>
		Guid providerGuid;
		/// <summary>
		/// The current connection, shared by the constructor, Load, the selection handler and the
		/// New and Delete commands.
		/// </summary>
		IDataConnection connection;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lbConnections;
		private Devart.Shell.Controls.EditableImageListBox lbxConnections;
		private System.Windows.Forms.ColumnHeader colConnections;
		private Devart.Shell.Controls.CustomGroupBox lbProperties;
		private System.Windows.Forms.Label lbConnStr;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Button btnNew;
		private System.Windows.Forms.Button btnEdit;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.Button btnClose;
		private ToolTip toolTip1;
	}
}
