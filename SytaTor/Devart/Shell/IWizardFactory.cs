namespace Devart.Shell
{
	/// <summary>
	/// Makes a provider's wizards by their type name ("ExecuteScriptWizard", "DataComparisonWizard").
	/// </summary>
	public interface IWizardFactory
	{
		/// <summary>
		/// The wizard of that type, or null when the provider has none.
		/// </summary>
		IWizard CreateWizard(string wizardType);
	}
}
