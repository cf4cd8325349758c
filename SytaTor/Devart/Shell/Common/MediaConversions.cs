/*
 * Extension methods that convert System.Drawing values to WPF ones. Colours copy all four
 * channels. Bitmaps go through an in-memory PNG into a frozen BitmapImage.
 */
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Devart.Shell.Common
{
	/// <summary>
	/// Windows Forms colours and bitmaps as their WPF counterparts.
	/// </summary>
	public static class MediaConversions
	{
		public static Color ToMediaColor(this System.Drawing.Color color)
		{
			return Color.FromArgb(color.A, color.R, color.G, color.B);
		}

		public static ImageSource ToMediaBitmap(this System.Drawing.Bitmap bitmap)
		{
			MemoryStream stream = new MemoryStream();
			bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
			stream.Position = 0;
			BitmapImage image = new BitmapImage();
			image.BeginInit();
			// OnLoad decodes the whole stream during EndInit, so the image no longer reads from
			// the stream afterwards. Freeze then lets it be used from other threads.
			image.CacheOption = BitmapCacheOption.OnLoad;
			image.StreamSource = stream;
			image.EndInit();
			image.Freeze();
			return image;
		}
	}
}
