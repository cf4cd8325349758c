using System.Drawing;
using System.Windows.Forms;
using Devart.Shell.Common.Utils;

namespace Devart.Shell.Controls
{
	/// <summary>
	/// A dialog the user may resize in the directions its LayoutInfo allows; it never gets smaller
	/// than it was laid out. HelpKeyword names its help topic.
	/// </summary>
	public class SizeableDialog : Form
	{
		public SizeableDialog()
		{
			FormBorderStyle = FormBorderStyle.Sizable;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
		}

		public LayoutInfo LayoutInfo { get; set; }

		public string HelpKeyword { get; set; }

		protected override void OnLoad(System.EventArgs e)
		{
			base.OnLoad(e);
			Size size = Size;
			if (MinimumSize.Width < size.Width || MinimumSize.Height < size.Height)
				MinimumSize = new Size(System.Math.Max(MinimumSize.Width, size.Width), System.Math.Max(MinimumSize.Height, size.Height));
			bool wider = (LayoutInfo & (LayoutInfo.Left | LayoutInfo.Right)) != 0;
			bool taller = (LayoutInfo & LayoutInfo.Down) != 0;
			MaximumSize = new Size(wider ? Screen.FromControl(this).WorkingArea.Width : size.Width, taller ? 0 : size.Height);
		}
	}
}
