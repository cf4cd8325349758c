/*
 * This wizard controller for PostgreSQL data comparison also counts a change to the boolean option
 * IgnoreSerialColumns as a change to the mapping options.
 */
using Devart.Shell;
using Devart.SytaTor.Compare;
using Devart.SytaTor;
using System.Runtime.CompilerServices;

namespace Devart.SytaTor.Compare.Wizards.PostgreSql
{
  public class PgSqlDataComparisonWizardController : DataComparisonWizardController
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
      public PgSqlDataComparisonWizardController(IIocContainer container)      
    : base(container) {}

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override bool HasMappingOptionsChanges(DataComparison dataComparison, IOptionGroup options1, IOptionGroup options2)
    {
      // The base check runs first. If it already reports a change, the short-circuit skips the
      // IgnoreSerialColumns lookup.
      return base.HasMappingOptionsChanges(dataComparison, options1, options2) || OptionIsChanged<bool>("IgnoreSerialColumns", options1, options2);
    }
  }
}
