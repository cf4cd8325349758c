/*
 * A wizard page that chooses where the synchronization goes and stores the choice in the wizard's
 * options as SynchronizeType and SynchronizationFileName. LoadStateInternal sets the controls from
 * the options, and SaveState writes them back. One handler keeps the file controls and CanContinue
 * in step with the choice.
 */
using System;
using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Wizard;

namespace Devart.SytaTor.Compare.Wizards
{
	/// <summary>
	/// Where the synchronization goes: run on the target, the script opened in the SQL editor,
	/// or the script saved to a file (named here).
	/// </summary>
	public class DataSynchronizationOutputPage : WizardPage
	{
		readonly RadioButton rbExecute = new RadioButton { Text = GlossaryRes.SyncToDatabase, AutoSize = true };
		readonly RadioButton rbEditor = new RadioButton { Text = GlossaryRes.SyncToEditor, AutoSize = true };
		readonly RadioButton rbFile = new RadioButton { Text = GlossaryRes.SyncToFile, AutoSize = true };
		readonly TextBox tbFile = new TextBox();
		readonly Button btBrowse = new Button { Text = "..." };

		public DataSynchronizationOutputPage(IWizard wizard)
			: base(wizard)
		{
			rbExecute.SetBounds(0, 10, 400, 22);
			rbEditor.SetBounds(0, 40, 400, 22);
			rbFile.SetBounds(0, 70, 400, 22);
			tbFile.SetBounds(20, 100, 340, 22);
			btBrowse.SetBounds(366, 99, 32, 24);
			Controls.AddRange(new Control[] { rbExecute, rbEditor, rbFile, tbFile, btBrowse });
			// Both events share the handler, so changing the option or the file name refreshes the
			// page.
			rbFile.CheckedChanged += OnSaveToFileCheckedChanged;
			tbFile.TextChanged += OnSaveToFileCheckedChanged;
			btBrowse.Click += delegate
			{
				using (SaveFileDialog dialog = new SaveFileDialog { Filter = DbStringsRes.SqlFileFilter, FileName = tbFile.Text })
					if (dialog.ShowDialog(this) == DialogResult.OK)
						tbFile.Text = dialog.FileName;
			};
		}

		IOptionGroup Options
		{
			// The page must be hosted by a DatabaseSynchronizationWizard; any other wizard fails
			// this cast.
			get { return ((DatabaseSynchronizationWizard)Wizard).Options; }
		}

		/// <summary>
		/// The file's name is asked for only when saving to a file.
		/// </summary>
		protected virtual void OnSaveToFileCheckedChanged(object sender, EventArgs e)
		{
			tbFile.Enabled = btBrowse.Enabled = rbFile.Checked;
			// Example: saving to a file with the name "  " blocks Next. The two other choices
			// never block it.
			CanContinue = !rbFile.Checked || tbFile.Text.Trim().Length > 0;
		}

		protected override void LoadStateInternal(bool reload)
		{
			// A value other than 0, 1 or 2 leaves all three options unchecked.
			int type = Options.GetValue<int>("SynchronizeType");
			rbExecute.Checked = type == DataSynchronizationOptionGroup.SynchronizeToDatabase;
			rbEditor.Checked = type == DataSynchronizationOptionGroup.SynchronizeToEditor;
			rbFile.Checked = type == DataSynchronizationOptionGroup.SynchronizeToFile;
			tbFile.Text = Options.GetValue<string>("SynchronizationFileName");
			// Called directly because setting Checked or Text to the value it already has raises
			// no event.
			OnSaveToFileCheckedChanged(this, EventArgs.Empty);
		}

		public override void SaveState()
		{
			// With neither of the first two checked, SynchronizeToFile is stored. The trimmed file
			// name is saved whichever option is chosen.
			Options.SetValue("SynchronizeType", rbExecute.Checked ? DataSynchronizationOptionGroup.SynchronizeToDatabase
				: rbEditor.Checked ? DataSynchronizationOptionGroup.SynchronizeToEditor : DataSynchronizationOptionGroup.SynchronizeToFile);
			Options.SetValue("SynchronizationFileName", tbFile.Text.Trim());
		}
	}
}
