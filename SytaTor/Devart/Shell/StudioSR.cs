using System.Globalization;
using System.Resources;

namespace Devart.Shell
{
	/// <summary>
	/// Strings of the resource "Devart.Shell.StudioSR".
	/// </summary>
	internal static class StudioSR
	{
		static ResourceManager resourceMan;

		internal static CultureInfo Culture { get; set; }

		internal static ResourceManager ResourceManager
		{
			get { return resourceMan ?? (resourceMan = new ResourceManager("Devart.Shell.StudioSR", typeof(StudioSR).Assembly)); }
		}

		internal static string ConnectionRequired => ResourceManager.GetString("ConnectionRequired", Culture);
		internal static string DataComparisonToolCmdText => ResourceManager.GetString("DataComparisonToolCmdText", Culture);
		internal static string DataComparisonToolCmdTooltip => ResourceManager.GetString("DataComparisonToolCmdTooltip", Culture);
		internal static string NewObjectCmdText => ResourceManager.GetString("NewObjectCmdText", Culture);
		internal static string NewObjectCmdToolTip => ResourceManager.GetString("NewObjectCmdToolTip", Culture);
		internal static string NewSqlEditorToolCmdText => ResourceManager.GetString("NewSqlEditorToolCmdText", Culture);
		internal static string NewSqlEditorToolCmdTooltip => ResourceManager.GetString("NewSqlEditorToolCmdTooltip", Culture);
	}
}
