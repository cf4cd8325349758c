/*
 * Edits one parameter's value as multi-line text in a resizable dialog; LoadValue must be called
 * before OK is clicked, since the OK handler writes to the parameter it stored.
 */
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Controls;

namespace Devart.SytaTor
{
	/// <summary>
	/// Edits a parameter's value as text over several lines; OK stores the text (an empty text
	/// stores null).
	/// </summary>
	public class ParamValueEditor : SizeableDialog
	{
		readonly TextBox text = new TextBox { Multiline = true, AcceptsReturn = true, AcceptsTab = true, ScrollBars = ScrollBars.Both, WordWrap = false };
		IDbDataParameter parameter;

		public ParamValueEditor()
		{
			LayoutInfo = Devart.Shell.Common.Utils.LayoutInfo.Right | Devart.Shell.Common.Utils.LayoutInfo.Down;
			ClientSize = new Size(420, 240);
			Button ok = new Button { Text = GlossaryRes.OkButton, DialogResult = DialogResult.OK, Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
			Button cancel = new Button { Text = GlossaryRes.CancelButton, DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
			// Cancel sits 8 pixels from the bottom-right corner, OK 8 pixels left of it, and the
			// text box fills the space above them.
			cancel.Location = new Point(ClientSize.Width - cancel.Width - 8, ClientSize.Height - cancel.Height - 8);
			ok.Location = new Point(cancel.Left - ok.Width - 8, cancel.Top);
			text.Bounds = new Rectangle(8, 8, ClientSize.Width - 16, ok.Top - 16);
			text.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right | AnchorStyles.Bottom;
			Controls.AddRange(new Control[] { text, ok, cancel });
			CancelButton = cancel;
			// Stores a string whatever type the previous value had; an empty box stores null, not
			// DBNull.
			ok.Click += delegate { parameter.Value = text.Text.Length == 0 ? null : text.Text; };
		}

		public void LoadValue(IDbDataParameter parameter)
		{
			this.parameter = parameter;
			Text = parameter.ParameterName;
			// A null value is shown as an empty box.
			text.Text = parameter.Value == null ? string.Empty : parameter.Value.ToString();
		}
	}
}
