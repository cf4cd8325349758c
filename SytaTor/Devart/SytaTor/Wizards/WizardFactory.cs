using Devart.Shell;

namespace Devart.SytaTor.Wizards
{
	/// <summary>
	/// A provider's wizards: those registered in its container as IWizard under their type name.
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
			return container.IsRegistered<IWizard>(wizardType) ? (IWizard)container.Resolve(typeof(IWizard), wizardType, null) : null;
		}
	}
}
