using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Controls;
using Devart.Shell.Wizard;

namespace Devart.SytaTor.Compare.Wizards
{
	/// <summary>
	/// The options of the synchronization, edited in a property grid by their captions (OptionGroupView, with the description of
	/// the option selected when ShowDescription).
	/// </summary>
	public abstract class DataSynchronizationOptionsPage : WizardPage
	{
		protected readonly PropertyGrid optionsEditControl = new PropertyGrid { ToolbarVisible = false, PropertySort = PropertySort.NoSort, Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right | AnchorStyles.Bottom };

		protected DataSynchronizationOptionsPage(IWizard wizard)
			: base(wizard)
		{
			Controls.Add(optionsEditControl);
		}

		protected abstract string OptionsId { get; }

		protected virtual bool ShowDescription
		{
			get { return false; }
		}

		protected virtual bool ShowInGrid
		{
			get { return true; }
		}

		/// <summary>
		/// Whether the page offers a backup of the target first.
		/// </summary>
		protected virtual bool CanBackup
		{
			get { return false; }
		}

		protected DatabaseSynchronizationWizard DatabaseSynchronizationWizard
		{
			get { return (DatabaseSynchronizationWizard)Wizard; }
		}

		protected override void LoadStateInternal(bool reload)
		{
			optionsEditControl.HelpVisible = ShowDescription;
			optionsEditControl.SelectedObject = new OptionGroupView(DatabaseSynchronizationWizard.Options, DatabaseSynchronizationWizard.Synchronization);
		}
	}
}
