using System.Drawing;
using System.Windows.Forms;

namespace Devart.Shell
{
	/// <summary>
	/// The shell's command images by index.
	/// </summary>
	[System.Runtime.InteropServices.Guid("2040B7B4-D937-517F-8BE5-F4CE1CF02815")]
	public interface IImageService
	{
		/// <summary>
		/// The image at the index, or null where there is none.
		/// </summary>
		Image GetImage(int index);

		/// <summary>
		/// The images as a list, for trees and lists.
		/// </summary>
		ImageList ImageList { get; }

		/// <summary>
		/// The index in ImageList of the command image with the id; -1 when there is none.
		/// </summary>
		int GetImageIndex(int imageId);

		/// <summary>
		/// The XAML markup of the image with the id drawn in the skin colour, or null where there is none.
		/// </summary>
		string GetXaml(int imageId, SkinColors color);
	}
}
