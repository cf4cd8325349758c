namespace Devart.Shell
{
	/// <summary>
	/// Ids of the shell's command images (IImageService.GetImageIndex).
	/// </summary>
	public static class CommonBitmaps
	{
		public const int MapSchemas = 2120;
	}
}
