using Devart.SytaTor.Compare;
using Devart.SytaTor.Compare.PostgreSql;
using Devart.Shell;
using Devart.SytaTor.PostgreSql;
using Devart.SytaTor.PostgreSql.Metadata;

namespace ComparisonServices
{
	/// <summary>
	/// PostgreSQL comparison service; all behaviour comes from the base service.
	/// </summary>
	internal class PgSqlComparisonService : ComparisonService
	{
		public PgSqlComparisonService(IIocContainer container)
			: base(container)
		{ }
	}
}
