namespace Devart.SytaTor.Snapshot
{
	/// <summary>
	/// What a snapshot file tells of the database it was taken from.
	/// </summary>
	public interface ISnapshotInfo
	{
		string DatabaseName { get; }

		string ServerVersion { get; }
	}
}
