using Devart.Shell;

namespace Devart.SytaTor.Compare.PostgreSql
{
	/// <summary>
	/// Shows the PostgreSQL data comparison options: IsIgnoreTime is left out, as the PostgreSQL command
	/// line (PgSqlServerCompareCommandLineProvider) and report (PgSqlHtmlReportRenderer) leave it out.
	/// </summary>
	public class PgSqlDataComparisonOptionGroupController : OptionGroupController
	{
		public override bool IsVisible(object context, IOptionGroup group, string name)
		{
			return name != "IsIgnoreTime" && base.IsVisible(context, group, name);
		}
	}
}
