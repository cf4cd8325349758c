namespace Devart.Shell.Studio
{
	/// <summary>
	/// What a studio shell is created with: its product and the shell features it offers.
	/// </summary>
	public class StudioInitParameters
	{
		public StudioInitParameters(IProductInfo productInfo)
		{
			ProductInfo = productInfo;
			Features = new StudioFeatures();
		}

		public IProductInfo ProductInfo { get; private set; }

		public StudioFeatures Features { get; private set; }
	}
}
