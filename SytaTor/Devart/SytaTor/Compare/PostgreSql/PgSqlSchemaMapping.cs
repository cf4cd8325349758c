using Devart.Shell;

namespace Devart.SytaTor.Compare.PostgreSql
{
	/// <summary>
	/// The schema map of a PostgreSQL data comparison; the schemas are those the catalog query of
	/// PgMetadataSql lists (system schemas left out).
	/// </summary>
	public class PgSqlSchemaMapping : SchemaMapping<DataComparisonObject>
	{
		public PgSqlSchemaMapping(IIocContainer container)
			: base(container)
		{
		}
	}
}
