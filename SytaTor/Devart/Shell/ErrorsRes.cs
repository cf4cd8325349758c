/*
 * Gives typed access to one string resource, read through a resource manager created on first use
 * and a Culture that callers may set.
 */
using System.Globalization;
using System.Resources;

namespace Devart.Shell
{
	/// <summary>
	/// Strings of the resource "Devart.Shell.ErrorsRes".
	/// </summary>
	internal static class ErrorsRes
	{
		static ResourceManager resourceMan;

		internal static CultureInfo Culture { get; set; }

		internal static ResourceManager ResourceManager
		{
			get { return resourceMan ?? (resourceMan = new ResourceManager("Devart.Shell.ErrorsRes", typeof(ErrorsRes).Assembly)); }
		}

		internal static string AppStartupFailed => ResourceManager.GetString("AppStartupFailed", Culture);
	}
}
