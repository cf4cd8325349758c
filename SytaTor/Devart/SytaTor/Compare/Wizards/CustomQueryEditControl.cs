using System.Drawing;
using System.Windows.Forms;

namespace Devart.SytaTor.Compare.Wizards
{
	/// <summary>
	/// Edits the text of a query compared like a table.
	/// </summary>
	public class CustomQueryEditControl : UserControl
	{
		readonly TextBox text = new TextBox { Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Both, WordWrap = false, Font = new Font(FontFamily.GenericMonospace, 9) };

		public CustomQueryEditControl()
		{
			Controls.Add(text);
		}

		public string QueryText
		{
			get { return text.Text; }
			set { text.Text = value; }
		}
	}
}
