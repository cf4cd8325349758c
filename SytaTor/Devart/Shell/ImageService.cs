using System.Drawing;
using System.Windows.Forms;

namespace Devart.Shell
{
	/// <summary>
	/// The product ships no command image strip, so no index has an image and commands show as
	/// text.
	/// </summary>
	internal sealed class ImageService : IImageService
	{
		public Image GetImage(int index)
		{
			return null;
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
