using Devart.Shell;
using Devart.SytaTor.Compare.Wizards;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// Binds a compare module's commands: New Data Comparison runs the provider's comparison
	/// wizard; it is enabled once the module's container has one.
	/// </summary>
	public class CompareModuleCommandHandlers
	{
		private readonly CompareModule module;

		public CompareModuleCommandHandlers(CompareModule module, CompareUIConsts consts)
		{
			this.module = module;
			foreach (string name in new[] { "DataComparison", "DataComparisonMenu" })
				module.RegisterCommandHandlers(name, CompareUI.CommandGroup, NewComparison_Invoke, NewComparison_Update);
		}

		void NewComparison_Update(ICommand command, ref CommandStatus status, object instance)
		{
			command.Visible = true;
			command.Enabled = module.ComparisonContainer.IsRegistered<IDataComparisonWizard>();
		}

		/// <summary>
		/// Fails while the container has no comparison wizard.
		/// </summary>
		void NewComparison_Invoke(ICommand command, ref CommandStatus status, object instance)
		{
			if (!module.ComparisonContainer.IsRegistered<IDataComparisonWizard>())
				status = CommandStatus.Fail;
			else
				module.ComparisonContainer.Resolve<IDataComparisonWizard>().Execute();
		}
	}
}
