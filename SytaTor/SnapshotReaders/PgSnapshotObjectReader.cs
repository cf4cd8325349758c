/*
 * Reads a snapshot header from XML into a SnapshotInfo. It skips forward to ServerName and then
 * reads the following header elements one after another.
 */
namespace SnapshotReaders
{
    using System.Xml;
    using Devart.SytaTor.Snapshot;
    using Devart.SytaTor.Snapshot.TypeSerializers;
    using Devart.SytaTor.DbObjectModels.PostgreSql;
    using System;

    internal class PgSnapshotObjectReader : Devart.SytaTor.Snapshot.ISnapshotObjectReader
	{
        public Devart.SytaTor.Snapshot.ISnapshotInfo ReadSnapshotInfo(XmlReader reader)
		{
			reader.ReadToFollowing("ServerName");
			// Each ReadElementString checks the element name and moves past it. ServerVersion,
			// Date, DatabaseName and SnapshotVersion must therefore follow in exactly this order,
			// or XmlException is thrown.
			string serverName = reader.ReadElementString("ServerName");
			string serverVersion = reader.ReadElementString("ServerVersion");
			System.DateTime date = DateTime.Parse(reader.ReadElementString("Date"), System.Globalization.CultureInfo.InvariantCulture);
			string databaseName = reader.ReadElementString("DatabaseName");
			// Invariant culture makes parsing independent of the machine's locale, so a version
			// such as 1.5 is read with a dot.
			float snapshotVersion = float.Parse(reader.ReadElementString("SnapshotVersion"), System.Globalization.CultureInfo.InvariantCulture);
			Guid categoryId = Guid.Empty;
			// CategoryId is optional. A missing element, an empty value or text that is not a GUID
			// all leave Guid.Empty.
			try
			{
				var categoryIdStr = reader.ReadElementString("CategoryId");
				if (!String.IsNullOrEmpty(categoryIdStr))
				{
					categoryId = new Guid(categoryIdStr);
				}
			}
			catch
			{
				categoryId = Guid.Empty;
			}
			return new Devart.SytaTor.Snapshot.SnapshotInfo(serverName, serverVersion, date, databaseName, snapshotVersion, categoryId);
		}
	}
}
