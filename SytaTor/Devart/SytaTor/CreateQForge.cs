using Devart.Shell;

namespace Devart.SytaTor
{
	/// <summary>
	/// The main window's Database menu, where the connection commands and the database providers
	/// place their items. A provider module may move it into its own menu.
	/// </summary>
	internal static class CreateQForge
	{
		public static void SetupUI()
		{
			ServiceManager.CommandBars.AddCommandBar(CommandBarType.Menu, "CRDatabaseMenu", StudioSR.DatabaseBar_DisplayName, "CRMainMenu", 540, true);
		}

		/// <summary>
		/// The menu has no commands of its own; its items are bound by the services that add them.
		/// </summary>
		public static void RegisterCommandHandlers(ICommandTarget target)
		{
		}
	}
}
