using Devart.SytaTor.Compare;
using Devart.SytaTor.Compare.Cache;

namespace PgSqlCompareRules
{
	/// <summary>
	/// Compares PostgreSQL values by the PostgreSQL serializer's stored form.
	/// </summary>
	public class PgSqlCompareHelper : CompareHelper
	{
		public PgSqlCompareHelper(IDataSerializer serializer)
			: base(serializer)
		{
		}
	}
}
