/*
 * Supplies a single resource string, read through a resource manager created on first use with the
 * Culture set here, or the current UI culture when that is null.
 */
using System.Globalization;
using System.Resources;

namespace Devart.SytaTor.Resources
{
	/// <summary>
	/// Strings of the resource "Devart.SytaTor.Resources.StringsRes".
	/// </summary>
	internal static class StringsRes
	{
		static ResourceManager resourceMan;

		internal static CultureInfo Culture { get; set; }

		internal static ResourceManager ResourceManager
		{
			get { return resourceMan ?? (resourceMan = new ResourceManager("Devart.SytaTor.Resources.StringsRes", typeof(StringsRes).Assembly)); }
		}

		internal static string DevartCopyrightFormat => ResourceManager.GetString("DevartCopyrightFormat", Culture);
	}
}
