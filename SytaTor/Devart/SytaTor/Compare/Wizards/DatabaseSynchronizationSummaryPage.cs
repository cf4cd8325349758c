using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Wizard;

namespace Devart.SytaTor.Compare.Wizards
{
	/// <summary>
	/// The last page of the synchronization wizard: what the synchronization will do.
	/// </summary>
	public class DatabaseSynchronizationSummaryPage<T> : WizardPage where T : class
	{
		readonly TextBox text = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true };

		public DatabaseSynchronizationSummaryPage(IWizard wizard)
			: base(wizard)
		{
			Controls.Add(text);
		}

		protected override void LoadStateInternal(bool reload)
		{
			text.Text = ((DatabaseSynchronizationWizard)Wizard).Summary;
		}
	}
}
