/*
 * Declares the System token as constant 931 within the partial PgSqlTokens class.
 */
namespace Devart.SytaTor.LanguageService.PgSql
{
	public partial class PgSqlTokens
	{
		public const int System = 931;
	}
}
