/*
 * Shows an options page for text editor settings backed by the "Language" option group.
 * LoadToControls opens an edit session on that group, reads its flags into the checkboxes and its
 * stored script size into the combo box. ApplyChanges writes the controls back and commits the
 * session, and DiscardChanges ends it without saving. LoadToControls has to run first, because it
 * sets the optionGroup field that the other two methods use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Devart.Shell;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Devart.Shell.Controls;
using Devart.Shell.Utils;

namespace Devart.SytaTor
{
	public class TextEditorAdvancedOptions: BaseOptionsControl
	{
		/// <summary>
		/// Captions for the size combo box, kept at the same indexes as scriptSizeValues.
		/// </summary>
		string[] scriptSizeVariants = new string[] { "512 kB", "1 MB", "5 MB", "10 MB", "50 MB", "Unlimited" };
		/// <summary>
		/// Byte counts paired by index with scriptSizeVariants; 512*1024 is 524288, and -1 stands
		/// for "Unlimited".
		/// </summary>
		int[] scriptSizeValues = new int[] { 512*1024, 1048576, 5242880, 10485760, 50*1024*1024, -1 };		

		private IContainer components = null;
		private LabelControl lbOutlining;
		private CheckEdit cbOuliningOnOpen;
		private CheckEdit cbCollapseRegionsOnOpen;
		private LabelControl lbSyntax;
		private CheckEdit cbHighlightSelects;
		private CheckEdit cbUnderlineSyntaxErrors;
		private LabelControl lbEditPerformance;
		private CheckEdit cbSyntaxHighlight;
		private LabelControl lbSyntaxMaxSize;
		private ComboBoxEdit cmbSyntaxHighlight;
		private TableLayoutPanel tlpMaxScriptSize;
		/// <summary>
		/// Edit session opened in LoadToControls and used by ApplyChanges.
		/// </summary>
		private IOptionGroup optionGroup;

		public TextEditorAdvancedOptions()
		{
			InitializeComponent();
			InitializeResources();
			// The items go in array order, so the combo's SelectedIndex also indexes
			// scriptSizeValues.
			cmbSyntaxHighlight.Properties.Items.AddRange(scriptSizeVariants);

			// In the Community edition the outlining checkboxes stay disabled, and LoadToControls
			// does not read their options.
			if( ServiceManager.Shell.IdeType == IdeType.Community )
			{
				cbOuliningOnOpen.Enabled = cbCollapseRegionsOnOpen.Enabled = false;
			}
		}

		protected override void Dispose( bool disposing )
		{
			if ( disposing && (components != null) ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Replaces the literal texts that InitializeComponent assigns with the resource strings.
		/// </summary>
		private void InitializeResources()
		{
			lbSyntaxMaxSize.Text = CommonServicesRes.TextEditorAdvancedOptions_lbSyntaxMaxSize_Text;
			lbOutlining.Text = CommonServicesRes.TextEditorAdvancedOptions_lbOutlining_Text;
			lbEditPerformance.Text = CommonServicesRes.TextEditorAdvancedOptions_lbEditPerformance_Text;
			cbSyntaxHighlight.Text = CommonServicesRes.TextEditorAdvancedOptions_cbSyntaxHighlight_Text;
			cbUnderlineSyntaxErrors.Text = CommonServicesRes.TextEditorAdvancedOptions_cbUnderlineSyntaxErrors_Text;
			lbSyntax.Text = CommonServicesRes.TextEditorAdvancedOptions_lbSyntax_Text;
			cbHighlightSelects.Text = CommonServicesRes.TextEditorAdvancedOptions_cbHighlightSelects_Text;
			cbOuliningOnOpen.Text = CommonServicesRes.TextEditorAdvancedOptions_cbOuliningOnOpen_Text;
			cbCollapseRegionsOnOpen.Text = CommonServicesRes.TextEditorAdvancedOptions_cbCollapseRegionsOnOpen_Text;
		}

		public override string HelpKeyword
		{
			get { return CommonHelpKeywords.OptionsTextEditorAdvanced; }
		}

		public override void LoadToControls()
		{
			// Starts an edit session on the group; FinishEditGroup in ApplyChanges or
			// DiscardChanges ends it.
			this.optionGroup = ServiceManager.Options.StartEditGroup( "Language" );
			if ( ServiceManager.Shell.IdeType != Devart.Shell.IdeType.Community ) {
				cbOuliningOnOpen.Checked = (bool)optionGroup.GetValue( "OutliningOnFileOpen" );
				cbCollapseRegionsOnOpen.Checked = (bool)optionGroup.GetValue( "CollapseRegions" );
			}

			cbHighlightSelects.Checked = (bool)optionGroup.GetValue( "HighlightSelects" );
			cbUnderlineSyntaxErrors.Checked = (bool)optionGroup.GetValue( "UnderlineSyntaxErrors" );
			cbSyntaxHighlight.Checked = (bool)optionGroup.GetValue( "SyntaxHighlight" );

			LoadScriptSizeOption( cmbSyntaxHighlight, "HighlightScriptSize" );
			// Applies the enable rule that cbSyntaxHighlight_CheckedChanged keeps in sync
			// afterwards.
			cmbSyntaxHighlight.Enabled = cbSyntaxHighlight.Checked;
		}

		/// <summary>
		/// Turns a stored byte count into a combo index; for example, 5242880 sits at index 2,
		/// which selects "5 MB".
		/// </summary>
		public void LoadScriptSizeOption( ComboBoxEdit comboBox, string option )
		{
			int size = (int)optionGroup.GetValue( option );
			comboBox.SelectedIndex = Array.IndexOf( scriptSizeValues, size );
		}

		public override void ApplyChanges()
		{
			// These two options are written even in the Community edition, using whatever the
			// disabled checkboxes hold.
			optionGroup.SetValue( "OutliningOnFileOpen", cbOuliningOnOpen.Checked );
			optionGroup.SetValue( "CollapseRegions", cbCollapseRegionsOnOpen.Checked );
			optionGroup.SetValue( "HighlightSelects", cbHighlightSelects.Checked );
			optionGroup.SetValue( "UnderlineSyntaxErrors", cbUnderlineSyntaxErrors.Checked );
			optionGroup.SetValue( "SyntaxHighlight", cbSyntaxHighlight.Checked );
			// The reverse lookup: selecting "Unlimited" at index 5 stores -1.
			optionGroup.SetValue( "HighlightScriptSize", scriptSizeValues[ cmbSyntaxHighlight.SelectedIndex ] );
			// Passing true commits the session's values.
			ServiceManager.Options.FinishEditGroup( "Language", true );
		}

		public override void DiscardChanges()
		{
			base.DiscardChanges();
			// Passing false ends the session without keeping the edits.
			ServiceManager.Options.FinishEditGroup( "Language", false );
		}

		private void cbSyntaxHighlight_CheckedChanged( object sender, EventArgs e )
		{
			cmbSyntaxHighlight.Enabled = cbSyntaxHighlight.Checked;
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.lbOutlining = new DevExpress.XtraEditors.LabelControl();
			this.cbOuliningOnOpen = new DevExpress.XtraEditors.CheckEdit();
			this.cbCollapseRegionsOnOpen = new DevExpress.XtraEditors.CheckEdit();
			this.lbSyntax = new DevExpress.XtraEditors.LabelControl();
			this.cbHighlightSelects = new DevExpress.XtraEditors.CheckEdit();
			this.cbUnderlineSyntaxErrors = new DevExpress.XtraEditors.CheckEdit();
			this.lbEditPerformance = new DevExpress.XtraEditors.LabelControl();
			this.cbSyntaxHighlight = new DevExpress.XtraEditors.CheckEdit();
			this.lbSyntaxMaxSize = new DevExpress.XtraEditors.LabelControl();
			this.cmbSyntaxHighlight = new DevExpress.XtraEditors.ComboBoxEdit();
			this.tlpMaxScriptSize = new System.Windows.Forms.TableLayoutPanel();
			((System.ComponentModel.ISupportInitialize)(this.cmbSyntaxHighlight.Properties)).BeginInit();
			this.tlpMaxScriptSize.SuspendLayout();
			this.tableLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// lbOutlining
			// 
			this.lbOutlining.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lbOutlining.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.lbOutlining.LineVisible = true;
			this.lbOutlining.LineLocation = DevExpress.XtraEditors.LineLocation.Bottom;
			this.lbOutlining.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
			this.lbOutlining.Name = "lbOutlining";
			// 
			// cbOuliningOnOpen
			// 
			this.cbOuliningOnOpen.Name = "cbOuliningOnOpen";
			this.cbOuliningOnOpen.Margin = new System.Windows.Forms.Padding(8, 0, 0, 2);
			this.cbOuliningOnOpen.Properties.AutoWidth = true;
			this.cbOuliningOnOpen.TabIndex = 1;
			// 
			// cbCollapseRegionsOnOpen
			// 
			this.cbCollapseRegionsOnOpen.Name = "cbCollapseRegionsOnOpen";
			this.cbCollapseRegionsOnOpen.Margin = new System.Windows.Forms.Padding(8, 2, 0, 2);
			this.cbCollapseRegionsOnOpen.Properties.AutoWidth = true;
			this.cbCollapseRegionsOnOpen.TabIndex = 2;
			// 
			// lbSyntax
			// 
			this.lbSyntax.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lbSyntax.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.lbSyntax.LineVisible = true;
			this.lbSyntax.LineLocation = DevExpress.XtraEditors.LineLocation.Bottom;
			this.lbSyntax.Margin = new System.Windows.Forms.Padding(0, 8, 0, 8);
			this.lbSyntax.Name = "lbSyntax";
			// 
			// cbHighlightSelects
			// 
			this.cbHighlightSelects.Checked = true;
			this.cbHighlightSelects.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbHighlightSelects.Name = "cbHighlightSelects";
			this.cbHighlightSelects.Margin = new System.Windows.Forms.Padding(8, 0, 0, 2);
			this.cbHighlightSelects.Properties.AutoWidth = true;
			this.cbHighlightSelects.TabIndex = 3;
			// 
			// cbUnderlineSyntaxErrors
			// 
			this.cbUnderlineSyntaxErrors.Checked = true;
			this.cbUnderlineSyntaxErrors.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbUnderlineSyntaxErrors.Name = "cbUnderlineSyntaxErrors";
			this.cbUnderlineSyntaxErrors.Margin = new System.Windows.Forms.Padding(8, 2, 0, 2);
			this.cbUnderlineSyntaxErrors.Properties.AutoWidth = true;
			this.cbUnderlineSyntaxErrors.TabIndex = 4;
			// 
			// lbEditPerformance
			// 
			this.lbEditPerformance.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lbEditPerformance.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.lbEditPerformance.LineVisible = true;
			this.lbEditPerformance.LineLocation = DevExpress.XtraEditors.LineLocation.Bottom;
			this.lbEditPerformance.Margin = new System.Windows.Forms.Padding(0, 8, 0, 8);
			this.lbEditPerformance.Name = "lbEditPerformance";
			// 
			// cbSyntaxHighlight
			// 
			this.cbSyntaxHighlight.Name = "cbSyntaxHighlight";
			this.cbSyntaxHighlight.Margin = new System.Windows.Forms.Padding(8, 0, 0, 2);
			this.cbSyntaxHighlight.Properties.AutoWidth = true;
			this.cbSyntaxHighlight.TabIndex = 5;
			this.cbSyntaxHighlight.CheckedChanged += new System.EventHandler( this.cbSyntaxHighlight_CheckedChanged );
			// 
			// lbSyntaxMaxSize
			// 
			this.lbSyntaxMaxSize.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
			this.lbSyntaxMaxSize.Name = "lbSyntaxMaxSize";
			this.lbSyntaxMaxSize.Margin = new System.Windows.Forms.Padding(4, 0, 8, 0);
			this.lbSyntaxMaxSize.TabIndex = 6;
			// 
			// cmbSyntaxHighlight
			// 
			this.cmbSyntaxHighlight.Name = "cmbSyntaxHighlight";
			this.cmbSyntaxHighlight.Margin = new System.Windows.Forms.Padding(8, 0, 0, 0);
			this.cmbSyntaxHighlight.Size = new System.Drawing.Size(108, 21);
			this.cmbSyntaxHighlight.TabIndex = 7;
			
			this.cmbSyntaxHighlight.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
            this.cmbSyntaxHighlight.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
			this.cmbSyntaxHighlight.Properties.Buttons.AddRange(new EditorButton[]{
                                  new EditorButton(ButtonPredefines.Combo)});
			// 
			// tlpMaxScriptSize
			// 
			this.tlpMaxScriptSize.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tlpMaxScriptSize.AutoSize = true;
			this.tlpMaxScriptSize.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tlpMaxScriptSize.ColumnCount = 2;
			this.tlpMaxScriptSize.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
			this.tlpMaxScriptSize.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tlpMaxScriptSize.Controls.Add(this.lbSyntaxMaxSize, 0, 0);
			this.tlpMaxScriptSize.Controls.Add(this.cmbSyntaxHighlight, 1, 0);
			this.tlpMaxScriptSize.Name = "tlpMaxScriptSize";
			this.tlpMaxScriptSize.Margin = new System.Windows.Forms.Padding(24, 2, 0, 2);
			this.tlpMaxScriptSize.RowCount = 1;
			this.tlpMaxScriptSize.RowStyles.Add(new System.Windows.Forms.RowStyle());
			// 
			// tableLayoutPanel
			// 
			this.tableLayoutPanel.ColumnCount = 1;
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel.Controls.Add(this.lbOutlining, 0, 0);
			this.tableLayoutPanel.Controls.Add(this.cbOuliningOnOpen, 0, 1);
			this.tableLayoutPanel.Controls.Add(this.cbCollapseRegionsOnOpen, 0, 2);
			this.tableLayoutPanel.Controls.Add(this.lbSyntax, 0, 3);
			this.tableLayoutPanel.Controls.Add(this.cbHighlightSelects, 0, 4);
			this.tableLayoutPanel.Controls.Add(this.cbUnderlineSyntaxErrors, 0, 5);
			this.tableLayoutPanel.Controls.Add(this.lbEditPerformance, 0, 6);
			this.tableLayoutPanel.Controls.Add(this.cbSyntaxHighlight, 0, 7);
			this.tableLayoutPanel.Controls.Add(this.tlpMaxScriptSize, 0, 8);
			this.tableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
			this.tableLayoutPanel.Padding = new System.Windows.Forms.Padding(8, 0, 0, 8);
			this.tableLayoutPanel.RowCount = 9;
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.lbSyntaxMaxSize.Text = "Max script s&ize:";
			this.lbOutlining.Text = "Outlinin&g";
			this.lbEditPerformance.Text = "Editor performance";
			this.cbSyntaxHighlight.Text = "Enable s&yntax highlight";
			this.cbUnderlineSyntaxErrors.Text = "&Underline errors in the editor";
			this.lbSyntax.Text = "Syntax highlighting";
			this.cbHighlightSelects.Text = "&Highlight SELECT statements";
			this.cbOuliningOnOpen.Text = "&Enter outlining mode when files open";
			this.cbCollapseRegionsOnOpen.Text = "Collapse --region &blocks when files open";
			// 
			// TextEditorAdvancedOptions
			// 
			this.Controls.Add( this.tableLayoutPanel );
			this.Name = "TextEditorAdvancedOptions";
			( (System.ComponentModel.ISupportInitialize)( this.cmbSyntaxHighlight.Properties ) ).EndInit();
			this.Size = new System.Drawing.Size(296, 279);
			this.tlpMaxScriptSize.ResumeLayout( false );
			this.tlpMaxScriptSize.PerformLayout();
			this.tableLayoutPanel.ResumeLayout( false );
			this.tableLayoutPanel.PerformLayout();
			this.ResumeLayout( false );
			this.PerformLayout();

		}
		#endregion
	}
}
