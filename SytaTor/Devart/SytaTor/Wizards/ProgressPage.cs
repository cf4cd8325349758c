/*
 * Page that shows the progress a SytaTorWizard reports. The constructor subscribes to the wizard's
 * Progress event, OnProgress moves each report onto the UI thread with BeginInvoke, and Dispose
 * unsubscribes. The wizard passed in must be a SytaTorWizard, or the cast throws.
 */
using System;
using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Wizard;
using Devart.Shell.Wizards;

namespace Devart.SytaTor.Wizards
{
	/// <summary>
	/// The page shown while a wizard's work runs: the progress it reports, from its worker thread.
	/// </summary>
	public class ProgressPage : WizardPage
	{
		readonly ProgressBar progressBar = new ProgressBar();
		readonly Label lbText = new Label();

		public ProgressPage(IWizard wizard)
			: base(wizard)
		{
			lbText.SetBounds(0, 20, 480, 20);
			progressBar.SetBounds(0, 44, 480, 22);
			lbText.Anchor = progressBar.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
			Controls.Add(lbText);
			Controls.Add(progressBar);
			((SytaTorWizard)wizard).Progress += OnProgress;
		}

		public int Percent
		{
			get { return progressBar.Value; }
		}

		public string ProgressText
		{
			get { return lbText.Text; }
		}

		void OnProgress(object sender, WizardProgressEventArgs e)
		{
			// Reports that arrive before the window handle exists are dropped, because BeginInvoke
			// needs a handle.
			if (!IsHandleCreated)
				return;
			BeginInvoke(new Action(() =>
			{
				// The percent is clamped to 0..100, the ProgressBar's default range, because a
				// Value outside Minimum..Maximum throws; a report of 130 shows as 100.
				progressBar.Value = Math.Max(0, Math.Min(100, e.Percent));
				lbText.Text = e.Text;
			}));
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				((SytaTorWizard)Wizard).Progress -= OnProgress;
			base.Dispose(disposing);
		}
	}
}
