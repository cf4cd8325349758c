using System.ComponentModel;
using Devart.Shell;
using Devart.SytaTor.PostgreSql;

namespace Devart.SytaTor.Compare.PostgreSql
{
	/// <summary>
	/// The PostgreSQL data comparison options: serial columns may be left out of the comparison.
	/// </summary>
	[OptionGroupController(typeof(PgSqlDataComparisonOptionGroupController))]
	public class PgSqlDataComparisonOptionGroup : DataComparisonOptionGroup
	{
		[DefaultValue(false), Category("Mapping"), SortOrder(10), Persistent, Name(typeof(PgSqlCompareSR), "DataComparisonOption_IgnoreSerialColumns"),
		FullDescription(typeof(PgSqlCompareSR), "DataComparisonOptionDesc_IgnoreSerialColumns")]
		public bool IgnoreSerialColumns { get; set; }
	}
}
