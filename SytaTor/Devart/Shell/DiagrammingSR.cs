/*
 * Creates one ResourceManager for the named resource on first access and returns its strings for
 * Culture. When Culture is null, the current UI culture is used.
 */
using System.Globalization;
using System.Resources;

namespace Devart.Shell
{
	/// <summary>
	/// Strings of the resource "Devart.Shell.DiagrammingSR".
	/// </summary>
	internal static class DiagrammingSR
	{
		static ResourceManager resourceMan;

		internal static CultureInfo Culture { get; set; }

		internal static ResourceManager ResourceManager
		{
			get { return resourceMan ?? (resourceMan = new ResourceManager("Devart.Shell.DiagrammingSR", typeof(DiagrammingSR).Assembly)); }
		}

		/// <summary>
		/// Each property looks its string up on every read, so a change to Culture takes effect at
		/// the next access.
		/// </summary>
		internal static string AlignMenu => ResourceManager.GetString("AlignMenu", Culture);
		internal static string HorizontalSpacingMenu => ResourceManager.GetString("HorizontalSpacingMenu", Culture);
		internal static string LayoutMenu => ResourceManager.GetString("LayoutMenu", Culture);
		internal static string OrderMenu => ResourceManager.GetString("OrderMenu", Culture);
		internal static string SameSizeMenu => ResourceManager.GetString("SameSizeMenu", Culture);
		internal static string ToolbarDiagram => ResourceManager.GetString("ToolbarDiagram", Culture);
		internal static string VerticalSpacingMenu => ResourceManager.GetString("VerticalSpacingMenu", Culture);
	}
}
