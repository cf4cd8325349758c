namespace Devart.SytaTor.StartPage
{
	/// <summary>
	/// What changed on a picture box: only its image, or its size with it.
	/// </summary>
	internal enum PictureBoxProperties
	{
		Image,
		Size
	}
}
