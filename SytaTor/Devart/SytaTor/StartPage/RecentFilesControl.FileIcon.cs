using System.Drawing;

namespace Devart.SytaTor.StartPage
{
	internal sealed partial class RecentFilesControl
	{
		/// <summary>
		/// The list item of a file, with the icon the system associates with it.
		/// </summary>
		static FileInfo GetFileInfo(string fullPath)
		{
			using (Icon icon = Icon.ExtractAssociatedIcon(fullPath))
				return new FileInfo(fullPath, icon.ToBitmap());
		}
	}
}
