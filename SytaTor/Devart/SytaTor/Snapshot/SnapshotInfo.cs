/*
 * Holds the header values of one snapshot: server name and version, date, database name, snapshot
 * format version and category id. The constructor sets them all, and no member of the class sets
 * them again, so an instance does not change after it is built.
 */
using System;

namespace Devart.SytaTor.Snapshot
{
	/// <summary>
	/// The header of a snapshot.
	/// </summary>
	public class SnapshotInfo : ISnapshotInfo
	{
		public SnapshotInfo(string serverName, string serverVersion, DateTime date, string databaseName,
			float snapshotVersion, Guid categoryId)
		{
			ServerName = serverName;
			ServerVersion = serverVersion;
			Date = date;
			DatabaseName = databaseName;
			SnapshotVersion = snapshotVersion;
			CategoryId = categoryId;
		}

		public string ServerName { get; private set; }

		public string ServerVersion { get; private set; }

		public DateTime Date { get; private set; }

		public string DatabaseName { get; private set; }

		public float SnapshotVersion { get; private set; }

		public Guid CategoryId { get; private set; }
	}
}
