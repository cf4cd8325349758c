/*
 * PostgreSQL comparison service that adds nothing of its own: it passes the IoC container to the
 * base service and carries a fixed GUID.
 */
using Devart.SytaTor.Compare;
using Devart.SytaTor.Compare.PostgreSql;
using Devart.Shell;
using Devart.SytaTor.PostgreSql;
using Devart.SytaTor.PostgreSql.Metadata;

namespace ComparisonServices
{
	[System.Runtime.InteropServices.Guid("5C0E3B8A-7D41-4F2B-9E36-1A8C2D4F6B90")]
	internal class PgSqlComparisonService : ComparisonService
	{
		public PgSqlComparisonService(IIocContainer container)
			: base(container)
		{ }
	}
}
