namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// A comparison of the data of two databases.
	/// </summary>
	public interface IDataComparison
	{
		IMetadataProvider SourceProvider { get; set; }

		IMetadataProvider TargetProvider { get; set; }

		ComparisonResult<DataComparisonObject> Result { get; }

		void Compare();
	}
}
