using System.Windows.Forms;

namespace Devart.Shell.Controls
{
	/// <summary>
	/// Base of the pages of the options dialog.
	/// </summary>
	public class BaseOptionsControl : UserControl, IOptionPage
	{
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
