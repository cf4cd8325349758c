using System;
using System.Linq;
using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Controls;

namespace Devart.SytaTor
{
	/// <summary>
	/// The New Connection / Modify Connection dialog: it hosts the provider's connection editor
	/// control, tests the connection on request and, on OK, has the editor write its entries to
	/// the connection.
	/// </summary>
	internal class SqlConnectionEditorForm : SizeableDialog, IDataConnectionEditorForm
	{
		protected readonly Panel editorHost = new Panel { Dock = DockStyle.Fill, Name = "editorHost" };
		readonly Button btnTest = new Button { Text = SR.ConnectionEditorTestText, Name = "btnTest", Width = 110 };
		readonly Button btnOk = new Button { Text = GlossaryRes.OkButton, Name = "btnOk" };
		readonly Button btnCancel = new Button { Text = GlossaryRes.CancelButton, Name = "btnCancel", DialogResult = DialogResult.Cancel };
		IDataConnectionEditor editor;
		IDataConnection connection;
		IDataConnectionSupport support;

		public SqlConnectionEditorForm()
		{
			FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
			buttons.Controls.AddRange(new Control[] { btnCancel, btnOk, btnTest });
			Controls.Add(editorHost);
			Controls.Add(buttons);
			AcceptButton = btnOk;
			CancelButton = btnCancel;
			MinimizeBox = MaximizeBox = false;
			LayoutInfo = Devart.Shell.Common.Utils.LayoutInfo.Both;
			btnOk.Click += delegate { Accept(); };
			btnTest.Click += delegate { TestConnection(); };
		}

		/// <summary>
		/// The provider of a new connection: the one asked for, else the only one there is.
		/// </summary>
		protected virtual Guid ChooseProvider(Guid targetProvider)
		{
			return targetProvider != Guid.Empty ? targetProvider : Provider.All.First().Key;
		}

		public IDataConnection CreateConnection(Guid targetProvider)
		{
			Text = SR.ConnectionEditorNewCaption;
			IDatabaseProvider provider = ServiceManager.GetService<IDatabaseProviderService>()[ChooseProvider(targetProvider)];
			IDataConnectionSupport newSupport = (IDataConnectionSupport)provider.CreateObject("DataConnectionSupport");
			Edit(new DataConnection(ServiceManager.GetService<IDataConnectionService>(), newSupport), provider);
			return ShowDialog(ServiceManager.Windows.DialogOwner) == DialogResult.OK ? connection : null;
		}

		public bool ModifyConnection(ref IDataConnection connection)
		{
			Text = SR.ConnectionEditorModifyCaption;
			Edit(connection, ServiceManager.GetService<IDatabaseProviderService>()[connection.Provider]);
			return ShowDialog(ServiceManager.Windows.DialogOwner) == DialogResult.OK;
		}

		/// <summary>
		/// Puts the provider's editor control, filled from the connection, into the dialog.
		/// </summary>
		protected void Edit(IDataConnection connection, IDatabaseProvider provider)
		{
			this.connection = connection;
			support = connection.ConnectionSupport;
			editorHost.Controls.Clear();
			editor = (IDataConnectionEditor)provider.CreateObject("DataConnectionEditor");
			Control control = (Control)editor;
			editorHost.Controls.Add(control);
			ClientSize = new System.Drawing.Size(Math.Max(ClientSize.Width, control.Width), control.Height + btnOk.Height + 20);
			control.Dock = DockStyle.Fill;
			editor.LoadProperties(connection);
			HelpKeyword = editor.HelpKeyword;
		}

		/// <summary>
		/// Makes room for what the provider's editor lays out below its own size once its fonts are applied.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			Height += ContentBottom((Control)editor) - ((Control)editor).Height;
			base.OnLoad(e);
		}

		static int ContentBottom(Control control)
		{
			int bottom = control.Height;
			foreach (Control child in control.Controls)
				bottom = Math.Max(bottom, child.Top + ContentBottom(child));
			return bottom;
		}

		void Accept()
		{
			try
			{
				editor.SaveProperties(connection);
				support.ConnectionString = editor.ConnectionString.ToString();
				DialogResult = DialogResult.OK;
			}
			catch (OperationCanceledException)
			{
			}
		}

		/// <summary>
		/// Opens a connection with what the user entered and tells whether it worked.
		/// </summary>
		void TestConnection()
		{
			string saved = support.ConnectionString;
			ServiceManager.Wait.Start();
			try
			{
				support.Close();
				support.ConnectionString = editor.ConnectionString.ToString();
				support.Open();
				support.Close();
				ServiceManager.Wait.Stop();
				ServiceManager.Messages.ShowMessage(this, CommonServicesSR.SuccessfullyConnected, Text);
			}
			catch (Exception ex)
			{
				ServiceManager.Wait.Stop();
				ServiceManager.Messages.ShowError(this, ex.Message);
			}
			finally
			{
				support.ConnectionString = saved;
			}
		}
	}
}
