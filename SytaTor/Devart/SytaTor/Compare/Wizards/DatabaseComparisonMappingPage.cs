using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Wizard;
using DevExpress.XtraBars;

namespace Devart.SytaTor.Compare.Wizards
{
	/// <summary>
	/// The mapping page of a comparison wizard: a toolbar (its items on BarManager, its links on
	/// ToolBar) over the list of the objects mapped.
	/// </summary>
	public abstract class DatabaseComparisonMappingPage : WizardPage
	{
		protected readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
		readonly BarManager barManager = new BarManager();
		readonly Bar toolBar = new Bar();

		protected DatabaseComparisonMappingPage(IWizard wizard)
			: base(wizard)
		{
			Controls.Add(grid);
			barManager.AddBar(toolBar);
			barManager.Form = this;
		}

		public BarManager BarManager
		{
			get { return barManager; }
		}

		public Bar ToolBar
		{
			get { return toolBar; }
		}

		/// <summary>
		/// The objects are shown from the source to the target.
		/// </summary>
		public bool SourceToTarget
		{
			get { return true; }
		}

		public virtual void EnableToolBarButton(string buttonName, bool enabled)
		{
			foreach (BarItem item in barManager.Items)
				if (item.Name == buttonName)
					item.Enabled = enabled;
		}

		/// <summary>
		/// Shows the objects the comparison mapped.
		/// </summary>
		public abstract void ShowMapping(DataComparison comparison);
	}
}
