namespace Devart.SytaTor.Snapshot.PostgreSql
{
    using Devart.SytaTor.DbObjectModels;
    using Devart.SytaTor.DbObjectModels.PostgreSql;
    /// <summary>
    /// Represents a serializer for <see cref="Devart.SytaTor.IDbObjectModel"/> objects.
    /// </summary>
    public class PgSnapshotObjectSerializer : Devart.SytaTor.Snapshot.SnapshotObjectSerializer
	{
        /// <summary>
        /// Initializes a new instance of <see cref="PgSnapshotObjectSerializer"/>
        /// </summary>
        /// <param name="container"><see cref="Devart.Shell.IIocContainer"/> <see cref="Devart.Shell.IIocContainer">Ioc container</see></param>
        public PgSnapshotObjectSerializer(Devart.Shell.IIocContainer container)
            : base(container)
        {
            // Every DbObjectModel and each of its subclasses is written through the PostgreSQL
            // type serializer, which also writes References.
            this.Register<DbObjectModel>(new DbObjectModelSerializers.DbObjectModelTypeSerializer());
        }
	}
}
