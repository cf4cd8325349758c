using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Controls;

namespace Devart.SytaTor
{
	/// <summary>
	/// The dialog of a run's parameters: the provider's ParametersControl edits them; OK keeps
	/// the list as edited (added, removed, reordered).
	/// </summary>
	public class ParametersForm : SizeableDialog
	{
		readonly IList parameters;
		readonly ParametersControl control;

		public ParametersForm(IList parameters, ParametersControl control)
		{
			this.parameters = parameters;
			this.control = control;
			Text = control.StoredProcedure ? GlossaryRes.Parameters : GlossaryRes.QueryParameters;
			HelpKeyword = control.HelpKeyword;
			LayoutInfo = Devart.Shell.Common.Utils.LayoutInfo.Right | Devart.Shell.Common.Utils.LayoutInfo.Down;
			ClientSize = new Size(560, 300);
			Button ok = new Button { Name = "btOk", Text = GlossaryRes.OkButton, DialogResult = DialogResult.OK, Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
			Button cancel = new Button { Name = "btCancel", Text = GlossaryRes.CancelButton, DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
			cancel.Location = new Point(ClientSize.Width - cancel.Width - 8, ClientSize.Height - cancel.Height - 8);
			ok.Location = new Point(cancel.Left - ok.Width - 8, cancel.Top);
			control.Bounds = new Rectangle(0, 0, ClientSize.Width, ok.Top - 8);
			control.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right | AnchorStyles.Bottom;
			Controls.AddRange(new Control[] { control, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
			FormClosing += ParametersForm_FormClosing;
			control.Parameters = new ArrayList(parameters);
			control.FillControls();
		}

		/// <summary>
		/// OK closes only with valid values (checked on closing: Mono closes a modal form as soon
		/// as its OK button sets DialogResult, before the button's Click handlers run).
		/// </summary>
		void ParametersForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (DialogResult != DialogResult.OK)
				return;
			if (!control.CheckParametersValid())
			{
				e.Cancel = true;
				return;
			}
			parameters.Clear();
			foreach (object parameter in control.Parameters)
				parameters.Add(parameter);
		}
	}
}
