namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// The data comparison's options: the option group's, typed.
	/// </summary>
	public class DataComparisonOptions : DataComparisonOptionGroup, IDataComparisonOptions
	{
	}
}
