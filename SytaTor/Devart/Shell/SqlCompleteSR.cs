/*
 * Gives typed access to a completion bar resource string. The resource manager is created on first
 * read, and each read looks up the key anew using Culture.
 */
using System.Globalization;
using System.Resources;

namespace Devart.Shell
{
	/// <summary>
	/// Strings of the resource "Devart.Shell.SqlCompleteSR".
	/// </summary>
	internal static class SqlCompleteSR
	{
		static ResourceManager resourceMan;

		internal static CultureInfo Culture { get; set; }

		internal static ResourceManager ResourceManager
		{
			get { return resourceMan ?? (resourceMan = new ResourceManager("Devart.Shell.SqlCompleteSR", typeof(SqlCompleteSR).Assembly)); }
		}

		internal static string EditCodeCompletionBar_DisplayName => ResourceManager.GetString("EditCodeCompletionBar_DisplayName", Culture);
	}
}
