using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Wizard;

namespace Devart.SytaTor.Wizards
{
	/// <summary>
	/// The last page of a wizard: the result of its work (the wizard's "ResultMessage").
	/// </summary>
	public class FinishPage : WizardPage
	{
		readonly Label lbResult = new Label();

		public FinishPage(IWizard wizard)
			: base(wizard)
		{
			lbResult.SetBounds(0, 20, 480, 120);
			lbResult.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
			Controls.Add(lbResult);
		}

		public string ResultMessage
		{
			get { return lbResult.Text; }
		}

		protected override void LoadStateInternal(bool reload)
		{
			lbResult.Text = Wizard.GetProperty("ResultMessage") as string;
		}
	}
}
