using System.Drawing;

namespace Devart.Shell
{
	/// <summary>
	/// The shell's command images by index.
	/// </summary>
	public interface IImageService
	{
		/// <summary>
		/// The image at the index, or null where there is none.
		/// </summary>
		Image GetImage(int index);
	}
}
