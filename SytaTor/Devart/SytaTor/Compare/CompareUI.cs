using Devart.Shell;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// The commands of a compare module: New Data Comparison in the "DatabaseCompare" group, as
	/// the start page, the startup action and the studio's tool and menu commands
	/// (DataComparisonTool, MenuCompare) invoke it.
	/// </summary>
	public static class CompareUI
	{
		public const string CommandGroup = "DatabaseCompare";

		public static void SetupUI(CompareUIConsts consts)
		{
			ICommandService commands = ServiceManager.Commands;
			commands.AddCommand("DataComparison", CommandGroup, "Compare", CompareSR.NewDataComparison, CompareSR.NewDataComparison, 2100, CommandBehaviour.DefaultCommand);
			commands.AddCommand("DataComparisonMenu", CommandGroup, "Compare", CompareSR.NewDataComparison, CompareSR.NewDataComparison, 2100, CommandBehaviour.DefaultCommand);
			SytaTorStudioUI.AddCompareBars();
		}
	}
}
