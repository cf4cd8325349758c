namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// A comparison of two storages.
	/// </summary>
	public interface IStorageComparison
	{
		IMetadataProvider SourceProvider { get; set; }

		IMetadataProvider TargetProvider { get; set; }

		void Compare();
	}
}
