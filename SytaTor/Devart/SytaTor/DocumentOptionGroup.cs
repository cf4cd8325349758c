/*
 * Supplies the defaults for the document option group and an options page that edits some of those
 * options. DocumentOptionGroup registers boolean defaults. EnvOutputOptions loads TextDataViewMode
 * and the three SqlLog keys from the "Document" group, and ShowEventTime from "Shell", into check
 * boxes and writes them back. LoadToControls opens both groups for editing. ApplyChanges closes
 * them and commits, while DiscardChanges closes them and abandons the edits, so one of these two
 * calls should follow each load.
 */
namespace Devart.SytaTor
{
	using System.Windows.Forms;
	using Devart.Shell;
	using Devart.Shell.Controls;
	using Devart.Shell.Utils;

	
	/// <summary>
	/// Each AddOption call pairs a key with its default. Every value here is a bool, which
	/// EnvOutputOptions relies on when it casts GetValue results to bool.
	/// </summary>
	internal sealed class DocumentOptionGroup : SimpleOptionGroup
	{
		public DocumentOptionGroup()
		{
			AddOption("TextDataViewMode", false);
			AddOption("PinDocumentByDefault", true);
			AddOption("PinDocumentDbSourceObject", true);
			AddOption("StopOnError", false);
			AddOption("SqlLogSchemaObjectEditor", true);
			AddOption("SqlLogSqlDocument", false);
			AddOption("SqlLogInternalOperation", false);
		}	
	}
	public class EnvOutputOptions : BaseOptionsControl
	{
		private System.Windows.Forms.Label lbSettings;
		private Devart.Shell.Controls.LineControl lbSettingsPan;
		private System.Windows.Forms.CheckBox chkShowEventTime;
		private System.Windows.Forms.CheckBox chkTextDataView;
		private System.Windows.Forms.Label lbSqlLog;
		private Devart.Shell.Controls.LineControl lbSqlLogPan;
		private System.Windows.Forms.CheckBox chkSchemaObjects;
		private System.Windows.Forms.CheckBox chkSqlDocument;
		private System.Windows.Forms.CheckBox chkInternalOperations;

		private IOptionGroup docGroup;
		private IOptionGroup shell;


		public EnvOutputOptions()
		{
			InitializeComponent();
			InitializeCaptions();

			SuspendLayout();

			// Closes the gap left by hiding chkSchemaObjects. chkInternalOperations moves up to
			// 123 and chkSqlDocument moves up to 102, so the two visible boxes fill the first two
			// of the three slots.
			chkInternalOperations.Top = chkSqlDocument.Top;
			chkSqlDocument.Top = chkSchemaObjects.Top;

			// The hidden box still loads and saves SqlLogSchemaObjectEditor, so that stored value
			// passes through unchanged.
			chkSchemaObjects.Visible = false;

			ResumeLayout(false);
		}

		#region proerties
		public override string HelpKeyword
		{
			get
			{
				return CommonHelpKeywords.OptionsEnvironmentOutput;
			}
		}
		#endregion proerties

		#region public methods

		public override void LoadToControls()
		{
			// The edit groups are kept in fields because ApplyChanges writes through them. Calling
			// ApplyChanges before LoadToControls would find these fields null.
			docGroup = ServiceManager.Options.StartEditGroup("Document");
			shell = ServiceManager.Options.StartEditGroup("Shell");
			
			chkTextDataView.Checked = (bool)docGroup.GetValue("TextDataViewMode");
			chkShowEventTime.Checked = (bool)shell.GetValue("ShowEventTime");
			chkSchemaObjects.Checked = (bool)docGroup.GetValue("SqlLogSchemaObjectEditor");
			chkSqlDocument.Checked = (bool)docGroup.GetValue("SqlLogSqlDocument");
			chkInternalOperations.Checked = (bool)docGroup.GetValue("SqlLogInternalOperation");

		}

		public override void ApplyChanges()
		{
			docGroup.SetValue("TextDataViewMode", chkTextDataView.Checked);
			shell.SetValue("ShowEventTime", chkShowEventTime.Checked);			
			docGroup.SetValue("SqlLogSchemaObjectEditor", chkSchemaObjects.Checked);			
			docGroup.SetValue("SqlLogSqlDocument", chkSqlDocument.Checked);			
			docGroup.SetValue("SqlLogInternalOperation", chkInternalOperations.Checked);			

			// Passing true commits the edits of both groups. DiscardChanges passes false for the
			// same two groups.
			ServiceManager.Options.FinishEditGroup("Document", true);
			ServiceManager.Options.FinishEditGroup("Shell", true);
		}
		
		public override void DiscardChanges()
		{
			base.DiscardChanges();

			ServiceManager.Options.FinishEditGroup("Document", false);
			ServiceManager.Options.FinishEditGroup("Shell", false);
		}
		#endregion public methods

		#region Windows Form Designer generated code
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region designer construction
		private void InitializeComponent()
		{			
			this.lbSettings = new System.Windows.Forms.Label();
			this.lbSettingsPan = new Devart.Shell.Controls.LineControl();
			this.chkShowEventTime = new System.Windows.Forms.CheckBox();
			this.chkTextDataView = new System.Windows.Forms.CheckBox();
			this.lbSqlLog = new System.Windows.Forms.Label();
			this.lbSqlLogPan = new Devart.Shell.Controls.LineControl();
			this.chkSchemaObjects = new System.Windows.Forms.CheckBox();
			this.chkSqlDocument = new System.Windows.Forms.CheckBox();
			this.chkInternalOperations = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// lbSettings
			// 
			this.lbSettings.AutoSize = true;
			this.lbSettings.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lbSettings.Location = new System.Drawing.Point(8, 0);
			this.lbSettings.Name = "lbSettings";
			this.lbSettings.Size = new System.Drawing.Size(45, 16);
			this.lbSettings.TabIndex = 0;
			// 
			// lbSettingsPan
			// 
			this.lbSettingsPan.Location = new System.Drawing.Point(52, 6);
			this.lbSettingsPan.Name = "lbSettingsPan";
			this.lbSettingsPan.Size = new System.Drawing.Size(352, 2);
			// 
			// chkShowEventTime
			// 
			this.chkShowEventTime.AutoSize = true;
			this.chkShowEventTime.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkShowEventTime.Location = new System.Drawing.Point(16, 45);
			this.chkShowEventTime.Name = "chkShowEventTime";
			this.chkShowEventTime.TabIndex = 3;
			// 
			// chkTextDataView
			// 
			this.chkTextDataView.AutoSize = true;
			this.chkTextDataView.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkTextDataView.Location = new System.Drawing.Point(16, 24);
			this.chkTextDataView.Name = "chkTextDataView";
			this.chkTextDataView.TabIndex = 2;
			// 
			// lbSqlLog
			// 
			this.lbSqlLog.AutoSize = true;
			this.lbSqlLog.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lbSqlLog.Location = new System.Drawing.Point(8, 78);
			this.lbSqlLog.Name = "lbSqlLog";
			this.lbSqlLog.Size = new System.Drawing.Size(45, 16);
			this.lbSqlLog.TabIndex = 4;
			// 
			// lbSqlLogPan
			// 
			this.lbSqlLogPan.Location = new System.Drawing.Point(52, 84);
			this.lbSqlLogPan.Name = "lbSqlLogPan";
			this.lbSqlLogPan.Size = new System.Drawing.Size(352, 2);
			// 
			// chkSchemaObjects
			// 
			this.chkSchemaObjects.AutoSize = true;
			this.chkSchemaObjects.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkSchemaObjects.Location = new System.Drawing.Point(16, 102);
			this.chkSchemaObjects.Name = "chkSchemaObjects";
			this.chkSchemaObjects.TabIndex = 6;
			// 
			// chkSqlDocument
			// 
			this.chkSqlDocument.AutoSize = true;
			this.chkSqlDocument.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkSqlDocument.Location = new System.Drawing.Point(16, 123);
			this.chkSqlDocument.Name = "chkSqlDocument";
			this.chkSqlDocument.TabIndex = 7;
			// 
			// chkInternalOperations
			// 
			this.chkInternalOperations.AutoSize = true;
			this.chkInternalOperations.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkInternalOperations.Location = new System.Drawing.Point(16, 144);
			this.chkInternalOperations.Name = "chkInternalOperations";
			this.chkInternalOperations.TabIndex = 8;
			// 
			// EnvOutputOptions
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.chkShowEventTime,
																		  this.chkTextDataView,
																		  this.lbSettings,
																		  this.lbSettingsPan,
																		  this.lbSqlLog,
																		  this.lbSqlLogPan,
																		  this.chkSchemaObjects,
																		  this.chkSqlDocument,
																		  this.chkInternalOperations});
			this.Name = "EnvOutputOptions";
			this.ResumeLayout(false);
		}
		#endregion

		#endregion Windows Form Designer generated code

		private void InitializeCaptions()
		{
			this.lbSqlLog.Text = CommonServicesRes.EnvOutputOptions_lbSqlLog_Text;
			this.chkSchemaObjects.Text = CommonServicesRes.EnvOutputOptions_chkSchemaObjects_Text;
			this.chkSqlDocument.Text = CommonServicesRes.EnvOutputOptions_chkSqlDocument_Text;
			this.chkInternalOperations.Text = CommonServicesRes.EnvOutputOptions_chkInternalOperations_Text;
			this.chkShowEventTime.Text = CommonServicesRes.EnvOutputOptions_chkShowEventTime_Text;
			this.chkTextDataView.Text = CommonServicesRes.EnvOutputOptions_chkTextDataView_Text;
			this.lbSettings.Text = CommonServicesRes.EnvOutputOptions_lbSettings_Text;
		}
	}
}
