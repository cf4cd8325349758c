namespace Devart.Shell
{
	/// <summary>
	/// The images of a product (IProductInfo.GetImage).
	/// </summary>
	public enum ProductImage
	{
		NotificationProductIcon
	}
}
