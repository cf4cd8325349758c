namespace Devart.SytaTor
{
  using System.Windows.Forms;
  using Devart.SytaTor.DbObjects;
  using Devart.Shell;
  using Devart.SytaTor.Utils;
  using DevExpress.XtraEditors;

  /// <summary>
  /// Provides rename object UI.
  /// </summary>
  public class ObjectRefactorRenameForm : RenameForm
  {
    private DbObject dbObject;
    private CheckEdit chkAllDatabases;

    /// <summary>
    /// Initializes a new instance of ObjectRefactorRenameForm class.
    /// </summary>
    /// <param name="container">Ioc container with needed contracts (parent, connection show hide service).</param>
    /// <param name="dbObject">An object to rename.</param>
    public ObjectRefactorRenameForm(IIocContainer container, DbObject dbObject)
      : base(container)
    {
      InitializeComponent();
      ApplyNLSSupport();
      this.dbObject = dbObject;
      edLocation.Text = this.dbObject.Owner;
      // The old name is stored in validated form so that OnRenameTextChanged compares like with
      // like.
      edRename.Text = Options.OldName = nameConverter.Validate(this.dbObject.Name, ValidateOptions.UnquotedMatchValidCase);
    }

    /// <summary>
    /// Keyword for HelpContext property to use with F1 help.
    /// </summary>
    protected override string HelpKeyword
    {
      get
      {
        return DbHelpKeywords.DbRefactoringRenameDialog;
      }
    }

    /// <summary>
    /// Performs actions on Apply button click handler.
    /// </summary>
    protected override void OnApply()
    {
      base.OnApply();
      var editHelper = container.Resolve<IDbObjectEditHelper>();
      // Quotes are stripped before renaming. The false argument is passed through as is, and the
      // all-databases choice widens the dependency search.
      editHelper.RenameObject(dbObject, nameConverter.ClearQuotes(edRename.Text), false, chkAllDatabases.Checked);
    }

    /// <summary>
    /// Called when rename text changed and updates the state of the Ok button.
    /// </summary>
    protected override void OnRenameTextChanged()
    {
      base.OnRenameTextChanged();
      // OK stays disabled when the new name matches the old one under UnquotedMatchValidCase, even
      // if the base logic would enable it.
      btOk.Enabled &= nameConverter.Compare(Options.NewName, Options.OldName, ValidateOptions.UnquotedMatchValidCase) != 0;
    }


    #region Controls Declaration

    private void InitializeComponent()
    {
      this.chkAllDatabases = new CheckEdit();
      chkComments.Visible = false;
      chkOverloads.Visible = false;
      chkPreview.Visible = false;
      chkStrings.Visible = false;

      this.chkAllDatabases.Checked = false;
      this.chkAllDatabases.Location = new System.Drawing.Point(9, 90);
      this.chkAllDatabases.Name = "chkAllDatabases";
      this.chkAllDatabases.Properties.AutoWidth = true;
      this.chkAllDatabases.Text = "Search dependencies in &all databases";
      this.Controls.Add(this.chkAllDatabases);

      this.ClientSize = new System.Drawing.Size(395, 210);
      this.MinimumSize = new System.Drawing.Size(395, 220);
      this.Size = new System.Drawing.Size(395, 190);
    }

    #endregion

    /// <summary>
    /// Applies NLS support to the form controls.
    /// </summary>
    private void ApplyNLSSupport()
    {
      chkAllDatabases.Text = DbEditorsRes.ObjectRefactorRenameForm_chkAllDatabases_Text;
    }

  }
}
