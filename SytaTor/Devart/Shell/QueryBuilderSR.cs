/*
 * Gives typed access to the query builder resource string, looked up by key on each read with the
 * settable Culture; null means the current UI culture.
 */
using System.Globalization;
using System.Resources;

namespace Devart.Shell
{
	/// <summary>
	/// Strings of the resource "Devart.Shell.QueryBuilderSR".
	/// </summary>
	internal static class QueryBuilderSR
	{
		static ResourceManager resourceMan;

		internal static CultureInfo Culture { get; set; }

		internal static ResourceManager ResourceManager
		{
			get { return resourceMan ?? (resourceMan = new ResourceManager("Devart.Shell.QueryBuilderSR", typeof(QueryBuilderSR).Assembly)); }
		}

		internal static string QueryMenu => ResourceManager.GetString("QueryMenu", Culture);
	}
}
