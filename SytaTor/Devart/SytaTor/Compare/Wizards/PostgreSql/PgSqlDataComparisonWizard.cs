/*
 * Sets up the PostgreSQL data comparison wizard. The constructor fixes the provider id, calls
 * ValidateLaysense with it and widens the minimal window size. RegisterPages adds the connections,
 * options and mapping pages in that order, each with its caption, description and help keyword.
 */
using System;
using System.Drawing;
using Devart.Shell;
using Devart.SytaTor.Compare;
using Devart.SytaTor.PostgreSql;

namespace Devart.SytaTor.Compare.Wizards.PostgreSql
{
	public class PgSqlDataComparisonWizard : DataComparisonWizard
	{
		public PgSqlDataComparisonWizard(IIocContainer container)
			: base(container)
		{
			Provider = Constants.PgSqlProviderId;
			ValidateLaysense(Constants.PgSqlProviderId);
			MinimalSizeCorrection = new Point(120, 00);
			// When the shell's UI language is Russian, matched case-insensitively by its
			// two-letter code, the correction grows to 180 wide and 50 tall.
			if (String.Compare(ServiceManager.Shell.LocaleInfo.TwoLetterISOLanguageName, "ru",
				StringComparison.InvariantCultureIgnoreCase) == 0)
				MinimalSizeCorrection = new Point(180, 50);
		}

		protected override void RegisterPages()
		{
			RegisterPage(typeof(PgSqlDataComparisonConnectionsPage), "PageDataComparisonConnections",
							CompareSR.ComparisonSourceTargetPageCaption, CompareSR.ComparisonSourceTargetPageDescription, Utils.DbHelpKeywords.DataComparisonConnectionsPage);
			RegisterPage(typeof(PgSqlDataComparisonOptionsPage), "PageDataComparisonOptions",
							CompareSR.DataComparisonOptionsPage_Caption, CompareSR.DataComparisonOptionsPage_Description, Utils.DbHelpKeywords.DataComparisonOptionsPage);
			RegisterPage(typeof(PgSqlDataComparisonMappingPage), "PageComparisonMapping",
				CompareSR.DataComparisonMappingPage_Caption, CompareSR.DataComparisonMappingPage_Description, Utils.DbHelpKeywords.DataComparisonMappingPage);
		}
	}
}
