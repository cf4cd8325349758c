/*
 * Extends the inherited option groups and options with PgSql comparison, synchronization and
 * formatting keys.
 */
namespace Devart.SytaTor
{
	public class OptionGroups : CommonOptionGroups
	{
		public const string PgSqlDataComparison = "PgSqlDataComparison";

		public const string PgSqlDataSynchronization = "PgSqlDataSynchronization";

		public const string PgSqlDataCompareDocument = "PgSqlDataCompareDocument";
		
		/// <summary>
		/// The constant name lacks the PgSql prefix that its value carries.
		/// </summary>
		public const string Formatting = "PgSqlFormatting";

	}
	public class Options : CommonOptions
	{
		/// <summary>
		/// The value drops the Mapping prefix that the constant name carries.
		/// </summary>
		public const string MappingIgnoreSerialColumns = "IgnoreSerialColumns";
		public const string DisableRules = "DisableRules";
	}
}
