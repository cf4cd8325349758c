/*
 * Holds the fixed description of one document view, set once by the constructor, plus the hosted
 * control and the visibility flag that callers change later.
 */
using System.Windows.Forms;

namespace Devart.Shell
{
	public class DocumentView : IDocumentView
	{
		public DocumentView(string name, string caption, string persistName, string helpKeyword, int imageId)
		{
			Name = name;
			Caption = caption;
			PersistName = persistName;
			HelpKeyword = helpKeyword;
			ImageId = imageId;
		}

		public string Name { get; private set; }

		public string Caption { get; private set; }

		/// <summary>
		/// The name the view is saved under.
		/// </summary>
		public string PersistName { get; private set; }

		public string HelpKeyword { get; private set; }

		public int ImageId { get; private set; }

		/// <summary>
		/// Only Control and Visible can be changed after construction.
		/// </summary>
		public Control Control { get; set; }

		public bool Visible { get; set; }
	}
}
