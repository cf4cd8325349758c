namespace Devart.SytaTor.Compare.Wizards
{
	/// <summary>
	/// The New Data Comparison wizard of a provider: run, it makes the comparison and opens its
	/// document.
	/// </summary>
	public interface IDataComparisonWizard
	{
		void Execute();
	}
}
