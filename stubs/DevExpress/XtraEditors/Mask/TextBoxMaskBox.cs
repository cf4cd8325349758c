// Stand-in for DevExpress.XtraEditors.Mask.TextBoxMaskBox (DevExpress WinForms), written from the
// program's callers: the text box inside a text editor.
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Mask
{
	public class TextBoxMaskBox : TextBox
	{
		/// <summary>The value last shown through SetEditValue.</summary>
		public object EditValue { get; private set; }

		/// <summary>
		/// Shows a value: stores it and puts its display text in the box, unless skipText is set,
		/// which keeps the text the user is typing.
		/// </summary>
		public void SetEditValue(object editValue, string displayText, bool skipText)
		{
			EditValue = editValue;
			if (!skipText && Text != (displayText ?? string.Empty))
				Text = displayText ?? string.Empty;
		}
	}
}
