/*
 * Enumerations for the kinds of command bars, the controls placed on them, and how a bar item is
 * shown.
 */
namespace Devart.Shell
{
	public enum CommandBarType
	{
		Menu,
		Popup,
		Toolbar,
		Dock,
		DockingBar,
		ToolStrip
	}

	public enum CommandBarControlType
	{
		Button,
		Command,
		ButtonControl,
		ComboBoxControl,
		DropDown,
		DropDownButton,
		DropDownCombo,
		DropDownList,
		EditableCombo,
		EditableComboText,
		InsertedMergableBarGroup,
		Menu,
		SplitButton
	}

	/// <summary>
	/// The flags combine; for example, BeginGroup | ShowText is 5.
	/// </summary>
	[System.Flags]
	public enum CommandBarItemFlags
	{
		None = 0,
		BeginGroup = 1,
		Default = 2,
		ShowText = 4
	}
}
