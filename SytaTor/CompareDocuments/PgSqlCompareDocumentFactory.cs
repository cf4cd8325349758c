/*
 * Compare document factory for the PostgreSQL provider id; all behavior comes from the base
 * factory.
 */
using Devart.SytaTor;
using Devart.SytaTor.Compare;
using System.Runtime.InteropServices;

namespace CompareDocuments
{
	[Guid("A77F8CE3-6705-4312-9814-C45CE6CBDBF6")]
	internal class PgSqlCompareDocumentFactory : CompareDocumentFactory
	{
		public PgSqlCompareDocumentFactory()
			: base(Constants.PgSqlProviderId)
		{ }
	}
}
