/*
 * Builds a small fixed dialog that reports the evaluation days left or the expiry, with a link to
 * the product's order page and a close button. Show creates the dialog and shows it modally.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Devart.Shell
{
	/// <summary>
	/// Tells the user how the evaluation stands and offers the order page.
	/// </summary>
	public class TrialForm : Form
	{
		TrialForm(IProductInfo productInfo, int daysLeft)
		{
			Text = productInfo.ProductName;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterScreen;
			MinimizeBox = MaximizeBox = false;
			ClientSize = new Size(420, 130);
			Label message = new Label
			{
				Bounds = new Rectangle(12, 12, 396, 60),
				Text = daysLeft > 0
					? string.Format(SR.EvaluationDaysLeft, productInfo.ProductName, daysLeft)
					: string.Format(SR.EvaluationExpired, productInfo.ProductName)
			};
			LinkLabel order = new LinkLabel { Bounds = new Rectangle(12, 80, 250, 20), Text = SR.OrderLinkText };
			order.LinkClicked += delegate { Common.Utils.MiscUtils.OpenLinkNewWindow(productInfo.GetString(ProductInfoString.OrderUrl)); };
			Button close = new Button { Bounds = new Rectangle(320, 92, 88, 26), Text = SR.CloseButtonText, DialogResult = DialogResult.Cancel };
			Controls.AddRange(new Control[] { message, order, close });
			// The one button is both accept and cancel, so Enter and Esc both close the dialog.
			AcceptButton = CancelButton = close;
		}

		public static void Show(IProductInfo productInfo, int context, int daysLeft)
		{
			using (TrialForm form = new TrialForm(productInfo, daysLeft))
				form.ShowDialog(ServiceManager.Windows == null ? null : ServiceManager.Windows.DialogOwner);
		}
	}
}
