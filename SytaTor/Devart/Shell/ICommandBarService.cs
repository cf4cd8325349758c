using System;

namespace Devart.Shell
{
	/// <summary>
	/// Holds the menus, toolbars and popups, and the commands placed on them. A bar or a control
	/// may name a bar that is declared later.
	/// </summary>
	[System.Runtime.InteropServices.Guid("E1DBD3F4-0431-540F-A80A-ABE85EB1C962")]
	public interface ICommandBarService
	{
		void AddCommandBar(CommandBarType type, string name, string caption, string parentBar, int position, bool visible = false, string commandName = null, string commandGroup = null, Guid moduleId = default(Guid));

		void AddBarControl(CommandBarControlType type, string commandName, string commandGroup, string barName, int position, string popupBar = null, CommandBarItemFlags flags = CommandBarItemFlags.None);

		void AddBarControl(CommandBarControlType type, string commandName, string commandGroup, string barName, int position, CommandBarItemFlags flags);

		void AddBarComboBox(CommandBarControlType type, string commandName, string commandGroup, string barName, int position, int width, bool beginGroup);

		/// <summary>
		/// The context menu of items of the type (and of types derived from it).
		/// </summary>
		void RegisterPopupProvider(Type itemType, IPopupProvider provider);

		IPopupProvider GetPopupProvider(Type itemType);

		/// <summary>
		/// The UI context's id under its name (as IUIContextsService does).
		/// </summary>
		void RegisterUIContext(string name, Guid id);

		void SetCommandBarAutoVisibility(string barName, string context);
	}
}
