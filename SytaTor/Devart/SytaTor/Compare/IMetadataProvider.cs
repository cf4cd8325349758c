namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// One side of a comparison: what it is called, what kind of storage it is and whether it can
	/// be read.
	/// </summary>
	public interface IMetadataProvider
	{
		string Name { get; }

		StorageTypes Type { get; }

		bool IsValid { get; }

		IServerInformation ServerInformation { get; }
	}
}
