/*
 * Registers the compare module's commands with the command service: two in the DatabaseCompare
 * group that start a new data comparison, then the comparison document's commands in the
 * DocumentCompare group. Each group's bars are added through SytaTorStudioUI right after that
 * group's commands. Every command is registered under the "Compare" category.
 */
using Devart.Shell;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// The commands of a compare module: New Data Comparison in the "DatabaseCompare" group, as
	/// the start page, the startup action and the studio's tool and menu commands
	/// (DataComparisonTool, MenuCompare) invoke it; the comparison document's commands in the
	/// "DocumentCompare" group, on the bars of SytaTorStudioUI.AddComparingBars (the active
	/// comparison document handles them).
	/// </summary>
	public static class CompareUI
	{
		/// <summary>
		/// The group names are passed as the group argument of every AddCommand call below, which
		/// splits the commands into the two sets.
		/// </summary>
		public const string CommandGroup = "DatabaseCompare";
		public const string DocumentCommandGroup = "DocumentCompare";

		public static void SetupUI(CompareUIConsts consts)
		{
			ICommandService commands = ServiceManager.Commands;
			// Two commands with the same text, tooltip and number start a new data comparison, one
			// under each name.
			commands.AddCommand("DataComparison", CommandGroup, "Compare", CompareSR.NewDataComparison, CompareSR.NewDataComparison, 2100, CommandBehaviour.DefaultCommand);
			commands.AddCommand("DataComparisonMenu", CommandGroup, "Compare", CompareSR.NewDataComparison, CompareSR.NewDataComparison, 2100, CommandBehaviour.DefaultCommand);
			// Called once the DatabaseCompare commands exist and before the document commands are
			// added.
			SytaTorStudioUI.AddCompareBars();

			// From here on, every command belongs to DocumentCompare: change, refresh, stop,
			// report, synchronize and filter.
			commands.AddCommand("ChangeComparison", DocumentCommandGroup, "Compare", CompareSR.ChangeComparisonCmdText, CompareSR.ChangeComparisonCmdToolTip, 2102, CommandBehaviour.DefaultCommand);
			commands.AddCommand("Refresh", DocumentCommandGroup, "Compare", CompareSR.RefreshCmdText, CompareSR.RefreshCmdToolTip, 53, CommandBehaviour.DefaultCommand);
			commands.AddCommand("StopComparison", DocumentCommandGroup, "Compare", CompareSR.StopExecutionCmdText, CompareSR.StopExecutionCmdToolTip, 54, CommandBehaviour.DefaultCommand);
			commands.AddCommand("GenerateComparisonReport", DocumentCommandGroup, "Compare", CompareSR.GenerateComparisonReportCmdText, CompareSR.GenerateComparisonReportCmdTooltip, -1, CommandBehaviour.DefaultCommand);
			commands.AddCommand("Synchronize", DocumentCommandGroup, "Compare", CompareSR.SynchronizeCmdText, CompareSR.SynchronizeCmdToolTip, 2111, CommandBehaviour.DefaultCommand);
			// ComparisonFilter is a plain command. The filter variants that follow are checkable,
			// so each can show a checked state.
			commands.AddCommand("ComparisonFilter", DocumentCommandGroup, "Compare", CompareSR.FilterCmdText, CompareSR.FilterCmdToolTip, 2000, CommandBehaviour.DefaultCommand);
			commands.AddCommand("ComparisonFilterAll", DocumentCommandGroup, "Compare", CompareSR.FilterAllCmdText, CompareSR.FilterAllCmdToolTip, 2001, CommandBehaviour.CheckableCommand);
			commands.AddCommand("ComparisonFilterDifferent", DocumentCommandGroup, "Compare", CompareSR.FilterDifferentCmdText, CompareSR.FilterDifferentCmdToolTip, 2002, CommandBehaviour.CheckableCommand);
			commands.AddCommand("ComparisonFilterEqual", DocumentCommandGroup, "Compare", CompareSR.FilterEqualCmdText, CompareSR.FilterEqualCmdToolTip, 2003, CommandBehaviour.CheckableCommand);
			commands.AddCommand("ComparisonFilterValid", DocumentCommandGroup, "Compare", CompareSR.FilterValidCmdText, CompareSR.FilterValidCmdToolTip, -1, CommandBehaviour.CheckableCommand);
			commands.AddCommand("ComparisonFilterInValid", DocumentCommandGroup, "Compare", CompareSR.FilterInvalidCmdText, CompareSR.FilterInvalidCmdToolTip, -1, CommandBehaviour.CheckableCommand);
			commands.AddCommand("ComparisonFilterSelected", DocumentCommandGroup, "Compare", CompareSR.FilterSelectedCmdText, CompareSR.FilterSelectedCmdToolTip, 2009, CommandBehaviour.CheckableCommand);
			commands.AddCommand("ComparisonFilterUnSelected", DocumentCommandGroup, "Compare", CompareSR.FilterUnSelectedCmdText, CompareSR.FilterUnSelectedCmdToolTip, 2010, CommandBehaviour.CheckableCommand);
			// Called only after all the document commands have been registered.
			SytaTorStudioUI.AddComparingBars();
		}
	}
}
