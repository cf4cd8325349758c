// Stand-in for QWhale.Editor (QWhale editor library), written from the program's callers, which
// only import the namespace: a multi-line code editor on the WinForms TextBox.
using System.Drawing;
using System.Windows.Forms;

namespace QWhale.Editor
{
	public class SyntaxEdit : TextBox
	{
		public SyntaxEdit()
		{
			Multiline = true;
			AcceptsTab = true;
			AcceptsReturn = true;
			WordWrap = false;
			ScrollBars = ScrollBars.Both;
			Font = new Font(FontFamily.GenericMonospace, 10f);
		}
	}
}
