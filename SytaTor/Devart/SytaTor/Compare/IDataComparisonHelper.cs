namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// Reads a compared table's result: whether it is identical, and how many rows a
	/// synchronization with the comparison's options changes.
	/// </summary>
	public interface IDataComparisonHelper
	{
		bool IsIdentical(DataComparisonObject comparisonObject);

		long CountRowsToSynchronize(DataComparisonObject comparisonObject, Devart.Shell.IOptionGroup comparisonOptions);
	}
}
