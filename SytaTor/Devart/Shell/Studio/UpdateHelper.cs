namespace Devart.Shell.Studio
{
	/// <summary>
	/// The product's update check: it opens the product's update page.
	/// </summary>
	public static class UpdateHelper
	{
		public static bool CheckUpdatesStarted { get; private set; }

		/// <summary>
		/// Whether the shell of the product (the given one, or the running one) is registered. The
		/// product has no licence key, so only a registered product info says so.
		/// </summary>
		public static bool IsShellRegistered(IProductInfo productInfo)
		{
			StudioShell shell = ServiceManager.Shell as StudioShell;
			return shell != null && shell.IsRegistered;
		}

		public static void CheckUpdates(IProductInfo productInfo)
		{
			CheckUpdatesStarted = true;
			try
			{
				Devart.Shell.Common.Utils.MiscUtils.OpenLinkNewWindow(productInfo.GetString(ProductInfoString.UpdateURL));
			}
			finally
			{
				CheckUpdatesStarted = false;
			}
		}
	}
}
