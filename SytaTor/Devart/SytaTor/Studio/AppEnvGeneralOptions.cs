using System;
using System.Drawing;
using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Controls;

namespace Devart.SytaTor.Studio
{
	/// <summary>
	/// Environment > General: what the program does at start, and whether the status bar shows.
	/// It edits the "Shell" option group.
	/// </summary>
	internal sealed class AppEnvGeneralOptions : BaseOptionsControl
	{
		readonly Label lbStart = new Label { Location = new Point(8, 12), AutoSize = true };
		readonly ComboBox cbStart = new ComboBox { Location = new Point(120, 8), Width = 220, DropDownStyle = ComboBoxStyle.DropDownList };
		readonly CheckBox chkShowStatusBar = new CheckBox { Location = new Point(8, 40), AutoSize = true };
		IOptionGroup shell;

		public AppEnvGeneralOptions()
		{
			Name = "EnvGeneral";
			lbStart.Text = StudioRes.AppEnvGeneralOptions_lbStart_Text;
			chkShowStatusBar.Text = StudioRes.AppEnvGeneralOptions_chkShowStatusBar_Text;
			foreach (StartupAction action in new[] { StartupAction.ShowStartupPage, StartupAction.ShowEmptyEnvironment, StartupAction.CreateNewSql, StartupAction.ShowDataComparison })
				cbStart.Items.Add(action);
			Controls.AddRange(new Control[] { lbStart, cbStart, chkShowStatusBar });
		}

		public override void LoadToControls()
		{
			shell = ServiceManager.Options.StartEditGroup("Shell");
			cbStart.SelectedItem = shell.GetValue("StartupAction");
			chkShowStatusBar.Checked = (bool)shell.GetValue("ShowStatusBar");
		}

		public override void ApplyChanges()
		{
			if (cbStart.SelectedItem != null)
				shell.SetValue("StartupAction", cbStart.SelectedItem);
			shell.SetValue("ShowStatusBar", chkShowStatusBar.Checked);
			ServiceManager.Options.FinishEditGroup("Shell", true);
		}

		public override void DiscardChanges()
		{
			ServiceManager.Options.FinishEditGroup("Shell", false);
		}
	}
}
