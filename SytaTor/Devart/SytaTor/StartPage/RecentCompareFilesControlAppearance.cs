using Devart.Shell;
using System.Drawing;
using System.Windows.Forms;

namespace Devart.SytaTor.StartPage
{
	#region Appearance settings

	/// <summary>
	/// Appearance settings
	/// </summary>
	internal sealed class RecentCompareFilesControlAppearance : RecentFilesControlAppearance
	{
		/// <summary>
		/// ItemParamName font color
		/// </summary>
		public Color ItemParamNameColor = Color.FromArgb(0, 0, 0);
		/// <summary>
		/// ItemParamValue font color
		/// </summary>
		public Color ItemParamValueColor = Color.FromArgb(88, 88, 88);

        /// <summary>
        /// ItemParamName font
        /// </summary>
        public Font ItemParamNameFont = VisualStyleConstants.FontUI;
	    /// <summary>
		/// ItemParamValue font
		/// </summary>
		public Font ItemParamValueFont = VisualStyleConstants.FontUIBold;
	}
	#endregion
}
