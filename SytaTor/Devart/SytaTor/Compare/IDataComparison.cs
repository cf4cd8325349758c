namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// A comparison of the data of two databases.
	/// </summary>
	public interface IDataComparison : IStorageComparison
	{
		ComparisonResult<DataComparisonObject> Result { get; }
	}
}
