/*
 * Dialog that hosts the pages of a SytaTorWizard and passes its button clicks to the wizard. The
 * wizard drives the form: ShowPage swaps in the current page and enlarges the form when the page
 * needs more room, and SetButtons enables the buttons and sizes the action button to fit its
 * caption. Every click runs the matching wizard method through Run, so an exception goes to
 * ServiceManager.HandleException instead of leaving the click handler. Any close that is not an OK
 * result asks the wizard's CanClose first.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Common.Utils;
using Devart.Shell.Controls;
using Devart.Shell.Wizard;

namespace Devart.SytaTor.Wizards
{
	/// <summary>
	/// The window of a SytaTorWizard: the page's caption and description above it, Back, Next, the
	/// action button and Cancel below.
	/// </summary>
	internal sealed class WizardForm : SizeableDialog
	{
		readonly SytaTorWizard wizard;
		readonly Label lbCaption = new Label();
		readonly Label lbDescription = new Label();
		readonly Panel pnPage = new Panel();
		readonly Button btBack = new Button(), btNext = new Button(), btAction = new Button(), btCancel = new Button();
		WizardPage page;

		public WizardForm(SytaTorWizard wizard, string caption, bool navigation)
		{
			this.wizard = wizard;
			Text = caption;
			Name = "WizardForm";
			ClientSize = new Size(560, 420);
			MinimumSize = new Size(500, 380);
			LayoutInfo = LayoutInfo.Right | LayoutInfo.Down;
			MinimizeBox = MaximizeBox = false;

			Panel header = new Panel { Dock = DockStyle.Top, Height = 56, BackColor = SystemColors.Window };
			lbCaption.SetBounds(12, 8, 520, 18);
			lbCaption.Font = new Font(Font, FontStyle.Bold);
			lbDescription.SetBounds(24, 28, 520, 24);
			lbCaption.Anchor = lbDescription.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
			header.Controls.AddRange(new Control[] { lbCaption, lbDescription });

			Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 44, Width = ClientSize.Width };
			Button[] all = { btBack, btNext, btAction, btCancel };
			for (int i = 0; i < all.Length; i++)
			{
				// Four 80-pixel buttons sit 88 pixels apart, aligned to the right. At the starting
				// width of 560, Back starts at 208, Next at 296, the action button at 384 and
				// Cancel at 472, which leaves an 8-pixel margin after Cancel.
				all[i].SetBounds(ClientSize.Width - 4 * 88 + i * 88, 10, 80, 24);
				all[i].Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
				buttons.Controls.Add(all[i]);
			}
			btBack.Text = "< " + GlossaryRes.BackBtnText;
			btNext.Text = GlossaryRes.NextBtnText + " >";
			btCancel.Text = GlossaryRes.CancelButton;
			// With navigation off, Back and Next are hidden, but SetButtons still moves and
			// enables them.
			btBack.Visible = btNext.Visible = navigation;
			btBack.Click += delegate { Run(wizard.Back); };
			btNext.Click += delegate { Run(wizard.Next); };
			btAction.Click += delegate { Run(wizard.Action); };
			btCancel.Click += delegate { Run(wizard.Abort); };

			pnPage.Dock = DockStyle.Fill;
			pnPage.Padding = new Padding(12);
			// The order of adding matters. WinForms docks the last added control first, so the
			// header takes the top and the buttons take the bottom, then the line sits above the
			// buttons, and pnPage fills what is left.
			Controls.Add(pnPage);
			Controls.Add(new LineControl { Dock = DockStyle.Bottom, Height = 2 });
			Controls.Add(buttons);
			Controls.Add(header);
			// Enter clicks the action button.
			AcceptButton = btAction;
		}

		void Run(Action action)
		{
			try
			{
				action();
			}
			catch (Exception ex)
			{
				ServiceManager.HandleException(wizard, ex);
			}
		}

		public void ShowPage(WizardPage newPage)
		{
			// Unhooking the old page stops its CanContinueChanged from refreshing the buttons
			// after it is removed.
			if (page != null)
				page.CanContinueChanged -= OnCanContinueChanged;
			// The old page is taken off the panel but not disposed here.
			pnPage.Controls.Clear();
			page = newPage;
			// newPage must not be null, since its caption, description and help keyword are read
			// at once.
			lbCaption.Text = page.Caption;
			lbDescription.Text = page.Description;
			HelpKeyword = page.HelpKeyword;
			// The form grows to hold a page of a larger minimum size (the synchronization options).
			Rectangle room = pnPage.DisplayRectangle;
			// The form only grows, and only by the shortfall. For example, a page with a minimum
			// size of 600x300 in a room 520 wide and 320 high grows the client area by 80 in width
			// and 0 in height.
			Size grow = new Size(Math.Max(0, page.MinimumSize.Width - room.Width), Math.Max(0, page.MinimumSize.Height - room.Height));
			if (grow.Width > 0 || grow.Height > 0)
				ClientSize += grow;
			page.Dock = DockStyle.Fill;
			pnPage.Controls.Add(page);
			page.CanContinueChanged += OnCanContinueChanged;
		}

		void OnCanContinueChanged(object sender, EventArgs e)
		{
			// Any change in the current page's CanContinue makes the wizard refresh the button
			// states.
			wizard.UpdateButtons();
		}

		public void SetButtons(bool back, bool next, string actionText, bool action, bool cancel)
		{
			btBack.Enabled = back;
			btNext.Enabled = next;
			btAction.Text = actionText;
			// The action button is as wide as its caption ("Synchronize..."), the navigation buttons
			// placed to its left.
			int width = Math.Max(80, TextRenderer.MeasureText(actionText.Replace("&", string.Empty), btAction.Font).Width + 20);
			// The action button is placed 8 pixels left of Cancel, and Next and Back then follow
			// at the same 88-pixel step.
			btAction.SetBounds(btCancel.Left - 8 - width, btAction.Top, width, btAction.Height);
			btNext.Left = btAction.Left - 88;
			btBack.Left = btNext.Left - 88;
			btAction.Enabled = action;
			btCancel.Enabled = cancel;
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// An OK result closes without asking. Any other close, including the title bar's close
			// box, is cancelled when the wizard's CanClose returns false.
			if (DialogResult != DialogResult.OK && !wizard.CanClose())
				e.Cancel = true;
			base.OnFormClosing(e);
		}
	}
}
