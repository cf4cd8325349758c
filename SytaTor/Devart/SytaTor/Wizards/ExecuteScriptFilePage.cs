/*
 * Wizard page for choosing a connection, a database and a script file to open, which reads and
 * writes these choices on its ExecuteScriptWizard instead of keeping them itself.
 */
using System.Windows.Forms;
using Devart.Shell.Wizard;
using Devart.Shell;
using Devart.Shell.Controls;
using Devart.Shell.Utils.Ini;

namespace Devart.SytaTor.Wizards
{
  public class ExecuteScriptFilePage : ConnectionPage
  {
    private ExecuteScriptWizard wizard;

    public ExecuteScriptFilePage(IWizard wizard)
      : base(wizard)
    {
      // The as-cast expects the owning wizard to be an ExecuteScriptWizard, and every override
      // below goes through this field.
      this.wizard = base.Wizard as ExecuteScriptWizard;
      if (!string.IsNullOrEmpty(this.wizard.DatabaseCaption))
        this.lbDatabase.Text = this.wizard.DatabaseCaption;
    }

    protected override string DatabaseName
    {
      get { return wizard.DatabaseName; }
      set { wizard.DatabaseName = value; }
    }

    protected override string ConnectionName
    {
      get { return wizard.ConnectionName; }
      set { wizard.ConnectionName = value; }
    }

    protected override FileDialog FileDialog
    {
      // Each read creates a new OpenFileDialog, so settings made on one instance are not kept for
      // the next read.
      get { return new OpenFileDialog(); }
    }

    public override void SaveState()
    {
      base.SaveState();
      wizard.FileName = this.edFileName.Text;
    }

    protected override void LoadStateInternal(bool reload)
    {
      base.LoadStateInternal(reload);
      this.cbDatabase.Enabled = wizard.AllowDatabaseSelection;

      // CanContinue is cleared on every load, reloads included, and the stored file name fills
      // both the edit box and initialDirectory.
      CanContinue = false;
      edFileName.Text = initialDirectory = wizard.FileName;
      SetInitialConnection(wizard.ConnectionName);
    }

    protected override string[] GetDatabases()
    {
      return ((ExecuteScriptWizard) Wizard).GetDatabases();
    }
  }
}
