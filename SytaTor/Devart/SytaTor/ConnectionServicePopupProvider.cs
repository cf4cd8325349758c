/*
 * The context menu for DataConnectionService registers two SytaTor-group buttons, each bound to
 * its DataConnectionService invoke handler. Initialize ignores its group and prefix arguments.
 */
using Devart.Shell;
using Devart.Shell.Controls;

namespace Devart.SytaTor
{
	/// <summary>
	/// The context menu of the Database Explorer's root: new connection and Connection Manager.
	/// </summary>
	internal class ConnectionServicePopupProvider : PopupProvider
	{
		public ConnectionServicePopupProvider()
			: base(typeof(DataConnectionService), string.Empty, string.Empty)
		{
		}

		protected override void Initialize(string commandGroup, string commandPrefix)
		{
			RegisterCommandInfo("NewConnectionNew", "SytaTor", 410, CommandBarControlType.Button);
			RegisterCommandHandlers("NewConnectionNew", "SytaTor", DataConnectionService.NewConnection_Invoke, null);
			RegisterCommandInfo("ConnectionManager", "SytaTor", 420, CommandBarControlType.Button);
			RegisterCommandHandlers("ConnectionManager", "SytaTor", DataConnectionService.ConnectionManager_Invoke, null);
		}
	}
}
