/*
 * Gives typed access to the studio strings: command texts and tooltips, start page labels,
 * revision terms and recent-files messages. Each property passes its own name as the key on every
 * read, so a change of Culture affects all later reads and a missing key yields null.
 */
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

		/// <summary>
		/// Null means the resource manager falls back to the current UI culture.
		/// </summary>
		internal static CultureInfo Culture { get; set; }

		internal static ResourceManager ResourceManager
		{
			// Built on the first read from the assembly holding this class and reused after that.
			// Racing first reads may each build one, with the same result.
			get { return resourceMan ?? (resourceMan = new ResourceManager("Devart.Shell.StudioSR", typeof(StudioSR).Assembly)); }
		}

		internal static string ConnectionRequired => ResourceManager.GetString("ConnectionRequired", Culture);
		/// <summary>
		/// Command strings come as a Text key and a Tooltip or ToolTip key. The casing differs
		/// between keys and must match the resource exactly, since lookups are case-sensitive by
		/// default.
		/// </summary>
		internal static string DataComparisonToolCmdText => ResourceManager.GetString("DataComparisonToolCmdText", Culture);
		internal static string DataComparisonToolCmdTooltip => ResourceManager.GetString("DataComparisonToolCmdTooltip", Culture);
		internal static string NewObjectCmdText => ResourceManager.GetString("NewObjectCmdText", Culture);
		internal static string NewObjectCmdToolTip => ResourceManager.GetString("NewObjectCmdToolTip", Culture);
		internal static string NewSqlEditorToolCmdText => ResourceManager.GetString("NewSqlEditorToolCmdText", Culture);
		internal static string NewSqlEditorToolCmdTooltip => ResourceManager.GetString("NewSqlEditorToolCmdTooltip", Culture);
		/// <summary>
		/// The key here ends in "2" and is looked up exactly as written.
		/// </summary>
		internal static string NewSqlEditorCmdText2 => ResourceManager.GetString("NewSqlEditorCmdText2", Culture);
		internal static string NewSqlEditorCmdToolTip => ResourceManager.GetString("NewSqlEditorCmdToolTip", Culture);
		internal static string NewQueryBuilderToolCmdTooltip => ResourceManager.GetString("NewQueryBuilderToolCmdTooltip", Culture);
		internal static string Standard => ResourceManager.GetString("Standard", Culture);
		internal static string Database => ResourceManager.GetString("Database", Culture);
		internal static string LastModified => ResourceManager.GetString("LastModified", Culture);
		internal static string LatestRevision => ResourceManager.GetString("LatestRevision", Culture);
		internal static string LocalCopy => ResourceManager.GetString("LocalCopy", Culture);
		internal static string Points => ResourceManager.GetString("Points", Culture);
		/// <summary>
		/// The RecentFilesControl_ keys come in pairs, a short text and a longer Description text,
		/// each read on its own.
		/// </summary>
		internal static string RecentFilesControl_NoRecentFiles => ResourceManager.GetString("RecentFilesControl_NoRecentFiles", Culture);
		internal static string RecentFilesControl_NoRecentFilesDescription => ResourceManager.GetString("RecentFilesControl_NoRecentFilesDescription", Culture);
		internal static string RecentFilesControl_NoRecentProjects => ResourceManager.GetString("RecentFilesControl_NoRecentProjects", Culture);
		internal static string RecentFilesControl_NoRecentProjectsDescription => ResourceManager.GetString("RecentFilesControl_NoRecentProjectsDescription", Culture);
		internal static string Server => ResourceManager.GetString("Server", Culture);
		internal static string SpecifiedRevision => ResourceManager.GetString("SpecifiedRevision", Culture);
		internal static string NameCurrentRevision => ResourceManager.GetString("NameCurrentRevision", Culture);
		internal static string StartPageLocalCopy => ResourceManager.GetString("StartPageLocalCopy", Culture);
		internal static string StartPageBackup => ResourceManager.GetString("StartPageBackup", Culture);
		internal static string StartPageCreateSql => ResourceManager.GetString("StartPageCreateSql", Culture);
		internal static string StartPageDevart => ResourceManager.GetString("StartPageDevart", Culture);
		internal static string StartPageForum => ResourceManager.GetString("StartPageForum", Culture);
		internal static string StartPageLoadLastProject => ResourceManager.GetString("StartPageLoadLastProject", Culture);
		internal static string StartPageProductHome => ResourceManager.GetString("StartPageProductHome", Culture);
		internal static string StartPageRevision => ResourceManager.GetString("StartPageRevision", Culture);
		internal static string StartPageShowDataComparisonWizard => ResourceManager.GetString("StartPageShowDataComparisonWizard", Culture);
		internal static string StartPageShowEmpty => ResourceManager.GetString("StartPageShowEmpty", Culture);
		internal static string StartPageShowStartPage => ResourceManager.GetString("StartPageShowStartPage", Culture);
		internal static string StartPageSnapshot => ResourceManager.GetString("StartPageSnapshot", Culture);
		internal static string StartPageSupport => ResourceManager.GetString("StartPageSupport", Culture);
		internal static string WorkspaceControl_NewSqlDocument => ResourceManager.GetString("WorkspaceControl_NewSqlDocument", Culture);
		internal static string StartPageCaption => ResourceManager.GetString("StartPageCaption", Culture);
		internal static string StartPageWorkspace => ResourceManager.GetString("StartPageWorkspace", Culture);
		internal static string StartPageResources => ResourceManager.GetString("StartPageResources", Culture);
		internal static string StartPageDocumentation => ResourceManager.GetString("StartPageDocumentation", Culture);
		internal static string StartPageRecentFiles => ResourceManager.GetString("StartPageRecentFiles", Culture);
		internal static string StartPageRecentComparisons => ResourceManager.GetString("StartPageRecentComparisons", Culture);
		internal static string DatabaseBar_DisplayName => ResourceManager.GetString("DatabaseBar_DisplayName", Culture);
	}
}
