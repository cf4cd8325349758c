/*
 * A snapshot serializer that passes the IoC container to its base class and adds nothing of its
 * own.
 */
namespace SnapshotWriters
{
    using Devart.SytaTor.DbObjectModels.PostgreSql;
    using Devart.Shell;

    internal class PgSnapshotObjectWriter : Devart.SytaTor.Snapshot.SnapshotObjectSerializer
	{
        public PgSnapshotObjectWriter(Devart.Shell.IIocContainer container)
            : base(container)
        {
        }
	}
}
