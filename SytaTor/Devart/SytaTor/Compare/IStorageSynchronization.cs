namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// A synchronization of two storages: it changes the target (or, reversed, the source) to
	/// match the other.
	/// </summary>
	public interface IStorageSynchronization
	{
		IMetadataProvider SourceProvider { get; }

		IMetadataProvider TargetProvider { get; }

		bool SourceToTargetDirection { get; }

		void Synchronize();
	}
}
