using System;
using System.Diagnostics;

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
				Process.Start(productInfo.GetString(ProductInfoString.UpdateURL));
			}
			catch (Exception ex)
			{
				ServiceManager.Messages.ShowError(null, ex.Message);
			}
			finally
			{
				CheckUpdatesStarted = false;
			}
		}
	}
}
