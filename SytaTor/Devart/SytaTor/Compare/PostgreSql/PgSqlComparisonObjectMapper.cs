using Devart.Shell;

namespace Devart.SytaTor.Compare.PostgreSql
{
	/// <summary>
	/// Maps the tables of a PostgreSQL data comparison within the schemas its schema map pairs.
	/// </summary>
	public class PgSqlComparisonObjectMapper : DataComparisonObjectMapper
	{
		public PgSqlComparisonObjectMapper(IIocContainer container)
			: base(container)
		{
		}

		public SchemaMapping<DataComparisonObject> SchemaMapping { get; set; }

		protected override string GetTargetSchema(string sourceSchema)
		{
			return SchemaMapping != null ? SchemaMapping.GetTargetSchema(sourceSchema) : base.GetTargetSchema(sourceSchema);
		}
	}
}
