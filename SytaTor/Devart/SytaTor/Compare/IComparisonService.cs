namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// A provider's comparisons.
	/// </summary>
	public interface IComparisonService
	{
		IDataComparison CreateDataComparison();
	}
}
