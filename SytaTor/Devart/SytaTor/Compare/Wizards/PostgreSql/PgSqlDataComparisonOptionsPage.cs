/*
 * This is the data comparison options page for PostgreSQL. Its one change is the options id
 * "PgSqlDataComparison", which PgSqlCompareModule.CreateOptionGroup matches to build a
 * PgSqlDataComparisonOptionGroup.
 */
using Devart.SytaTor;
using Devart.SytaTor.Compare.Wizards;
using Devart.Shell;
using System.Runtime.CompilerServices;

namespace Devart.SytaTor.Compare.Wizards.PostgreSql
{
  public class PgSqlDataComparisonOptionsPage : DataComparisonOptionsPage
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
      public PgSqlDataComparisonOptionsPage(IWizard wizard)      
    : base(wizard)
    {}

    protected override string OptionsId
    {
      [MethodImpl(MethodImplOptions.NoInlining)] 
	get
      { return "PgSqlDataComparison"; }
    }
  }
}
