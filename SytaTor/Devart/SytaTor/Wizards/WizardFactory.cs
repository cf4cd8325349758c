using Devart.Shell;
using Devart.SytaTor.Compare;
using Devart.SytaTor.Compare.Wizards;

namespace Devart.SytaTor.Wizards
{
	/// <summary>
	/// A provider's wizards: those registered in its container as IWizard under their type name,
	/// and the data comparison wizard of its comparison service's container.
	/// </summary>
	public class WizardFactory : IWizardFactory
	{
		protected readonly IIocContainer container;

		public WizardFactory(IIocContainer container)
		{
			this.container = container;
		}

		public virtual IWizard CreateWizard(string wizardType)
		{
			if (container.IsRegistered<IWizard>(wizardType))
				return (IWizard)container.Resolve(typeof(IWizard), wizardType, null);
			if (wizardType == "DataComparisonWizard" && container.IsRegistered<IComparisonService>())
			{
				IIocContainer comparison = ((ComparisonService)container.Resolve<IComparisonService>()).Container;
				if (comparison.IsRegistered<IDataComparisonWizard>())
					return (IWizard)comparison.Resolve<IDataComparisonWizard>();
			}
			return null;
		}
	}
}
