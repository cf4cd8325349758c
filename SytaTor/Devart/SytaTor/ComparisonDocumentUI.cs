/*
 * Registers the comparison document's commands and then builds the bars that show them: a docking
 * toolbar, a main-menu entry, a filter drop-down popup, and a document popup with Filter and Group
 * By submenus. SetupUI does all of this in one pass and keeps no state of its own. Each bar
 * control refers back to a command by the name and category registered at the top of the method.
 * The command registrations and the control lists must therefore be changed together.
 */
namespace Devart.SytaTor
{
	using System;
	using System.Windows.Forms;
	using System.Xml.Serialization;
	using Devart.Shell;
	using Devart.Shell.Controls;
	using Devart.Shell.Studio;
	using Devart.Shell.Utils;

	/// <summary>
	/// Registers the commands and command bars of the comparison document.
	/// </summary>
	public sealed class ComparisonDocumentUI
	{
		/// <summary>
		/// Runs in a fixed order: commands, then the UI context, then the bars, then the controls
		/// placed in them. This order keeps every command and bar registered before a later call
		/// names it.
		/// </summary>
		public static void SetupUI()
		{
			//Initialize Shell object
			IdeType ideType = ServiceManager.Shell.IdeType;
		
			//Initialize services
			ICommandService commands = ServiceManager.Commands;
			ICommandBarService commandbars = ServiceManager.CommandBars;

			//Register commands - setup category, text, tooltip and image index
			commands.AddCommand("Refresh", "Document", "Compare", CompareSR.RefreshCmdText, CompareSR.RefreshCmdToolTip, 53, CommandBehaviour.DefaultCommand);
			// Every command uses category "Document" and "Compare" as its third argument. The
			// AddBarControl calls below look commands up by that name and category pair, so
			// renaming a command means renaming it in every AddBarControl call that uses it.
			commands.AddCommand("ChangeComparison", "Document", "Compare", CompareSR.ChangeComparisonCmdText, CompareSR.ChangeComparisonCmdToolTip, 2102, CommandBehaviour.DefaultCommand);
			commands.AddCommand("Synchronize", "Document", "Compare", CompareSR.SynchronizeCmdText, CompareSR.SynchronizeCmdToolTip, 2111, CommandBehaviour.DefaultCommand);
			commands.AddCommand("StopComparison", "Document", "Compare", CompareSR.StopExecutionCmdText, CompareSR.StopExecutionCmdToolTip, 54, CommandBehaviour.DefaultCommand);
			commands.AddCommand("ExcludeSelected", "Document", "Compare", CompareSR.ExcludeSelectedCmdText, CompareSR.ExcludeSelectedCmdToolTip, 2115, CommandBehaviour.DefaultCommand);
			commands.AddCommand("IncludeSelected", "Document", "Compare", CompareSR.IncludeSelectedCmdText, CompareSR.IncludeSelectedCmdToolTip, 2114, CommandBehaviour.DefaultCommand);
			// Group By is only a submenu caption, as Filter is; its items carry the actions.
			commands.AddCommand("ComparisonGroupBy", "Document", "Compare", CompareSR.ComparisonGroupByCmdText, CompareSR.ComparisonGroupByCmdToolTip, 2116, CommandBehaviour.DefaultCommand);
			commands.AddCommand("ComparisonGroupByType", "Document", "Compare", CompareSR.GroupByObjectTypeCmdText, CompareSR.GroupByObjectTypeCmdToolTip, -1, CommandBehaviour.CheckableCommand);
			commands.AddCommand("ComparisonGroupByOperation", "Document", "Compare", CompareSR.GroupByOperationCmdText, CompareSR.GroupByOperationCmdToolTip, -1, CommandBehaviour.DefaultCommand);
			commands.AddCommand("ComparisonFilter", "Document", "Compare", CompareSR.FilterCmdText, CompareSR.FilterCmdToolTip, 2000, CommandBehaviour.DefaultCommand);
			// Filter behaviours are set per item. All is CheckableCommand, Different and Equal are
			// AutoToggleCommand, Conflict is registered as DisabledCommand, and Valid, InValid,
			// Selected and UnSelected are DefaultCommand.
			commands.AddCommand("ComparisonFilterAll", "Document", "Compare", CompareSR.FilterAllCmdText, CompareSR.FilterAllCmdToolTip, 2001, CommandBehaviour.CheckableCommand);
			commands.AddCommand("ComparisonFilterDifferent", "Document", "Compare", CompareSR.FilterDifferentCmdText, CompareSR.FilterDifferentCmdToolTip, 2002, CommandBehaviour.AutoToggleCommand);
			commands.AddCommand("ComparisonFilterEqual", "Document", "Compare", CompareSR.FilterEqualCmdText, CompareSR.FilterEqualCmdToolTip, 2003, CommandBehaviour.AutoToggleCommand);
			commands.AddCommand("ComparisonFilterConflict", "Document", "Compare", CompareSR.FilterConflictCmdText, CompareSR.FilterConflictCmdToolTip, 2006, CommandBehaviour.DisabledCommand);
			commands.AddCommand("ComparisonFilterValid", "Document", "Compare", CompareSR.FilterValidCmdText, CompareSR.FilterValidCmdToolTip, -1, CommandBehaviour.DefaultCommand);
			commands.AddCommand("ComparisonFilterInValid", "Document", "Compare", CompareSR.FilterInvalidCmdText, CompareSR.FilterInvalidCmdToolTip, -1, CommandBehaviour.DefaultCommand);
			commands.AddCommand("ComparisonFilterSelected", "Document", "Compare", CompareSR.FilterSelectedCmdText, CompareSR.FilterSelectedCmdToolTip, 2009, CommandBehaviour.DefaultCommand);
			commands.AddCommand("ComparisonFilterUnSelected", "Document", "Compare", CompareSR.FilterUnSelectedCmdText, CompareSR.FilterUnSelectedCmdToolTip, 2010, CommandBehaviour.DefaultCommand);



			// Only the Compare toolbar and the MenuCompare menu are tied to the "Compare" context
			// below. SetCommandBarAutoVisibility takes the bar name first and the context name
			// second. The popup bars are not tied to this context.
			commandbars.RegisterUIContext("Compare", ComparisonUIContext.IsComparisonContext);
			commandbars.SetCommandBarAutoVisibility("Compare", "Compare");
			commandbars.SetCommandBarAutoVisibility("MenuCompare", "Compare");

			// Parent for the main-menu entry. The fourth AddCommandBar argument names the parent
			// bar, just as MenuCompareFilter below is nested under MenuCompare.
			string menuClassName = "CRMainMenu";

			// All bars are created before any control is placed in them. PopupToolbarFilter has no
			// parent; it is attached further down as the drop-down of the ComparisonFilter toolbar
			// button.
			commandbars.AddCommandBar(CommandBarType.DockingBar, "Compare", Devart.Shell.GlossaryRes.Comparison, null, 150, false, null, null, Guid.Empty);
			commandbars.AddCommandBar(CommandBarType.Popup, "PopupToolbarFilter", CompareSR.FilterCmdText, null, -1, true, null, null, Guid.Empty );
			commandbars.AddCommandBar(CommandBarType.Menu, "MenuCompare", CompareSR.ComparisonDocumentMenu, menuClassName, 550, false, null, null, Guid.Empty );
			// This submenu and the two popup submenus below take their caption from the
			// ComparisonFilter or ComparisonGroupBy command, passed with category "Document".
			commandbars.AddCommandBar(CommandBarType.Menu, "MenuCompareFilter", CompareSR.FilterCmdText, "MenuCompare", 520, true, "ComparisonFilter", "Document", Guid.Empty);
			// This popup is declared before its two submenus, which name it as their parent.
			commandbars.AddCommandBar(CommandBarType.Popup, "PopupDocumentComparison", CompareSR.ComparisonDocumentMenu, null, -1, false, null, null, Guid.Empty);
			commandbars.AddCommandBar(CommandBarType.Menu, "MenuPopupCompareFilter", CompareSR.FilterCmdText, "PopupDocumentComparison", 510, true, "ComparisonFilter", "Document", Guid.Empty);
			commandbars.AddCommandBar(CommandBarType.Menu, "MenuPopupCompareGroupBy", CompareSR.ComparisonGroupByCmdText, "PopupDocumentComparison", 520, true, "ComparisonGroupBy", "Document", Guid.Empty);

			// Controls for the Compare docking bar: four buttons, plus ComparisonFilter as a
			// DropDownButton. Its last argument names PopupToolbarFilter as the list it opens;
			// plain buttons pass null there.
			commandbars.AddBarControl(CommandBarControlType.Button, "ChangeComparison", "Document", "Compare", 510 , null);
			commandbars.AddBarControl(CommandBarControlType.Button, "Refresh", "Document", "Compare", 530 , null);
			commandbars.AddBarControl(CommandBarControlType.Button, "StopComparison", "Document", "Compare", 550 , null);
			commandbars.AddBarControl(CommandBarControlType.Button, "Synchronize", "Document", "Compare", 1010 , null);
			commandbars.AddBarControl(CommandBarControlType.DropDownButton, "ComparisonFilter", "Document", "Compare", 520, "PopupToolbarFilter" );
			// The same eight filter commands, with the same numbers, are placed in three lists:
			// PopupToolbarFilter here, then MenuCompareFilter and MenuPopupCompareFilter below. A
			// new filter command needs a line in each list to appear in all three.
			commandbars.AddBarControl(CommandBarControlType.Button, "ComparisonFilterAll", "Document", "PopupToolbarFilter", 520 , null);
			commandbars.AddBarControl(CommandBarControlType.Button, "ComparisonFilterDifferent", "Document", "PopupToolbarFilter", 1010 , null);
			commandbars.AddBarControl(CommandBarControlType.Button, "ComparisonFilterEqual", "Document", "PopupToolbarFilter", 1020 , null);
			commandbars.AddBarControl(CommandBarControlType.Button, "ComparisonFilterConflict", "Document", "PopupToolbarFilter", 1070 , null);
			commandbars.AddBarControl(CommandBarControlType.Button, "ComparisonFilterValid", "Document", "PopupToolbarFilter", 3010 , null);
			commandbars.AddBarControl(CommandBarControlType.Button, "ComparisonFilterInValid", "Document", "PopupToolbarFilter", 3020 , null);
			commandbars.AddBarControl(CommandBarControlType.Button, "ComparisonFilterSelected", "Document", "PopupToolbarFilter", 2010 , null);
			commandbars.AddBarControl(CommandBarControlType.Button, "ComparisonFilterUnSelected", "Document", "PopupToolbarFilter", 2020 , null);

			// The main-menu entry repeats the toolbar's four action buttons. Its filter items go
			// into the MenuCompareFilter submenu instead of a drop-down.
			commandbars.AddBarControl(CommandBarControlType.Button, "ChangeComparison", "Document", "MenuCompare", 510 , null);
			commandbars.AddBarControl(CommandBarControlType.Button, "Refresh", "Document", "MenuCompare", 530 , null);
			commandbars.AddBarControl(CommandBarControlType.Button, "StopComparison", "Document", "MenuCompare", 540 , null);
			commandbars.AddBarControl(CommandBarControlType.Button, "Synchronize", "Document", "MenuCompare", 1010 , null);
			commandbars.AddBarControl(CommandBarControlType.Button, "ComparisonFilterAll", "Document", "MenuCompareFilter", 520 , null);
			commandbars.AddBarControl(CommandBarControlType.Button, "ComparisonFilterDifferent", "Document", "MenuCompareFilter", 1010 , null);
			commandbars.AddBarControl(CommandBarControlType.Button, "ComparisonFilterEqual", "Document", "MenuCompareFilter", 1020 , null);
			commandbars.AddBarControl(CommandBarControlType.Button, "ComparisonFilterConflict", "Document", "MenuCompareFilter", 1070 , null);
			commandbars.AddBarControl(CommandBarControlType.Button, "ComparisonFilterValid", "Document", "MenuCompareFilter", 3010 , null);
			commandbars.AddBarControl(CommandBarControlType.Button, "ComparisonFilterInValid", "Document", "MenuCompareFilter", 3020 , null);
			commandbars.AddBarControl(CommandBarControlType.Button, "ComparisonFilterSelected", "Document", "MenuCompareFilter", 2010 , null);
			commandbars.AddBarControl(CommandBarControlType.Button, "ComparisonFilterUnSelected", "Document", "MenuCompareFilter", 2020 , null);

			// The document popup holds Exclude/Include Selected and the source/target edit
			// commands, followed by ChangeComparison and Refresh; its Filter and Group By items
			// come from its submenus.
			commandbars.AddBarControl(CommandBarControlType.Button, "ExcludeSelected", "Document", "PopupDocumentComparison", 1010 , null);
			commandbars.AddBarControl(CommandBarControlType.Button, "IncludeSelected", "Document", "PopupDocumentComparison", 1020 , null);
			commandbars.AddBarControl(CommandBarControlType.Button, "ComparisonEditSourceObject", "Document", "PopupDocumentComparison", 1510 , null);
			commandbars.AddBarControl(CommandBarControlType.Button, "ComparisonEditTargetObject", "Document", "PopupDocumentComparison", 1520 , null);
			commandbars.AddBarControl(CommandBarControlType.Button, "ChangeComparison", "Document", "PopupDocumentComparison", 2010 , null);
			commandbars.AddBarControl(CommandBarControlType.Button, "Refresh", "Document", "PopupDocumentComparison", 2020 , null);

			commandbars.AddBarControl(CommandBarControlType.Button, "ComparisonFilterAll", "Document", "MenuPopupCompareFilter", 520 , null);
			commandbars.AddBarControl(CommandBarControlType.Button, "ComparisonFilterDifferent", "Document", "MenuPopupCompareFilter", 1010 , null);
			commandbars.AddBarControl(CommandBarControlType.Button, "ComparisonFilterEqual", "Document", "MenuPopupCompareFilter", 1020 , null);
			commandbars.AddBarControl(CommandBarControlType.Button, "ComparisonFilterConflict", "Document", "MenuPopupCompareFilter", 1070 , null);
			commandbars.AddBarControl(CommandBarControlType.Button, "ComparisonFilterValid", "Document", "MenuPopupCompareFilter", 3010 , null);
			commandbars.AddBarControl(CommandBarControlType.Button, "ComparisonFilterInValid", "Document", "MenuPopupCompareFilter", 3020 , null);
			commandbars.AddBarControl(CommandBarControlType.Button, "ComparisonFilterSelected", "Document", "MenuPopupCompareFilter", 2010 , null);
			commandbars.AddBarControl(CommandBarControlType.Button, "ComparisonFilterUnSelected", "Document", "MenuPopupCompareFilter", 2020 , null);
			
			// The two grouping commands are placed only in this submenu; no other bar shows them.
			commandbars.AddBarControl(CommandBarControlType.Button, "ComparisonGroupByType", "Document", "MenuPopupCompareGroupBy", 510 , null);
			commandbars.AddBarControl(CommandBarControlType.Button, "ComparisonGroupByOperation", "Document", "MenuPopupCompareGroupBy", 520 , null);			
		}

	}
}
