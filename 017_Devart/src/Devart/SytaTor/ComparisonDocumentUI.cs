namespace Devart.SytaTor
{
	using System;
	using System.Windows.Forms;
	using System.Xml.Serialization;
	using Devart.Shell;
	using Devart.Shell.Controls;
	using Devart.Shell.Studio;
	using Devart.Shell.Utils;
	using Devart.Shell.Wizard;
	using Devart.Shell.Wizard.Configuration;
	using Devart.Shell.Controls.Scintilla;
	using Devart.Shell.Wizard.Configuration.Actions;
	using Devart.Shell.Wizard.Configuration.Events;
	using Devart.XBars;
	using Devart.Shell.CommonRes;	

	/// <summary>
	/// Registers the commands and command bars of the comparison document.
	/// </summary>
	public sealed class ComparisonDocumentUI
	{
		/// <summary>
		/// Called once while the shell starts; commands are registered before any bar control
		/// refers to them by name and category ("Document").
		/// </summary>
		public static void SetupUI()
		{
			//Initialize Shell object
			IDE ideType = ServiceManager.Shell.IdeType;
		
			//Initialize services
			ICommandService commands = ServiceManager.Commands;
			ICommandBarService commandbars = ServiceManager.CommandBars;

			//Register commands - setup category, text, tooltip and image index
			commands.AddCommand("Refresh", "Document", "Compare", CommonServicesSR.RefreshCmdText, CommonServicesSR.RefreshCmdToolTip, 53, CommandBehaviour.DefaultCommand);
			commands.AddCommand("ChangeComparison", "Document", "Compare", CommonServicesSR.ChangeComparisonCmdText, CommonServicesSR.ChangeComparisonCmdToolTip, 2102, CommandBehaviour.DefaultCommand);
			commands.AddCommand("Synchronize", "Document", "Compare", CommonServicesSR.SynchronizeCmdText, CommonServicesSR.SynchronizeCmdToolTip, 2111, CommandBehaviour.DefaultCommand);
			commands.AddCommand("StopComparison", "Document", "Compare", CommonServicesSR.StopExecutionCmdText, CommonServicesSR.StopExecutionCmdToolTip, 54, CommandBehaviour.DefaultCommand);
			commands.AddCommand("ExcludeSelected", "Document", "Compare", CommonServicesSR.ExcludeSelectedCmdText, CommonServicesSR.ExcludeSelectedCmdToolTip, 2115, CommandBehaviour.DefaultCommand);
			commands.AddCommand("IncludeSelected", "Document", "Compare", CommonServicesSR.IncludeSelectedCmdText, CommonServicesSR.IncludeSelectedCmdToolTip, 2114, CommandBehaviour.DefaultCommand);
			// Group By is only a submenu caption, so it is registered disabled; its items carry
			// the actions.
			commands.AddCommand("ComparisonGroupBy", "Document", "Compare", CommonServicesSR.ComparisonGroupByCmdText, CommonServicesSR.ComparisonGroupByCmdToolTip, 2116, CommandBehaviour.DisabledCommand);
			// An image index of -1 shows the command as text only.
			commands.AddCommand("ComparisonGroupByType", "Document", "Compare", CommonServicesSR.GroupByTypeCmdText, CommonServicesSR.GroupByTypeCmdToolTip, -1, CommandBehaviour.CheckableCommand);
			commands.AddCommand("ComparisonGroupByOperation", "Document", "Compare", CommonServicesSR.GroupByOperationCmdText, CommonServicesSR.GroupByOperationCmdToolTip, -1, CommandBehaviour.DefaultCommand);
			commands.AddCommand("ComparisonFilter", "Document", "Compare", CommonServicesSR.FilterCmdText, CommonServicesSR.FilterCmdToolTip, 2000, CommandBehaviour.DefaultCommand);
			// Checkable and auto-toggle behaviours make the filter items show their on or off
			// state in every bar that hosts them.
			commands.AddCommand("ComparisonFilterAll", "Document", "Compare", CommonServicesSR.FilterAllCmdText, CommonServicesSR.FilterAllCmdToolTip, 2001, CommandBehaviour.CheckableCommand);
			commands.AddCommand("ComparisonFilterDifferent", "Document", "Compare", CommonServicesSR.FilterDifferentCmdText, CommonServicesSR.FilterDifferentCmdToolTip, 2002, CommandBehaviour.AutoToggleCommand);
			commands.AddCommand("ComparisonFilterEqual", "Document", "Compare", CommonServicesSR.FilterEqualCmdText, CommonServicesSR.FilterEqualCmdToolTip, 2003, CommandBehaviour.AutoToggleCommand);
			commands.AddCommand("ComparisonFilterConflict", "Document", "Compare", CommonServicesSR.FilterConflictCmdText, CommonServicesSR.FilterConflictCmdToolTip, 2006, CommandBehaviour.DisabledCommand);
			commands.AddCommand("ComparisonFilterValid", "Document", "Compare", CommonServicesSR.FilterValidCmdText, CommonServicesSR.FilterValidCmdToolTip, -1, CommandBehaviour.DefaultCommand);
			commands.AddCommand("ComparisonFilterInValid", "Document", "Compare", CommonServicesSR.FilterInvalidCmdText, CommonServicesSR.FilterInvalidCmdToolTip, -1, CommandBehaviour.DefaultCommand);
			commands.AddCommand("ComparisonFilterSelected", "Document", "Compare", CommonServicesSR.FilterSelectedCmdText, CommonServicesSR.FilterSelectedCmdToolTip, 2009, CommandBehaviour.DefaultCommand);
			commands.AddCommand("ComparisonFilterUnSelected", "Document", "Compare", CommonServicesSR.FilterUnSelectedCmdText, CommonServicesSR.FilterUnSelectedCmdToolTip, 2010, CommandBehaviour.DefaultCommand);



			// Binds the "Compare" context to its predicate so the bars below are shown only while
			// a comparison view is active.
			commandbars.RegisterUIContext("Compare", ComparisonUIContext.IsComparisonContext);
			// The toolbar and the top-level menu are bound to the same context, so they appear and
			// disappear together.
			commandbars.SetCommandBarAutoVisibility("Compare", "Compare");
			commandbars.SetCommandBarAutoVisibility("MenuCompare", "Compare");

			string menuClassName = "CRMainMenu";

			// The numbers passed to AddCommandBar and AddBarControl are sort positions: items in
			// one bar are ordered by them, and the gaps leave room to insert new items.
			commandbars.AddCommandBar(CommandBarType.DockingBar, "Compare", Devart.Shell.GlossaryRes.Comparison, null, 150, false, null, null, Guid.Empty);
			// The Filter popup is shared: the Filter drop-down button on the toolbar opens it by
			// name.
			commandbars.AddCommandBar(CommandBarType.Popup, "PopupToolbarFilter", CommonServicesSR.FilterCmdText, null, -1, true, null, null, Guid.Empty );
			commandbars.AddCommandBar(CommandBarType.Menu, "MenuCompare", CommonServicesSR.ComparisonDocumentMenu, menuClassName, 550, false, null, null, Guid.Empty );
			// The last three arguments before the Guid name a command and its category; this
			// submenu opens on the ComparisonFilter command.
			commandbars.AddCommandBar(CommandBarType.Menu, "MenuCompareFilter", CommonServicesSR.FilterCmdText, "MenuCompare", 520, true, "ComparisonFilter", "Document", Guid.Empty);
			commandbars.AddCommandBar(CommandBarType.Popup, "PopupDocumentComparison", CommonServicesSR.ComparisonDocumentMenu, null, -1, false, null, null, Guid.Empty);
			commandbars.AddCommandBar(CommandBarType.Menu, "MenuPopupCompareFilter", CommonServicesSR.FilterCmdText, "PopupDocumentComparison", 510, true, "ComparisonFilter", "Document", Guid.Empty);
			commandbars.AddCommandBar(CommandBarType.Menu, "MenuPopupCompareGroupBy", CommonServicesSR.ComparisonGroupByCmdText, "PopupDocumentComparison", 520, true, "ComparisonGroupBy", "Document", Guid.Empty);

			// The Compare toolbar lists change, refresh, stop and synchronize, ordered by
			// position.
			commandbars.AddBarControl(CommandBarControlType.Button, "ChangeComparison", "Document", "Compare", 510 , null);
			commandbars.AddBarControl(CommandBarControlType.Button, "Refresh", "Document", "Compare", 530 , null);
			commandbars.AddBarControl(CommandBarControlType.Button, "StopComparison", "Document", "Compare", 550 , null);
			commandbars.AddBarControl(CommandBarControlType.Button, "Synchronize", "Document", "Compare", 1010 , null);
			// The final argument names the popup this drop-down opens; it has to match the
			// "PopupToolbarFilter" bar added above.
			commandbars.AddBarControl(CommandBarControlType.DropDownButton, "ComparisonFilter", "Document", "Compare", 520, "PopupToolbarFilter" );
			// The filter items are added three times, once each to the toolbar popup, the main
			// menu and the context menu. Keep the three lists in step so they show the same
			// filters in the same order.
			commandbars.AddBarControl(CommandBarControlType.Button, "ComparisonFilterAll", "Document", "PopupToolbarFilter", 520 , null);
			commandbars.AddBarControl(CommandBarControlType.Button, "ComparisonFilterDifferent", "Document", "PopupToolbarFilter", 1010 , null);
			commandbars.AddBarControl(CommandBarControlType.Button, "ComparisonFilterEqual", "Document", "PopupToolbarFilter", 1020 , null);
			commandbars.AddBarControl(CommandBarControlType.Button, "ComparisonFilterConflict", "Document", "PopupToolbarFilter", 1070 , null);
			commandbars.AddBarControl(CommandBarControlType.Button, "ComparisonFilterValid", "Document", "PopupToolbarFilter", 3010 , null);
			commandbars.AddBarControl(CommandBarControlType.Button, "ComparisonFilterInValid", "Document", "PopupToolbarFilter", 3020 , null);
			commandbars.AddBarControl(CommandBarControlType.Button, "ComparisonFilterSelected", "Document", "PopupToolbarFilter", 2010 , null);
			commandbars.AddBarControl(CommandBarControlType.Button, "ComparisonFilterUnSelected", "Document", "PopupToolbarFilter", 2020 , null);

			// The menu repeats the toolbar buttons; its stop item sits at 540 where the toolbar
			// uses 550, and this only affects ordering.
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

			// Context menu for the comparison grid: include and exclude first, then the edit
			// items, then change and refresh.
			commandbars.AddBarControl(CommandBarControlType.Button, "ExcludeSelected", "Document", "PopupDocumentComparison", 1010 , null);
			commandbars.AddBarControl(CommandBarControlType.Button, "IncludeSelected", "Document", "PopupDocumentComparison", 1020 , null);
			// These two edit commands are not registered in this method; they are only placed
			// here.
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
			
			commandbars.AddBarControl(CommandBarControlType.Button, "ComparisonGroupByType", "Document", "MenuPopupCompareGroupBy", 510 , null);
			commandbars.AddBarControl(CommandBarControlType.Button, "ComparisonGroupByOperation", "Document", "MenuPopupCompareGroupBy", 520 , null);			
		}

	}
}
