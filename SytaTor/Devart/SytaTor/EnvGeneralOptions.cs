/*
 * Options page for the general environment settings kept in the Document option group.
 * LoadToControls opens an edit session on that group and fills the checkboxes; ApplyChanges writes
 * them back and commits the session, and DiscardChanges closes it without saving. Both need the
 * session that LoadToControls opened. The two pin checkboxes store the inverse of their option
 * values, and they are hidden when the page is built, though their values are still loaded and
 * written back.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Devart.Shell;
using Devart.Shell.Controls;
using Devart.Shell.Utils;

namespace Devart.SytaTor
{
	/// <summary>
	/// EnvGeneralOptions
	/// </summary>
	public class EnvGeneralOptions : BaseOptionsControl
	{
		protected Label label6;
		protected LineControl lbSettingsPan;
		protected CheckBox chkStopOnError;
		protected CheckBox chkPinDocumentsByDefault;
    protected CheckBox chkPinDocumentsDbSourceObject;
		/// <summary>
		/// Group of the edit session opened by LoadToControls. It is null before that or when no
		/// group is returned, and then ApplyChanges and DiscardChanges leave the group alone.
		/// </summary>
		private IOptionGroup settings = null;
		private IContainer components;

		public EnvGeneralOptions()
		{
			InitializeComponent();
			InitCaption();
			chkPinDocumentsByDefault.Visible = false;
			chkPinDocumentsDbSourceObject.Visible = false;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label6 = new System.Windows.Forms.Label();
            this.lbSettingsPan = new Devart.Shell.Controls.LineControl();
            this.chkStopOnError = new System.Windows.Forms.CheckBox();
			this.chkPinDocumentsByDefault = new System.Windows.Forms.CheckBox();
			this.chkPinDocumentsDbSourceObject = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label6.Location = new System.Drawing.Point(8, 0);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(45, 13);
			this.label6.TabIndex = 0;
			// 
			// lbSettingsPan
			// 
			this.lbSettingsPan.Location = new System.Drawing.Point(52, 6);
			this.lbSettingsPan.Name = "lbSettingsPan";
			this.lbSettingsPan.Size = new System.Drawing.Size(352, 2);
			// 
			// chkStopOnError
			// 
			this.chkStopOnError.AutoSize = true;
			this.chkStopOnError.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkStopOnError.Location = new System.Drawing.Point(16, 24);
			this.chkStopOnError.Name = "chkStopOnError";
			this.chkStopOnError.TabIndex = 1;
			// 
			// chkPinDocumentsByDefault
			// 
			this.chkPinDocumentsByDefault.AutoSize = true;
			this.chkPinDocumentsByDefault.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkPinDocumentsByDefault.Location = new System.Drawing.Point(16, 45);
			this.chkPinDocumentsByDefault.Name = "chkPinDocumentsByDefault";
			this.chkPinDocumentsByDefault.TabIndex = 3;
			this.chkPinDocumentsByDefault.CheckedChanged += new System.EventHandler(this.OnPinDocumentsByDefaultChanged);
			// 
			// chkPinDocumentsDbSourceObject
			// 
			this.chkPinDocumentsDbSourceObject.AutoSize = true;
			this.chkPinDocumentsDbSourceObject.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkPinDocumentsDbSourceObject.Location = new System.Drawing.Point(32, 66);
			this.chkPinDocumentsDbSourceObject.Name = "chkPinDocumentsDbSourceObject";
			this.chkPinDocumentsDbSourceObject.TabIndex = 4;
			// 
			// EnvGeneralOptions
			// 
			this.Controls.Add(this.label6);
      this.Controls.Add(this.chkStopOnError);
      this.Controls.Add(this.chkPinDocumentsByDefault);
					this.Controls.Add(this.chkPinDocumentsDbSourceObject);
      this.Controls.Add(this.lbSettingsPan);
			this.Name = "EnvGeneralOptions";
			this.ResumeLayout(false);

		}

		#endregion

		#region Options

		public override string HelpKeyword
		{
			get
			{
				return CommonHelpKeywords.OptionsEnvironment;
			}
		}

		public override void LoadToControls()
		{
			settings = ServiceManager.Options.StartEditGroup("Document");

			if (settings != null)
			{
				chkStopOnError.Checked = (bool)settings.GetValue("StopOnError");
				// Inverted: checked means PinDocumentByDefault is false. The same holds for
				// PinDocumentDbSourceObject, and ApplyChanges inverts both back. The casts expect
				// bool values.
				chkPinDocumentsByDefault.Checked = !(bool)settings.GetValue("PinDocumentByDefault");
				// The dependent checkbox is usable only while its parent is checked, and
				// OnPinDocumentsByDefaultChanged keeps the two in step.
				chkPinDocumentsDbSourceObject.Enabled = chkPinDocumentsByDefault.Checked;
				chkPinDocumentsDbSourceObject.Checked = !(bool)settings.GetValue("PinDocumentDbSourceObject");
			}
			else
			{
				// With no group to edit, the checkboxes are disabled so the page cannot be
				// changed.
				chkStopOnError.Enabled = false;
				chkPinDocumentsByDefault.Enabled = false;
				chkPinDocumentsDbSourceObject.Enabled = false;
			}
		}

		public override void ApplyChanges()
		{
			if (settings != null)
			{
				settings.SetValue("StopOnError", chkStopOnError.Checked);
				settings.SetValue("PinDocumentByDefault", !chkPinDocumentsByDefault.Checked);
				settings.SetValue("PinDocumentDbSourceObject", !chkPinDocumentsDbSourceObject.Checked);
				// Commits the edit session that LoadToControls opened.
				ServiceManager.Options.FinishEditGroup("Document", true);
			}
		}

		public override void DiscardChanges()
		{
			base.DiscardChanges();

			// Ends the session without keeping the values set in it.
			if (settings != null)
				ServiceManager.Options.FinishEditGroup("Document", false);
		}

		#endregion

		#region UI

		private void InitCaption()
		{
			this.chkStopOnError.Text = CommonServicesRes.EnvGeneralOptions_chkStopOnError_Text;
			this.chkPinDocumentsDbSourceObject.Text = CommonServicesRes.EnvGeneralOptions_chkPinDocumentsDbSourceObject_Text;
			this.chkPinDocumentsByDefault.Text = CommonServicesRes.EnvGeneralOptions_chkPinDocumentsByDefault_Text;
			this.label6.Text = CommonServicesRes.EnvGeneralOptions_label6_Text;
		}

		#endregion

		private void OnPinDocumentsByDefaultChanged(object sender, EventArgs e)
		{
			this.chkPinDocumentsDbSourceObject.Enabled = chkPinDocumentsByDefault.Checked;
		}
  }
}
