/*
 * Shows a dialog that edits a database connection string and test-opens it before closing.
 * Initialize must run first: it stores the IDataConnectionSupport, remembers its current
 * connection string, subscribes to OpenAsyncCompleted and passes the parsed string to
 * FillControls. Connect turns the controls back into a string through BuildConnectionString,
 * disables the form and starts OpenAsync. The completion handler runs on the UI thread, re-enables
 * the form and closes with OK on success. While the open runs, the Cancel button acts as Stop, and
 * closing without OK restores the remembered connection string.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data.Common;
using System.Drawing;

using Devart.Shell;
using Devart.Shell.Utils;
using Devart.Shell.Controls;
using Devart.Shell.Common.Utils;

namespace Devart.SytaTor
{
  /// <summary>
  /// Represents a connect form for working with the compare and synchronization components
  /// </summary>
  public partial class ConnectFormBase : SizeableDialog
  {
    #region Variables

    private System.ComponentModel.Container components = null;

    /// <summary>
    /// Determines a button that use to establish an IDbConnection object
    /// </summary>
    protected Button btConnect;
    /// <summary>
    /// Determines a button that use to cancel dialog
    /// </summary>
    protected Button btCancel;

    // Internal data members
    private IDataConnectionSupport dataConnectionSupport;
    /// <summary>
    /// The connection string captured by Initialize, written back on close unless the dialog ended
    /// with OK.
    /// </summary>
    private string initialConnectionString;
    /// <summary>
    /// Holds the Cancel button's caption while it reads Stop, and is emptied once the caption is
    /// restored.
    /// </summary>
    private string cancelButtonText;
    // maximum error handles
    private int maxHandles = 2;
    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="ConnectFormBase"/> class.
    /// </summary>
    public ConnectFormBase()
    {
      InitializeComponent();
      Font = WinUtils.FontTahoma;
    }

    #endregion

    #region Overrides

    /// <summary>
    /// Releases the resources used by the <see cref="ConnectFormBase">ConnectFormBase</see>
    /// </summary>
    /// <param name="disposing">
    /// <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.
    /// </param>
    /// <seealso cref="IDataConnectionSupport"/>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
          components.Dispose();

        // Detaching the handler stops the support object from holding on to, and calling into, a
        // disposed form.
        if (dataConnectionSupport != null)
          dataConnectionSupport.OpenAsyncCompleted -= new EventHandler<AsyncCompletedEventArgs>(dataConnectionSupport_OpenAsyncCompleted);
      }
      base.Dispose(disposing);
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Initializes the connection string.
    /// </summary>
    /// <param name="connectionSupport">
    /// The parameter must implement the <see cref="IDataConnectionSupport"/> interface.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// Thrown when initialization were performed with a <c>null</c> value parameter.
    /// </exception>
    /// <seealso cref="IDataConnectionSupport"/>
    public void Initialize(IDataConnectionSupport connectionSupport)
    {
      if (connectionSupport == null)
      {
        throw new ArgumentNullException();
      }

      dataConnectionSupport = connectionSupport;

      initialConnectionString = connectionSupport.ConnectionString;
      connectionSupport.OpenAsyncCompleted += new EventHandler<AsyncCompletedEventArgs>(dataConnectionSupport_OpenAsyncCompleted);

      // The factory result is cast to DbConnectionStringBuilder, so the cast throws if the factory
      // returns another type.
      DbConnectionStringBuilder builder = (DbConnectionStringBuilder)dataConnectionSupport.Factory.CreateObject("ConnectionString");
      builder.ConnectionString = initialConnectionString;

      FillControls(builder);
    }

    #endregion

    #region Protected methods

    /// <summary>
    /// Change enabled state all controls in this form
    /// </summary>
    /// <param name="parent">Start parent needs to change</param>
    /// <param name="enable">Enabled state</param>
    protected virtual void EnableControls(Control parent, bool enable)
    {
      foreach (Control control in parent.Controls)
      {
        // The Cancel button is never disabled or recursed into: during an open it stays clickable
        // as a Stop button.
        if (control == btCancel)       
        {
          if (enable)
          {
            // The empty check makes the restore happen once per disable, so a second enable does
            // not blank the caption.
            if (!string.IsNullOrEmpty(cancelButtonText))
            {
              btCancel.Text = cancelButtonText;
              cancelButtonText = string.Empty;
              CancelButton = btCancel;
            }
          }
          else
          {
            cancelButtonText = btCancel.Text;
            btCancel.Text = Devart.Shell.GlossaryRes.Stop;
            // Clearing CancelButton and the button's DialogResult keeps Esc and the click from
            // closing the form; the click then only reaches btCancel_Click, which cancels the
            // open.
            CancelButton = null;
            btCancel.DialogResult = DialogResult.None;
            btCancel.Focus();
          }
          continue;
        }
        control.Enabled = enable;
        // Recursion reaches controls nested inside panels and group boxes.
        EnableControls(control, enable);
      }
    }
    #endregion

    #region Private methods

    private void btConnect_Click(object sender, EventArgs e)
    {
      TestConnection();
    }

    private void btCancel_Click(object sender, EventArgs e)
    {
      if (dataConnectionSupport.IsBusy)
        dataConnectionSupport.OpenAsyncCancel();
    }

    private void TestConnection()
    {
      DbConnectionStringBuilder builder = (DbConnectionStringBuilder)dataConnectionSupport.Factory.CreateObject("ConnectionString");
      BuildConnectionString(builder);
      string connectionString = builder.ConnectionString;
      // An empty string shows a warning and returns before anything is disabled or opened.
      if (string.IsNullOrEmpty(connectionString))
      {
        ServiceManager.Messages.ShowWarning(null, SR.ConnectionEditorForm_EmptyConnectionString);
        return;
      }

      EnableControls(this, false);

      IDataConnection dataConnection = dataConnectionSupport.DataConnection;
      // The new string goes onto the shared connection before OpenAsync; ConnectForm_Closed puts
      // the initial one back if the dialog is not accepted.
      dataConnection.DisplayConnectionString = connectionString;
      dataConnectionSupport.OpenAsync();
    }

    private void dataConnectionSupport_OpenAsyncCompleted(object sender, AsyncCompletedEventArgs e)
    {
      // The completion can arrive on another thread, so Invoke runs the processing on the form's
      // UI thread.
      if (InvokeRequired)
      {
        Invoke(new EventHandler<AsyncCompletedEventArgs>(ProcessOpenAsyncCompleted), new object[] {sender, e});
        return;
      }

      ProcessOpenAsyncCompleted(sender, e);
    }


    private void ProcessOpenAsyncCompleted(object sender, AsyncCompletedEventArgs e)
    {
      EnableControls(this, true);

      if (e.Error != null)
      {
        ServiceManager.HandleException(sender, e.Error);

        // maxHandles starts at 2, so the first two failures are reported and keep the form open
        // (2→1, then 1→0). A third failure is reported and then closes the dialog with Cancel.
        if (maxHandles == 0)
        {
          DialogResult = DialogResult.Cancel;
          return;
        }

        maxHandles--;
        AdjustFocusAfterError(e.Error);
        return;
      }

      // A cancelled open with no error leaves the dialog open with its controls enabled again, so
      // the user can edit and retry.
      if (!e.Cancelled)
        DialogResult = DialogResult.OK;
    }

    private void InitializeComponent()
    {
      this.btConnect = new System.Windows.Forms.Button();
      this.btCancel = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // btConnect
      // 
      this.btConnect.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.btConnect.Location = new System.Drawing.Point(43, 168);
      this.btConnect.Name = "btConnect";
      this.btConnect.Size = new System.Drawing.Size(75, 25);
      this.btConnect.TabIndex = 11;
      this.btConnect.Click += new System.EventHandler(this.btConnect_Click);
      // 
      // btCancel
      // 
      this.btCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.btCancel.Location = new System.Drawing.Point(123, 168);
      this.btCancel.Name = "btCancel";
      this.btCancel.Size = new System.Drawing.Size(75, 25);
      this.btCancel.TabIndex = 12;
      this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
      // 
      // ConnectFormBase
      // 
      this.AcceptButton = this.btConnect;
      this.CancelButton = this.btCancel;
      this.ClientSize = new System.Drawing.Size(239, 199);
      this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.btCancel,
            this.btConnect});
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.HelpButton = true;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "ConnectFormBase";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Closed += new System.EventHandler(this.ConnectForm_Closed);
      this.ResumeLayout(false);
    }
    #endregion

    private void ConnectForm_Closed(object sender, System.EventArgs e)
    {
      // Closing while an open is still running cancels it.
      if (dataConnectionSupport.IsBusy)
        dataConnectionSupport.OpenAsyncCancel();
      // Any result other than OK undoes the string that TestConnection wrote to
      // DisplayConnectionString.
      if (DialogResult != DialogResult.OK)
        dataConnectionSupport.DataConnection.DisplayConnectionString = initialConnectionString;
    }
  }
}
