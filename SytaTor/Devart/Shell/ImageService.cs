using System.Drawing;
using System.Windows.Forms;

namespace Devart.Shell
{
	/// <summary>
	/// The product ships no command image strip: every index has the same blank placeholder (the
	/// parameters editor's move buttons take images 66 and 67), and commands show as text.
	/// </summary>
	internal sealed class ImageService : IImageService
	{
		internal static readonly Image Placeholder = new Bitmap(16, 16);

		public Image GetImage(int index)
		{
			return index < 0 ? null : Placeholder;
		}

		readonly ImageList imageList = new ImageList { ColorDepth = ColorDepth.Depth32Bit };

		public int GetImageIndex(int imageId)
		{
			return -1;
		}

		public string GetXaml(int imageId, SkinColors color)
		{
			return null;
		}

		public ImageList ImageList
		{
			get { return imageList; }
		}
	}
}
