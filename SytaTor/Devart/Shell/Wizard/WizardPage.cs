using System;
using Devart.Shell.Controls;

namespace Devart.Shell.Wizard
{
	/// <summary>
	/// A page of a wizard, made by the wizard through its (IWizard) constructor. The wizard loads
	/// the page's state from its own when the page is shown (reload: shown before) and saves it back
	/// when the user leaves it; CanContinue tells whether the user may go on.
	/// </summary>
	public class WizardPage : ScalableControl
	{
		bool canContinue = true;

		/// <summary>
		/// For the designer only.
		/// </summary>
		public WizardPage()
		{
		}

		public WizardPage(IWizard wizard)
		{
			Wizard = wizard;
			// The size the pages lay their controls out in; the wizard's window stretches it.
			Size = new System.Drawing.Size(500, 300);
		}

		public IWizard Wizard { get; private set; }

		public string PageId { get; internal set; }

		public string Caption { get; internal set; }

		public string Description { get; internal set; }

		public string HelpKeyword { get; internal set; }

		public bool CanContinue
		{
			get { return canContinue; }
			set
			{
				if (canContinue == value)
					return;
				canContinue = value;
				if (CanContinueChanged != null)
					CanContinueChanged(this, EventArgs.Empty);
			}
		}

		public event EventHandler CanContinueChanged;

		public void LoadState(bool reload)
		{
			LoadStateInternal(reload);
		}

		protected virtual void LoadStateInternal(bool reload)
		{
		}

		public virtual void SaveState()
		{
		}
	}
}
