using System.Windows.Forms;

namespace Devart.Shell.Controls
{
	/// <summary>
	/// Base of the pages of the options dialog.
	/// </summary>
	public class BaseOptionsControl : UserControl, IOptionPage
	{
		/// <summary>
		/// The page's layout table, which a page lays its controls in and adds to its controls.
		/// </summary>
		protected TableLayoutPanel tableLayoutPanel = new TableLayoutPanel { Dock = DockStyle.Fill, Name = "tableLayoutPanel" };

		public virtual string HelpKeyword
		{
			get { return null; }
		}

		public virtual void LoadToControls()
		{
		}

		public virtual void ApplyChanges()
		{
		}

		public virtual void DiscardChanges()
		{
		}
	}
}
