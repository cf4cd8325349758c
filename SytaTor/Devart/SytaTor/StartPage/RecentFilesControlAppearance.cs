/*
 * Groups the colors, fonts and corner radius used to draw recent-file items, their selection
 * highlight and the delimiters between them, as public fields with preset defaults that callers
 * may overwrite.
 */
namespace Devart.SytaTor.StartPage
{
	using System.Drawing;
	using System.Windows.Forms;
	using Devart.Shell;

	class RecentFilesControlAppearance
	{
		public Color ItemHeaderColor = Color.FromArgb(104, 137, 163);
		public Color ItemDescriptionColor = Color.FromArgb(0, 0, 0);
		public Font ItemHeaderFont = VisualStyleConstants.FontUIBold;
		public Font ItemDescriptionFont = VisualStyleConstants.FontUI;

		public Color SelectionTopColor = Color.FromArgb(238, 242, 251);
		public Color SelectionBottomColor = Color.FromArgb(187, 212, 245);
		public Color SelectionBorderColor = Color.FromArgb(156, 178, 195);
		public float SelectionRectRadius = 4;
		public Color DelimiterColor = Color.FromArgb(156, 178, 195);
	}

}
