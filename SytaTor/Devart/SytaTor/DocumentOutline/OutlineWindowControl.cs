using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Controls;

namespace Devart.SytaTor.DocumentOutline
{
	/// <summary>
	/// The Document Outline tool window: it names the active document when that document has an
	/// outline.
	/// </summary>
	internal sealed class OutlineWindowControl : ToolWindowControl
	{
		readonly Label label = new Label { Dock = DockStyle.Fill };

		public OutlineWindowControl()
		{
			Text = "Document Outline";
			Controls.Add(label);
			VisibleChanged += delegate
			{
				IDocumentWindow window = ServiceManager.Windows.ActiveWindow as IDocumentWindow;
				label.Text = window != null && window.Document is IOutlinedDocument ? window.Caption : string.Empty;
			};
		}
	}
}
