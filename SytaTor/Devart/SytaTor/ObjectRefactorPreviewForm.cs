namespace Devart.SytaTor
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Drawing;
  using Devart.SytaTor.Utils;
  using System.Text;
  using System.Windows.Forms;
  using Crownwood.DotNetMagic.Controls;
  using Devart.Shell;
  using Devart.SytaTor.DbObjects;
  using Devart.Shell.Controls;
  using DevExpress.XtraEditors;
  using Wintellect.PowerCollections;
  using CheckState = Crownwood.DotNetMagic.Controls.CheckState;

  /// <summary>
  /// Provides a dialog with rename preview or maintains a preview bundle.
  /// </summary>
  public class ObjectRefactorPreviewForm : RenamePreviewForm
  {
    private IList<IDbObjectRefactorEntry> entries;
    private List<IDbObjectRefactorItem> prevMarkers;
    private IDbObjectRefactorItem prevItem;
    private PanelControl pnWait;
    private WaitControl waitControl;
    private CheckEdit chkDoNotExecuteScript;
    private RefactorPhase refactorPhase;

    /// <summary>
    /// Initializes a new instance of the ObjectRefactorPreviewForm class.
    /// </summary>
    /// <param name="languageService">A language service to use for validation of object names.</param>
    /// <param name="allowChangeScriptAction">Flag whether to allow to get script only without query execution.</param>
    /// <param name="visualizeForUpdate">Change Apply button text and accesibility to visualize update progress.</param>
    public ObjectRefactorPreviewForm(
      IDbLanguageService languageService,
      bool allowChangeScriptAction,
      bool visualizeForUpdate)
      : base(languageService, true)
    {
      InitializeComponent();
      this.ApplyNLSSupport();
      pnWait.BringToFront();
      chkDoNotExecuteScript.Visible = allowChangeScriptAction;
      // When script-only mode is not offered, the box is checked, so ExecuteScript is false.
      chkDoNotExecuteScript.Checked = !allowChangeScriptAction;
      if (!visualizeForUpdate)
      {
        btApply.Text = DbEditorsSR.GenerateRefactorScript;
      }
      // The form starts as Completed, so closing before the work begins does not prompt. The wait
      // panel stays up until Entries is set.
      Phase = RefactorPhase.Completed;
      ShowPreview(true);
    }

    /// <summary>
    /// Keyword for HelpContext property to use with F1 help.
    /// </summary>
    protected override string HelpKeyword
    {
      get
      {
        return DbHelpKeywords.DbRefactoringPreviewDialog;
      }
    }

    /// <summary>
    /// Gets or sets current phase of the refactoring operation.
    /// </summary>
    public RefactorPhase Phase
    {
      get { return refactorPhase; }
      set { refactorPhase = value; }
    }

    /// <summary>
    /// Gets whether to execute the script 
    /// which renames the object and all depending objects.
    /// </summary>
    public bool ExecuteScript
    {
      get { return !chkDoNotExecuteScript.Checked; }
    }

    /// <summary>
    /// Gets whether the script must be visible.
    /// </summary>
    public bool ShowScript
    {
      get { return chkDoNotExecuteScript.Visible; }
    }

    /// <summary>
    /// Gets or sets list of refactor entries.
    /// </summary>
    public IList<IDbObjectRefactorEntry> Entries
    {
      get { return entries; }
      set
      {
        if (entries == value)
        {
          return;
        }
        entries = value;
        // Entries are sorted by original object name and each entry's dependencies by object then
        // position; FillChangesTree and the preview marker order depend on this order.
        Algorithms.SortInPlace(entries, delegate(IDbObjectRefactorEntry a, IDbObjectRefactorEntry b)
          {
            return (string.Compare(a.MainItem.RenamingOriginalObject.FullName, b.MainItem.RenamingOriginalObject.FullName, StringComparison.CurrentCultureIgnoreCase));
          });
        foreach (IDbObjectRefactorEntry entry in entries)
        {
          Algorithms.SortInPlace(entry.Dependencies, new ObjectRefactorItemComparer());
        }
        FillChangesTree();
        SelectFirstItem();
        ShowPreview(false);
        StringBuilder sb = new StringBuilder();
        sb.Append(DbEditorsRes.ObjectRefactorPreviewForm_lbPreview_Text);
        sb.Append(" ");
        for (int index = 0; index < entries.Count; index++)
        {
          var entry = entries[index];
          // Builds a label such as "<prefix> a to b, c to d." using a comma between entries and a
          // period after the last.
          sb.AppendFormat(System.Globalization.CultureInfo.CurrentCulture, DbEditorsSR.RenameTo, entry.MainItem.OriginalText, entry.MainItem.RenameWithNotValidatedText);
          sb.Append((index < entries.Count - 1) ? ", " : ".");
        }
        this.lbRename.Text = sb.ToString();
      }
    }

    /// <summary>
    /// Called when a form is closing.
    /// </summary>
    /// <param name="e">Event arguments object with flag indicating
    /// whether the form can be closed or not.</param>
    protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
    {
      // Completed or Failed closes without asking. DependenciesReady has not changed anything yet,
      // so it only records the cancel and closes without raising CancelRefactor.
      if (Phase == RefactorPhase.Completed || Phase == RefactorPhase.Failed)
      {
        return;
      }
      if (Phase == RefactorPhase.DependenciesReady)
      {
        Phase = RefactorPhase.Canceled;
        return;
      }
      // During script execution the warning adds that the database may be left in an indeterminate
      // state.
      string message = DbEditorsSR.AskObjectRefactorAbort;
      if (Phase == RefactorPhase.ScriptExecution)
      {
        message = string.Concat(message, Environment.NewLine, DbEditorsSR.DbIndeterminateState);
      }
      // Abort is button 0 and Cancel is button 1, the default; choosing Cancel keeps the form
      // open.
      if (ServiceManager.Messages.ShowCustomMessage(this, 
        message,
        Application.SafeTopLevelCaptionFormat,
        new string[] { GlossaryRes.AbortButton, GlossaryRes.CancelButton },
        1,
        1,
        MessageBoxIcon.Question) == 1)
      {
        e.Cancel = true;
        return;
      }
      // Phase is set before raising CancelRefactor so handlers see Canceled.
      Phase = RefactorPhase.Canceled;
      if (CancelRefactor != null)
      {
        CancelRefactor(this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// Performs actions on node check state change in changes tree.
    /// </summary>
    /// <param name="node"><see cref="Node"/> for which the state was changed.</param>
    protected override void NodeCheckStateChanged(Node node)
    {
      IDbObjectRefactorEntry entry = node.Tag as IDbObjectRefactorEntry;
      if (entry != null)
      {
        entry.MainItem.PerformRenaming = (node.CheckState != CheckState.Unchecked);
      }
      else
      {
        IDbObjectRefactorItem item = node.Tag as IDbObjectRefactorItem;        
        if (item != null)
        {
          item.PerformRenaming = (node.CheckState != CheckState.Unchecked);
          this.toUpdateResultsList.Add(item);
        }
      }      
    }

    private void FillChangesTree()
    {
      // Reset first, so a refill with no dependencies shows no checkboxes.
      tvChanges.CheckStates = CheckStates.None;
      foreach (IDbObjectRefactorEntry entry in entries)
      {
        var dbObject = entry.MainItem.RenamingOriginalObject;
        Node node = this.CreateTreeViewNode(dbObject.Name, entry, this.GetDbObjectImage(dbObject));
        // Owner is taken from the owning object when there is one, so nested objects compare by
        // their parent's owner.
        string originalOwner = dbObject.OwnerObject == null ? dbObject.Owner : dbObject.OwnerObject.Owner;
        node.Key = dbObject;
        this.tvChanges.Nodes.Add(node);

        foreach (IDbObjectRefactorItem item in entry.Dependencies)
        {
          DbObject dependentObject = item.DependentObject;
          // One node per dependent object; later matches in the same object are added under the
          // existing node.
          Node depNode = FindNode(node.Nodes, dependentObject);
          if (depNode == null)
          {
            // The full name is shown only when the dependent object's owner differs from the
            // renamed object's owner.
            bool fullname = languageService.NameConverter.Compare(originalOwner, dependentObject.OwnerObject == null ? dependentObject.Owner : dependentObject.OwnerObject.Owner, ValidateOptions.UnquotedMatchValidCase) != 0;
            depNode = this.CreateTreeViewNode(fullname ? dependentObject.FullName : dependentObject.Name, null, this.GetDbObjectImage(dependentObject));
            depNode.Key = dependentObject;
            node.Nodes.Add(depNode);
          }
          // Leaf nodes show the matched text line, with image index 48.
          Node itemNode = this.CreateTreeViewNode(item.MatchTextLine, item, 48);
          depNode.Nodes.Add(itemNode);
        }
        // Checkboxes appear only if some entry has dependencies; with none the tree stays without
        // check states.
        if (entry.Dependencies.Count > 0)
        {
          tvChanges.CheckStates = CheckStates.TwoState;
        }
      }
    }

    /// <summary>
    /// Called when an item of the tree is checked or unchecked,
    /// and updates its children states.
    /// </summary>
    /// <param name="node">The node of the tree that changed its state.</param>
    protected override void UpdateChildrenCheckState(Node node)
    {
      IDbObjectRefactorEntry entry = node.Tag as IDbObjectRefactorEntry;
      if (entry != null)
      {
        // Siblings always follow the main item's rename choice, and both are queued for result
        // updates.
        entry.MainItem.PerformRenaming = (node.CheckState != CheckState.Unchecked);
        this.toUpdateResultsList.Add(entry.MainItem);
        foreach (IDbObjectRefactorItem sibling in entry.Siblings)
        {
          this.toUpdateResultsList.Add(sibling);
          sibling.PerformRenaming = entry.MainItem.PerformRenaming;
        }
        // Only a definite check state is pushed down to the children; Indeterminate leaves them as
        // they are.
        if (node.CheckState != CheckState.Indeterminate)
        {
          UpdateState(node);
        }
        return;
      }
      base.UpdateChildrenCheckState(node);
    }

    private void UpdateState(Node node)
    {
      foreach (Node child in node.Nodes)
      {
        child.CheckState = node.CheckState;
        IDbObjectRefactorItem item = child.Tag as IDbObjectRefactorItem;
        if (item != null)
        {
          // Anything other than Checked turns renaming off for the item.
          item.PerformRenaming = (node.CheckState == CheckState.Checked);
        }
        UpdateState(child);
      }
    }
    /// <summary>
    /// Performs actions on Apply button click handler.
    /// </summary>
    protected override void Apply()
    {
      base.Apply();
      if (ExecuteScript)
      {
        waitControl.Description = DbEditorsSR.RefactoringExecuting;
      }
      // Shows the wait panel again and disables Apply while ApplyRefactor runs.
      ShowPreview(true);
      if (ApplyRefactor != null)
      {
        ApplyRefactor(this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// Triggers NavigateToResult method if we click on tree element (not script node).
    /// </summary>
    protected override void AfterSelect(Node node)
    {
      base.AfterSelect(node);
      Node scriptNode = node;
      // Group nodes for a dependent object have a null Tag, so this descends through first
      // children until it reaches an entry or item node. It relies on every untagged node having
      // at least one child.
      while (scriptNode.Tag == null)
      {
        scriptNode = scriptNode.Nodes[0];
      }

      IDbObjectRefactorItem renameItem = null;
      IDbObjectRefactorEntry renameEntry = scriptNode.Tag as IDbObjectRefactorEntry;
      if (renameEntry != null)
      {
        renameItem = renameEntry.MainItem;
      }
      else
      {
        renameItem = (IDbObjectRefactorItem)scriptNode.Tag;
      }
      UpdatePreviews(renameItem);
      // Navigation happens only when the clicked node itself carries the item; clicking a group
      // node only refreshes the preview.
      if (node == scriptNode)
      {
        this.NavigateToResult(renameItem);
      }
    }

    protected override string GetTextForMarker(IRefactorItem item)
    {
      // The main item's marker shows the validated new name, not the default marker text.
      IDbObjectRefactorEntry entry = tvChanges.SelectedNode.Tag as IDbObjectRefactorEntry;
      if (entry != null && item.Address == entry.MainItem.Address)
      {
        return (entry.MainItem.RenameWithText);
      }
      return base.GetTextForMarker(item);
    }

    /// <summary>
    /// Adjusts sizes of internal controls before showing.
    /// </summary>
    protected override void AdjustControls()
    {
      AlignWaitControl();
      base.AdjustControls();
    }

    /// <summary>
    /// Adjusts sizes of internal controls after the form is resized.
    /// </summary>
    /// <param name="e">Event arguments.</param>
    protected override void OnResize(EventArgs e)
    {
      base.OnResize(e);
      AlignWaitControl();
    }

    /// <summary>
    /// Adjusts location of internal wait control after the form's handle is created.
    /// </summary>
    /// <param name="e">Event arguments.</param>
    protected override void OnHandleCreated(EventArgs e)
    {
      base.OnHandleCreated(e);
      AlignWaitControl();
    }

    /// <summary>
    /// Align wait controls for refactor
    /// </summary>
    private void AlignWaitControl()
    {
      if (waitControl != null)
      {
        // Centered horizontally; vertically the control sits one full height above the middle.
        int top = this.Height / 2 - waitControl.Height;
        int left = this.Width / 2 - waitControl.Width / 2;
        waitControl.Location = new Point(left, top);
      }
    }

    /// <summary>
    /// Gets proper image for the db object type.
    /// </summary>
    /// <param name="dbObject">A db object to get the image for.</param>
    /// <returns>A db object node image index.</returns>
    private int GetDbObjectImage(DbObject dbObject)
    {
      return dbObject.ConnectionSupport.DbObjectNodeFactory.GetNodeImageIndex(dbObject.ObjectType);
    }

    /// <summary>
    /// Finds node in nodes collecetion which represents the DbObject
    /// </summary>
    /// <param name="nodes">Collection of nodes to search node in.</param>
    /// <param name="dbObject">DbObject to search node for.</param>
    /// <returns>If node was found then it's returned; else - method returns null.</returns>
    private Node FindNode(NodeCollection nodes, DbObject dbObject)
    {
      foreach (Node node in nodes)
      {
        if (node.Key == dbObject)
        {
          return (node);
        }
      }
      return null;
    }

    /// <summary>
    /// Shows or hides wait panel of previewer.
    /// </summary>
    private void ShowPreview(bool show)
    {
      pnWait.Visible = show;
      btApply.Enabled = !show;
    }

    /// <summary>
    /// Sets currently selected db object and clears highlightning if it's not empty.
    /// </summary>
    /// <param name="renameRequestEntry">Rename request for which currently selected dbobject 
    /// and highlightning are setted.</param>
    private void ClearMarkers(IDbObjectRefactorEntry renameRequestEntry)
    {
      this.previewEditor.Text = string.Empty;
      prevMarkers = null;
    }

    /// <summary>
    /// Highlights text for the db object which was selected in the tree.
    /// </summary>
    /// <param name="renameItem">Rename request for which currently selected dbobject 
    /// and highlightning are setted.</param>
    private void UpdatePreviews(IDbObjectRefactorItem renameItem)
    {
      // Selecting the same item again would delete and recreate the same markers, so it is
      // skipped.
      if (ReferenceEquals(prevItem, renameItem))
      {
        return;
      }
      this.currentResult = null;
      // If the previous item was an entry's main item, its markers span all dependencies and
      // siblings, so the list is rebuilt to cover every one of them before deletion.
      foreach (IDbObjectRefactorEntry entry in Entries)
      {
        if (ReferenceEquals(prevItem, entry.MainItem))
        {
          prevMarkers = new List<IDbObjectRefactorItem>(entry.Dependencies);
          prevMarkers.Add(prevItem);
          prevMarkers.AddRange(entry.Siblings);
        }
      }

      if (prevMarkers != null)
      {
        foreach (IRefactorItem markItem in prevMarkers)
        {
          if (markItem.TextMarker != null)
          {
            markItem.TextMarker.Delete();
            markItem.TextMarker = null;
          }
        }
      }

      prevItem = renameItem;
      prevMarkers = new List<IDbObjectRefactorItem>();
      
      // Root nodes are keyed by the original object and dependent nodes by the dependent object
      // (see FillChangesTree), so both lookups use reference keys.
      Node refObj = FindNode(this.tvChanges.Nodes, renameItem.RenamingOriginalObject);
      Node nodeObj = FindNode(refObj.Nodes, renameItem.DependentObject);
      // No dependent node means the selected item is the main item, whose preview shows the main
      // item and its siblings.
      if (nodeObj == null)
      {
        IDbObjectRefactorEntry entry = (IDbObjectRefactorEntry)refObj.Tag;
        prevMarkers.Add(entry.MainItem);
        prevMarkers.AddRange(entry.Siblings);
      }
      else
      {
        foreach (Node nodeRU in nodeObj.Nodes)
        {
          prevMarkers.Add((IDbObjectRefactorItem)nodeRU.Tag);
        }
      }
      // Markers are added in ascending text order; reversing lets later positions be applied
      // first, so earlier offsets are not shifted.
      prevMarkers.Reverse();
       
      this.previewEditor.Text = renameItem.DependentObjectText;
      this.UpdateCurrentListMarkers(prevMarkers.ConvertAll(it => (IRefactorItem)it));
    }

    /// <summary>
    /// Event which is fired when the rename is requested to be applied.
    /// </summary>
    public event EventHandler ApplyRefactor;

    /// <summary>
    /// Event which is fired when the rename has been canceled.
    /// </summary>
    public event EventHandler CancelRefactor;

    #region Controls declaration

    private void InitializeComponent()
    {
      this.chkDoNotExecuteScript = new CheckEdit();
      this.waitControl = new WaitControl();
      this.pnWait = new PanelControl();
      this.SuspendLayout();
      // 
      // tvChanges
      // 
      this.tvChanges.SelectMode = SelectMode.MultiSelect;
      // 
      // lbRename
      // 
      this.lbRename.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
      this.lbRename.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lbRename.Size = new System.Drawing.Size(499, 13);
      // 
      // chkDoNotExecuteScript
      //
      this.chkDoNotExecuteScript.Anchor = (AnchorStyles.Left | AnchorStyles.Bottom);
      this.chkDoNotExecuteScript.Location = new System.Drawing.Point(3, 542);
      this.chkDoNotExecuteScript.Name = "chkDoNotExecuteScript";
      this.chkDoNotExecuteScript.Properties.AutoWidth = true;
      this.chkDoNotExecuteScript.Size = new System.Drawing.Size(150, 23);
      this.chkDoNotExecuteScript.TabIndex = 5;
      this.chkDoNotExecuteScript.Text = "&Generate script without updating database";

      // 
      // waitControl
      //       
      this.waitControl.AutoSize = true;
      this.waitControl.Caption = CommonServicesSR.PleaseWait;
      this.waitControl.Description = DbEditorsSR.RefactoringPrepare;
      this.waitControl.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.waitControl.Name = "waitControl";
      // 
      // pnWait
      // 
      this.pnWait.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.pnWait.Dock = DockStyle.Fill;
      this.pnWait.Location = new System.Drawing.Point(0, 0);
      this.pnWait.Name = "pnWait";
      this.pnWait.Visible = true;
      this.pnWait.Controls.Add(this.waitControl);
      // 
      // btCancel
      // 
      this.btCancel.Location = new System.Drawing.Point(415, 544);
      this.btCancel.Size = new System.Drawing.Size(85, 23);
      // 
      // btApply
      // 
      this.btApply.Location = new System.Drawing.Point(315, 544);
      this.btApply.Size = new System.Drawing.Size(85, 23);
      // 
      // tlpLayout
      //
      this.tlpLayout.Controls.Add(this.chkDoNotExecuteScript, 0, 1);
      // 
      // ObjectRefactorPreviewForm
      // 
      this.Controls.Add(this.pnWait);
      this.MinimumSize = new System.Drawing.Size(500, 280);
      this.ResumeLayout(false);
    }

    #endregion

    /// <summary>
    /// Applies NLS support to the form controls.
    /// </summary>
    private void ApplyNLSSupport()
    {
      chkDoNotExecuteScript.Text = DbEditorsRes.ObjectRefactorPreviewForm_chkDoNotExecuteScript_Text;
    }

  }
}
