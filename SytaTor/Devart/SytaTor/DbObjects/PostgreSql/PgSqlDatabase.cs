/*
 * Represents a PostgreSQL database as a cached object: its name comes from the first reader
 * column, its full name is quoted through the provider's name converter, and describing checks
 * that the server still lists it.
 */
using System.Data;
using Devart.Shell;

namespace Devart.SytaTor.DbObjects.PostgreSql
{
	/// <summary>
	/// A database of a PostgreSQL server, read from the pg_database listing.
	/// </summary>
	public class PgSqlDatabase : DbObject
	{
		public PgSqlDatabase(IIocContainer container, string name, IDataConnectionSupport connectionSupport, IServerInformation serverInformation)
			: base(name, connectionSupport, serverInformation)
		{
			Container = container;
		}

		/// <summary>
		/// Without a container, the one registered for the PostgreSQL provider id is used.
		/// </summary>
		public PgSqlDatabase(string name, IDataConnectionSupport connectionSupport, IServerInformation serverInformation)
			: this(ServiceManager.GetContainer(Constants.PgSqlProviderId), name, connectionSupport, serverInformation)
		{
		}

		public IIocContainer Container { get; private set; }

		public override string ObjectType
		{
			get { return "Database"; }
		}

		public override string FullName
		{
			get { return Container.Resolve<ISchemaObjectNameConverter>().Validate(Name, ValidateOptions.None); }
		}

		public override void InitializeFromReader(IDataReader reader)
		{
			Name = reader.GetString(0);
			base.InitializeFromReader(reader);
		}

		/// <summary>
		/// The database is described when the server lists it.
		/// </summary>
		public override void PartialDescribe(bool force, params string[] parts)
		{
			// Names are compared exactly and case-sensitively; force is passed on to the
			// database-name listing, and the connection support must be a DataConnectionSupport or
			// the cast throws.
			foreach (string name in ((DataConnectionSupport)ConnectionSupport).GetDatabaseNames(force))
				if (name == Name)
				{
					ObjectState = DbObjectState.Described;
					return;
				}
			throw new NotExistedException(Name);
		}
	}
}
