using System.Windows.Forms;

namespace Devart.Shell
{
	/// <summary>
	/// A view of a document (its text, its data): the control that shows it in the document's
	/// window.
	/// </summary>
	public interface IDocumentView
	{
		string Name { get; }

		string Caption { get; }

		Control Control { get; }

		bool Visible { get; set; }
	}
}
