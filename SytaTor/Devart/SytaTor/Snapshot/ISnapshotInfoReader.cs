namespace Devart.SytaTor.Snapshot
{
	/// <summary>
	/// Reads the information of a snapshot file.
	/// </summary>
	public interface ISnapshotInfoReader
	{
		/// <summary>
		/// The snapshot's information; null when the file is no snapshot the reader knows.
		/// </summary>
		ISnapshotInfo ReadSnapshotInfo(string path);
	}
}
