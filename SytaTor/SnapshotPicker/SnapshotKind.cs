namespace SnapshotPicker
{
	/// <summary>
	/// A side's storage kind in a saved comparison settings file (SnapshotFileLoader.GetSourceType).
	/// </summary>
	internal enum SnapshotKind
	{
		None,
		Server,
		Oracle,
		Mysql,
		MariaDB,
		Snapshot,
		SpecifiedRevision,
		LocalCopy,
		Revision
	}
}
