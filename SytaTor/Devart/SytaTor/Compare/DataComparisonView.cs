namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// The table list of a data comparison document, as the provider's compare registration
	/// names it.
	/// </summary>
	public class DataComparisonView : DataComparisonControl
	{
	}
}
