/*
 * Options page that edits the "Shell" option group. LoadToControls opens the group for editing,
 * keeps it in shell and copies StartupAction, ShowStatusBar and MruItemsCount into the controls.
 * ApplyChanges then writes the controls back and ends the edit with saving, and DiscardChanges
 * ends it without saving. Because both use shell, LoadToControls must run before either of them.
 * The combo box holds the StartupAction values themselves and shows each one through Caption.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Controls;

namespace Devart.SytaTor.Studio
{
	/// <summary>
	/// Environment > General: what the program does at start, whether the status bar shows, and
	/// how many items the recently used lists hold.
	/// It edits the "Shell" option group.
	/// </summary>
	internal sealed class AppEnvGeneralOptions : BaseOptionsControl
	{
		readonly Label lbStart = new Label { Location = new Point(8, 12), AutoSize = true };
		readonly ComboBox cbStart = new ComboBox { Location = new Point(120, 8), Width = 220, DropDownStyle = ComboBoxStyle.DropDownList };
		readonly CheckBox chkShowStatusBar = new CheckBox { Location = new Point(8, 40), AutoSize = true };
		readonly Label lbDisplayRecent = new Label { Location = new Point(8, 74), AutoSize = true };
		/// <summary>
		/// The range is 1 to 24, and LoadToControls clamps the stored count into it.
		/// </summary>
		readonly NumericUpDown edRecent = new NumericUpDown { Location = new Point(120, 70), Width = 60, Minimum = 1, Maximum = 24, Name = "edRecent" };
		readonly Label lbRecentlyUsed = new Label { Location = new Point(186, 74), AutoSize = true };
		IOptionGroup shell;

		public AppEnvGeneralOptions()
		{
			Name = "EnvGeneral";
			lbStart.Text = StudioRes.AppEnvGeneralOptions_lbStart_Text;
			chkShowStatusBar.Text = StudioRes.AppEnvGeneralOptions_chkShowStatusBar_Text;
			lbDisplayRecent.Text = StudioRes.AppEnvGeneralOptions_lbDisplayRecent_Text;
			lbRecentlyUsed.Text = StudioRes.AppEnvGeneralOptions_lbRecentlyUsed_Text;
			Height = 100;
			// Only these four actions can be chosen.
			foreach (StartupAction action in new[] { StartupAction.ShowStartupPage, StartupAction.ShowEmptyEnvironment, StartupAction.CreateNewSql, StartupAction.ShowDataComparison })
				cbStart.Items.Add(action);
			// Each action by the caption the start page gives it.
			cbStart.FormattingEnabled = true;
			cbStart.Format += (s, e) => e.Value = Caption((StartupAction)e.ListItem);
			Controls.AddRange(new Control[] { lbStart, cbStart, chkShowStatusBar, lbDisplayRecent, edRecent, lbRecentlyUsed });
		}

		static string Caption(StartupAction action)
		{
			switch (action)
			{
				case StartupAction.ShowStartupPage: return StudioSR.StartPageShowStartPage;
				case StartupAction.ShowEmptyEnvironment: return StudioSR.StartPageShowEmpty;
				case StartupAction.CreateNewSql: return StudioSR.StartPageCreateSql;
				case StartupAction.ShowDataComparison: return StudioSR.StartPageShowDataComparisonWizard;
				// Any other action shows its enum name.
				default: return action.ToString();
			}
		}

		public override void LoadToControls()
		{
			shell = ServiceManager.Options.StartEditGroup("Shell");
			// The match uses Equals, so a boxed StartupAction equal to one of the four items
			// selects that item; any other stored value leaves the combo box with no selection.
			cbStart.SelectedItem = shell.GetValue("StartupAction");
			// The stored value must be a boxed bool, or the unboxing throws.
			chkShowStatusBar.Checked = (bool)shell.GetValue("ShowStatusBar");
			// The value is clamped because setting NumericUpDown.Value outside Minimum..Maximum
			// throws. For example, a stored 30 shows as 24 and a stored 0 shows as 1, and that
			// clamped value is what ApplyChanges later saves.
			edRecent.Value = Math.Max(edRecent.Minimum, Math.Min(edRecent.Maximum, (int)shell.GetValue("MruItemsCount")));
		}

		public override void ApplyChanges()
		{
			// When nothing is selected, which happens when the stored action was not one of the
			// four, the stored action stays as it was.
			if (cbStart.SelectedItem != null)
				shell.SetValue("StartupAction", cbStart.SelectedItem);
			shell.SetValue("ShowStatusBar", chkShowStatusBar.Checked);
			shell.SetValue("MruItemsCount", (int)edRecent.Value);
			// true commits the values set above; DiscardChanges passes false, which ends the same
			// edit without saving.
			ServiceManager.Options.FinishEditGroup("Shell", true);
		}

		public override void DiscardChanges()
		{
			ServiceManager.Options.FinishEditGroup("Shell", false);
		}
	}
}
