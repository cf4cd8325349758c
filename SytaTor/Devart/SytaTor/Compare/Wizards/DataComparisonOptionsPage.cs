using System;
using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Controls;
using Devart.Shell.Wizard;

namespace Devart.SytaTor.Compare.Wizards
{
	/// <summary>
	/// The options page of the comparison wizard: a copy of the comparison's options (for a new
	/// comparison, of the saved options of the group OptionsId) edited in a property grid by their
	/// captions and descriptions (OptionGroupView) and given
	/// to the comparison when the user leaves the page.
	/// </summary>
	public abstract class DataComparisonOptionsPage : WizardPage
	{
		readonly PropertyGrid grid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false, HelpVisible = true, PropertySort = PropertySort.NoSort };

		protected DataComparisonOptionsPage(IWizard wizard)
			: base(wizard)
		{
			Controls.Add(grid);
		}

		protected abstract string OptionsId { get; }

		DataComparisonWizardController Controller
		{
			get { return ((DataComparisonWizard)Wizard).Controller; }
		}

		protected override void LoadStateInternal(bool reload)
		{
			grid.SelectedObject = new OptionGroupView(OptionsCopy.Copy(Controller.Comparison.Options ?? ServiceManager.Options.GetOptionGroup(OptionsId)), Controller.Comparison);
		}

		public override void SaveState()
		{
			Controller.ApplyOptions(((OptionGroupView)grid.SelectedObject).Group);
		}
	}
}
