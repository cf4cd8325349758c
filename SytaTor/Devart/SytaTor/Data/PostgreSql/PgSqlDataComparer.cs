using Devart.Shell;
using Devart.SytaTor.Compare;

namespace Devart.SytaTor.Data.PostgreSql
{
	/// <summary>
	/// Compares the rows of PostgreSQL tables; the provider's own types (intervals, bit strings,
	/// arrays, network addresses) compare by the PostgreSQL serializer's stored form.
	/// </summary>
	public class PgSqlDataComparer : DataComparer
	{
		public PgSqlDataComparer(CompareHelper compareHelper, bool caseSensitive, IAsyncOperation asyncOperation, IOptionGroup options)
			: base(compareHelper, caseSensitive, asyncOperation, options)
		{
		}
	}
}
