/*
 * Creates one ResourceManager on first access and looks strings up by name in Culture. A null
 * Culture lets the manager use the current UI culture.
 */
using System.Globalization;
using System.Resources;

namespace Devart.Shell
{
	/// <summary>
	/// Strings of the resource "Devart.Shell.DataReportSR".
	/// </summary>
	internal static class DataReportSR
	{
		static ResourceManager resourceMan;

		internal static CultureInfo Culture { get; set; }

		internal static ResourceManager ResourceManager
		{
			get { return resourceMan ?? (resourceMan = new ResourceManager("Devart.Shell.DataReportSR", typeof(DataReportSR).Assembly)); }
		}

		internal static string CenterInFormMenu => ResourceManager.GetString("CenterInFormMenu", Culture);
		internal static string ToolbarDataReport => ResourceManager.GetString("ToolbarDataReport", Culture);
	}
}
