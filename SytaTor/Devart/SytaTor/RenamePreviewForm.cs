/*
 * Shows a rename as a checkable tree of changes above a read-only code editor that previews the
 * renamed text. The constructor builds the controls and the editor, and the form shows a wait
 * control until FinishInitialization swaps in the real layout. Checking or unchecking a node
 * spreads the state down to its children and up to its ancestors, then rewrites every queued
 * item's span in the editor inside one compound action. Selecting an item moves a highlighted
 * marker and the caret to it. Derived classes fill the tree, queue items and implement Apply.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;
using Crownwood.DotNetMagic.Controls;
using CheckState = Crownwood.DotNetMagic.Controls.CheckState;
using NodeEventArgs = Crownwood.DotNetMagic.Controls.NodeEventArgs;

using Devart.Shell;
using Devart.Shell.Controls;
using Devart.Shell.Common.Utils;

namespace Devart.SytaTor
{
    public abstract class RenamePreviewForm : SizeableDialog, ICommandTarget
    {
        protected CustomTreeView tvChanges;
        protected DevExpress.XtraEditors.LabelControl lbRename;
        protected DevExpress.XtraEditors.LabelControl lbPreview;
        protected Control edPreview;
        protected DevExpress.XtraEditors.SimpleButton btApply;
        protected DevExpress.XtraEditors.SimpleButton btCancel;
        protected DevExpress.XtraEditors.SplitContainerControl splitContainer;
        protected TableLayoutPanel tlpLayout;
        private Panel pnSplitBacking;
        private FlowLayoutPanel pnButtons;
        private WaitControl waitControl;

        protected IDbLanguageService languageService;
        protected ICodeEditor previewEditor;
        /// <summary>
        /// Items whose editor text must be rewritten once the current check operation ends;
        /// BeginUpdateAfterCheck clears it and EndUpdateAfterCheck consumes it.
        /// </summary>
        protected List<IRefactorItem> toUpdateResultsList = new List<IRefactorItem>();
        /// <summary>
        /// The item that currently carries the focused marker; NavigateToResult demotes it to a
        /// light marker before replacing it.
        /// </summary>
        protected IRefactorItem currentResult;

        /// <summary>
        /// Called for each node whose check state was set, so derived classes can react, for
        /// example by queuing items into toUpdateResultsList.
        /// </summary>
        protected abstract void NodeCheckStateChanged(Node node);

        #region ctor

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected RenamePreviewForm(IDbLanguageService languageService, bool intializeImmidiatetly = true)
        {
            this.languageService = languageService;

            this.useRegistrySaving = true;
            this.LayoutInfo = Devart.Shell.Common.Utils.LayoutInfo.Down | Devart.Shell.Common.Utils.LayoutInfo.Left | Devart.Shell.Common.Utils.LayoutInfo.Right;

            // The order matters: InitializeComponent creates the placeholder controls,
            // ApplyResources then overwrites their design-time texts, and CreateEditor needs
            // edPreview and languageService to exist already.
            InitializeComponent();
            ApplyResources();
            CreateEditor();

            // When false, the wait control stays on screen until a derived class calls
            // FinishInitialization itself.
            if (intializeImmidiatetly)
                FinishInitialization();

            this.tvChanges.NodeVC = new HighlightNodeVC();
            this.tvChanges.ImageList = ServiceManager.Images.ImageList;
            this.tvChanges.AfterCheck += OnNodesCheckedAfterCheck;
            this.tvChanges.KeyDown += OnTreeViewKeyDown;

            this.btApply.Text = Devart.Shell.GlossaryRes.ApplyButton;
            this.btCancel.Text = Devart.Shell.GlossaryRes.CancelButton;
        }

        #endregion

        #region Resize and position

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            if (this.splitContainer != null)
            {
                // Keeps both panes at least a quarter of the form height, e.g. a height of 582
                // gives each pane a minimum of 145. The null check skips resizes that arrive
                // before InitializeComponent has created the split container.
                this.splitContainer.Panel2.MinSize = this.splitContainer.Panel1.MinSize = this.Height / 4;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void LoadRegistryAdditionalInfo(RegistryKey key)
        {
            base.LoadRegistryAdditionalInfo(key);
            object o = key.GetValue("SplitPosition");
            // A missing or non-integer value is ignored, so the splitter keeps its default
            // position of 250.
            if (o is int)
                this.splitContainer.SplitterPosition = (int)o;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void SaveRegistryAdditionalInfo(RegistryKey key)
        {
            base.SaveRegistryAdditionalInfo(key);
            key.SetValue("SplitPosition", this.splitContainer.SplitterPosition);
        }

        #endregion

        #region Helpers

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void SelectFirstItem()
        {
            if (this.tvChanges.Nodes.Count > 0)
                this.tvChanges.SelectedNode = this.tvChanges.Nodes[0];
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected Node CreateTreeViewNode(string text, object tag, int imageId)
        {
            // New nodes start checked and expanded; a negative imageId leaves the node without an
            // image, otherwise the id is mapped through the shared image service.
            Node node = new Node(HighlightNodeVC.PrepareText(text));
            node.CheckState = CheckState.Checked;
            node.Expanded = true;
            node.Tag = tag;
            if (imageId >= 0)
                node.ImageIndex = ServiceManager.Images.GetImageIndex(imageId);

            return node;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual string GetTextForMarker(IRefactorItem item)
        {
            // Default text written back for an item that is not being renamed, which restores the
            // text cached before its first replacement.
            return item.OriginalText;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void UpdateMarkerAndTextForResult(IRefactorItem result, bool focused, bool rename)
        {
            TextSpan span;

            // An existing marker's span is used in place of the item's address because the marker
            // reflects earlier replacements in the editor; the old marker is deleted because a new
            // one is always added at the end.
            ITextMarker marker = result.TextMarker;
            if (marker != null)
            {
                span = marker.Span;
                marker.Delete();
            }
            else
                span = new TextSpan(result.Address.TextSpan.Start, result.Address.TextSpan.End);

            //Set the original text
            if (rename)
            {
                previewEditor.ReadOnly = false;

                // The original text is captured only once, before the first replacement, so later
                // unchecks can restore it.
                if (result.OriginalText == null)
                    result.OriginalText = previewEditor.GetSpanText(span);

                if (result.PerformRenaming)
                {
                    previewEditor.ReplaceText(span.Start, span.End, result.RenameWithText);
                    // The span is shortened or widened to the new text, e.g. Left 10 with the
                    // 6-character replacement gives Right 16, so the new marker covers exactly the
                    // inserted text.
                    span.Right = span.Left + result.RenameWithText.Length;
                }
                else
                {
                    string text = GetTextForMarker(result);
                    previewEditor.ReplaceText(span.Start, span.End, text);
                    span.Right = span.Left + text.Length;
                }

                // The editor is unlocked only for the replacement and locked again, so the user
                // cannot edit the preview.
                previewEditor.ReadOnly = true;
            }

            // The focused item gets the RenameChecked marker and every other item the RenameLight
            // marker.
            result.TextMarker = previewEditor.Markers.Add(focused ? TextMarkerType.RenameChecked : TextMarkerType.RenameLight, span);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void NavigateToResult(IRefactorItem result)
        {
            // Passing rename false only swaps markers, so the text of both items stays as it is.
            if (currentResult != null)
                UpdateMarkerAndTextForResult(currentResult, false, false);

            currentResult = result;

            if (currentResult != null)
            {
                UpdateMarkerAndTextForResult(currentResult, true, false);

                // The caret is set to the span's end and then to its start, so it ends at the
                // start of the span. With no item, it returns to the top-left of the text.
                previewEditor.CaretPosition = currentResult.Address.TextSpan.End;
                previewEditor.CaretPosition = currentResult.Address.TextSpan.Start;
            }
            else
                previewEditor.CaretPosition = new Point(0, 0);
        }

        #endregion

        #region CheckBoxes

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void BeginUpdateAfterCheck()
        {
            this.toUpdateResultsList.Clear();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void EndUpdateAfterCheck()
        {
            foreach (IRefactorItem item in toUpdateResultsList)
                UpdateMarkerAndTextForResult(item, item == currentResult, true);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void UpdateNodeCheckState(Node node)
        {
            if (node == null)
                return;
            // firstState records any checked or mixed child and secondState any unchecked or mixed
            // child; once both are set, the result is Mixed and the loop stops early. For example,
            // children Checked and Unchecked give Mixed, and two Checked children give Checked.
            bool firstState = false, secondState = false;
            foreach (Node child in node.Nodes)
            {
                switch (child.CheckState)
                {
                    case CheckState.Mixed:
                        firstState = true;
                        secondState = true;
                        break;
                    case CheckState.Checked:
                        firstState = true;
                        break;
                    case CheckState.Unchecked:
                        secondState = true;
                        break;
                }
                if (firstState & secondState)
                    break;
            }

            // A node without children sets neither flag and keeps its own state, yet the recursion
            // to its parent and the notification still happen.
            if (firstState & secondState)
                node.CheckState = CheckState.Mixed;
            else if (firstState)
                node.CheckState = CheckState.Checked;
            else if (secondState)
                node.CheckState = CheckState.Unchecked;

            // The recursion climbs to the root and ends at the null parent, so all ancestors are
            // recomputed before this node's NodeCheckStateChanged runs.
            this.UpdateNodeCheckState(node.Parent);
            this.NodeCheckStateChanged(node);
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void UpdateChildrenCheckState(Node parentNode)
        {
            Node node;
            // Each child gets the parent's state and passes it down further, so descendants are
            // notified before their ancestor.
            for (int i = parentNode.Nodes.Count - 1; i >= 0; --i)
            {
                node = parentNode.Nodes[i];
                node.CheckState = parentNode.CheckState;
                this.UpdateChildrenCheckState(node);
            }

            this.NodeCheckStateChanged(parentNode);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void Apply()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void AfterSelect(Node node)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void UpdateCurrentListMarkers(IEnumerable<IRefactorItem> currentResultsList)
        {
            try
            {
                this.previewEditor.StartCompoundAction(string.Empty);

                IRefactorItem prevResult = null;
                foreach (IRefactorItem item in currentResultsList)
                {
                    ITextMarker marker = null;
                    // An item whose address span is the same object as the previous item's is
                    // skipped when the previous item already has a marker, so a shared span is
                    // rewritten only once. All rewrites form one compound action in the editor.
                    if (prevResult != null && ReferenceEquals(prevResult.Address.TextSpan, item.Address.TextSpan))
                        marker = prevResult.TextMarker;
                    prevResult = item;
                    if (marker == null)
                        UpdateMarkerAndTextForResult(item, false, true);
                }
            }
            finally
            {
                this.previewEditor.FinishCompoundAction();
            }
        }

        #endregion

        #region Buttons

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btApply_Click(object sender, EventArgs e)
        {
            Apply();
        }

        #endregion
        #region Editor

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SetPreviewEditorProperty(string propertyName, object value)
        {
            // Options the created editor does not support are skipped instead of being set.
            if (this.previewEditor.IsPropertySupported(propertyName))
                this.previewEditor.SetProperty(propertyName, value);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CreateEditor()
        {
            this.previewEditor = (ICodeEditor)ServiceManager.TextEditors.CreateEditor(TextEditorType.EditControl);
            this.previewEditor.ReadOnly = true;

            this.SetPreviewEditorProperty("AllowOutlining", true);
            this.SetPreviewEditorProperty("GutterVisible", true);
            this.SetPreviewEditorProperty("DrawLineModifiers", false);
            this.SetPreviewEditorProperty("AllowSplit", false);

            this.previewEditor.Source = languageService.CreateSource();
            // Fixed identifier given to the preview source.
            this.previewEditor.Source.Moniker = "DEFE99AD-8116-4699-BEDA-A21C02AA76FC";
            this.previewEditor.KeyDown += this.previewEditor_KeyDown;

            //Replace the Preview control 
            MiscUtils.SubstituteControl(this.previewEditor, ref this.edPreview, true);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void previewEditor_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Ctrl+C with no other modifier copies, and only when the editor implements
            // IClipboardUser.
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.C)
            {
                IClipboardUser clipboardUser = this.previewEditor as IClipboardUser;
                if (clipboardUser != null)
                    clipboardUser.Copy();
            }
        }

        #endregion

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void FinishInitialization()
        {
            // Guards a deferred call that arrives after the form has already been closed and
            // disposed.
            if (this.IsDisposed)
                return;
            // Swaps the "Initializing" wait control for the real layout and only then wires the
            // Apply and Cancel buttons and the initial focus.
            this.Controls.Remove(this.waitControl);
            this.Controls.Add(this.tlpLayout);

            this.AcceptButton = this.btApply;
            this.CancelButton = this.btCancel;
            this.ActiveControl = this.tvChanges;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.tlpLayout = new TableLayoutPanel();
            this.lbPreview = new DevExpress.XtraEditors.LabelControl();
            this.edPreview = new Control();
            this.lbRename = new DevExpress.XtraEditors.LabelControl();
            this.tvChanges = new CustomTreeView();
            this.btApply = new DevExpress.XtraEditors.SimpleButton();
            this.btCancel = new DevExpress.XtraEditors.SimpleButton();
            this.pnSplitBacking = new Panel();
            this.splitContainer = new DevExpress.XtraEditors.SplitContainerControl();
            this.pnButtons = new FlowLayoutPanel();
            this.waitControl = new WaitControl();

            this.tlpLayout.SuspendLayout();
            this.pnSplitBacking.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.pnButtons.SuspendLayout();

            this.SuspendLayout();

            // tlpLayout
            this.tlpLayout.Name = "tlpLayout";
            this.tlpLayout.Dock = DockStyle.Fill;
            this.tlpLayout.Controls.Add(this.pnSplitBacking, 0, 0);
            this.tlpLayout.Controls.Add(this.pnButtons, 0, 1);
            this.tlpLayout.RowCount = 2;
            this.tlpLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tlpLayout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.tlpLayout.ColumnCount = 1;
            this.tlpLayout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));

            //pnButtons
            this.pnButtons.Margin = new System.Windows.Forms.Padding(0, 8, 0, 0);
            this.pnButtons.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.pnButtons.Name = "pnButtons";
            this.pnButtons.AutoSize = true;
            this.pnButtons.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.pnButtons.FlowDirection = FlowDirection.RightToLeft;
            this.pnButtons.Controls.Add(this.btCancel);
            this.pnButtons.Controls.Add(this.btApply);

            // lbPreview
            this.lbPreview.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbPreview.Padding = new System.Windows.Forms.Padding(0, 0, 0, 4);
            this.lbPreview.AutoSize = true;
            this.lbPreview.Name = "lbPreview";
            this.lbPreview.Size = new System.Drawing.Size(119, 13);
            this.lbPreview.TabIndex = 0;
            this.lbPreview.Text = "&Preview code changes:";

            // edPreview
            this.edPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.edPreview.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.edPreview.BackColor = System.Drawing.SystemColors.HotTrack;
            this.edPreview.Location = new System.Drawing.Point(0, 21);
            this.edPreview.Size = new System.Drawing.Size(100, 100);
            this.edPreview.Name = "edPreview";
            this.edPreview.TabIndex = 2;

            // lbRename
            this.lbRename.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbRename.Padding = new System.Windows.Forms.Padding(0, 0, 0, 4);
            this.lbRename.AutoSize = true;
            this.lbRename.Location = new System.Drawing.Point(0, 0);
            this.lbRename.Name = "lbRename";
            this.lbRename.Size = new System.Drawing.Size(96, 13);
            this.lbRename.TabIndex = 0;
            this.lbRename.Text = "&Rename '{0}' to '{1}':";

            // tvChanges
            this.tvChanges.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvChanges.AutoEdit = false;
            this.tvChanges.CheckStates = CheckStates.TwoStateCheck;
            this.tvChanges.FocusNode = null;
            this.tvChanges.HotBackColor = System.Drawing.Color.Empty;
            this.tvChanges.HotForeColor = System.Drawing.Color.Empty;
            this.tvChanges.IgnoreEnsureDisplayedH = true;
            this.tvChanges.Infotips = false;
            this.tvChanges.LabelEdit = false;
            this.tvChanges.Location = new System.Drawing.Point(0, 17);
            this.tvChanges.Name = "tvChanges";
            this.tvChanges.SelectedNode = null;
            this.tvChanges.TabIndex = 1;
            this.tvChanges.AfterSelect += nsbSelectedIndexChanged;

            // btApply
            this.btApply.Margin = new System.Windows.Forms.Padding(0, 0, 8, 0);
            this.btApply.Location = new System.Drawing.Point(335, 544);
            this.btApply.Name = "btApply";
            this.btApply.TabIndex = 3;
            this.btApply.Click += new EventHandler(this.btApply_Click);

            // btCancel
            this.btCancel.Margin = new System.Windows.Forms.Padding(0);
            this.btCancel.DialogResult = DialogResult.Cancel;
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 23);
            this.btCancel.TabIndex = 4;

            // pnSplitBacking
            this.pnSplitBacking.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnSplitBacking.Margin = new System.Windows.Forms.Padding(0);
            this.pnSplitBacking.Padding = new System.Windows.Forms.Padding(0);
            this.pnSplitBacking.AutoSize = true;
            this.pnSplitBacking.Name = "pnSplitBacking";
            this.pnSplitBacking.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.pnSplitBacking.Controls.Add(this.splitContainer);

            // splitContainer
            this.splitContainer.Margin = new System.Windows.Forms.Padding(0);
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Horizontal = false;
            this.splitContainer.SplitterPosition = 250;
            this.splitContainer.TabIndex = 0;
            this.splitContainer.Panel1.Controls.Add(this.tvChanges);
            this.splitContainer.Panel1.Controls.Add(this.lbRename);
            this.splitContainer.Panel2.Controls.Add(this.edPreview);
            this.splitContainer.Panel2.Controls.Add(this.lbPreview);

            // waitControl
            this.waitControl.Active = true;
            this.waitControl.AutoSize = true;
            this.waitControl.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.waitControl.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            this.waitControl.Description = "Initializing...";
            this.waitControl.DrawBorder = true;
            this.waitControl.Location = new System.Drawing.Point(182, 291);
            this.waitControl.Margin = new System.Windows.Forms.Padding(0);
            this.waitControl.Name = "waitControl";
            this.waitControl.Padding = new System.Windows.Forms.Padding(1);
            this.waitControl.Anchor = AnchorStyles.None;
            this.waitControl.TabIndex = 0;
            this.waitControl.Visible = true;

            // RenamePreviewForm
            this.Padding = new System.Windows.Forms.Padding(8);
            this.ClientSize = new Size(513, 582);
            this.KeyPreview = true;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(220, 280);
            this.Name = "RefactorPreviewForm";
            this.Text = "Preview Changes - Rename";
            this.KeyDown += new KeyEventHandler(RenamePreviewForm_KeyDown);

            this.pnButtons.ResumeLayout(false);
            this.pnButtons.PerformLayout();
            this.splitContainer.ResumeLayout(false);
            this.splitContainer.PerformLayout();
            this.pnSplitBacking.ResumeLayout(false);
            this.pnSplitBacking.PerformLayout();
            this.tlpLayout.ResumeLayout(false);
            this.tlpLayout.PerformLayout();
            this.Controls.Add(waitControl);
            this.ResumeLayout();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ApplyResources()
        {
            // Localized resources replace the placeholder texts set in InitializeComponent.
            this.lbPreview.Text = SqlCompleteRes.RenamePreviewForm_lbPreview_Text;
            this.lbRename.Text = SqlCompleteRes.RenamePreviewForm_lbRename_Text;
            this.Text = SqlCompleteRes.RenamePreviewForm_this_Text;
            this.waitControl.Description = SqlCompleteRes.RenamePreviewForm_waitControl_Description;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RenamePreviewForm_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview makes the form see Tab before its child controls; the key is marked
            // handled after moving focus forward, so a focused control does not also process it.
            if (e.KeyCode == Keys.Tab)
            {
                ProcessTabKey(true);
                e.Handled = true;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void nsbSelectedIndexChanged(TreeControl sender, NodeEventArgs e)
        {
            AfterSelect(e.Node);
        }

        #region OnNodesCheckedAfterCheck

        /// <summary>
        /// Set while OnNodesCheckedAfterCheck runs, so check events raised by its own state changes
        /// to other nodes return at once instead of recursing.
        /// </summary>
        private bool inAfterCheck;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnTreeViewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space && this.tvChanges.SelectedNode != null)
                this.tvChanges.SelectedNode.Checked = !this.tvChanges.SelectedNode.Checked;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnNodesCheckedAfterCheck(TreeControl sender, NodeEventArgs e)
        {
            if (this.inAfterCheck)
                return;
            this.inAfterCheck = true;
            try
            {
                this.tvChanges.SelectedNode = e.Node;
                // All editor replacements from this check form one compound action, which
                // FinishCompoundAction closes in the finally block even if an update throws.
                this.previewEditor.StartCompoundAction(string.Empty);

                this.BeginUpdateAfterCheck();

                // Children first take the clicked node's state, then ancestors are recomputed from
                // their children.
                this.UpdateChildrenCheckState(e.Node);
                this.UpdateNodeCheckState(e.Node.Parent);

                // Raising AfterSelect again refreshes what derived classes show for the clicked
                // node.
                this.tvChanges.OnAfterSelect(e.Node);
            }
            finally
            {
                // The flag is cleared before EndUpdateAfterCheck so that check events its rewrites
                // may cause are not suppressed; the queued rewrites still run inside the open
                // compound action.
                inAfterCheck = false;
                this.EndUpdateAfterCheck();
                this.previewEditor.FinishCompoundAction();
            }
        }

        #endregion

        #region ICommand

        public string ShortcutContext
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return "TextEditor"; }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CommandStatus InvokeCommand(ICommand command, object instance)
        {
            // Commands are routed through the command service with the preview control as the only
            // target, or no target when it does not implement ICommandTarget.
            return ServiceManager.Commands.InvokeCommand(command, instance, this.GetTargets());
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RegisterCommandHandlers(string commandName, string commandGroup, CommandHandler invoke, CommandHandler update)
        {
            // Registering handlers is not supported on this form; every call throws.
            throw new InvalidOperationException();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CommandStatus UpdateCommand(ICommand command, object instance)
        {
            return ServiceManager.Commands.UpdateCommand(command, instance, this.GetTargets());
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private IList<ICommandTarget> GetTargets()
        {
            var targets = new List<ICommandTarget>();

            ICommandTarget target = edPreview as ICommandTarget;
            if (target != null)
                targets.Add(target);

            return targets;
        }

        #endregion
    }
}
