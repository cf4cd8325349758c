/*
 * This compare module handles PostgreSQL data comparison. It finds its container among the
 * PostgreSQL provider's containers by the comparison service GUID. It also sets up the data
 * comparison UI and command handlers, builds the PostgreSQL option groups by id, and returns a
 * command-line provider for two arguments.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Devart.SytaTor.Compare;
using Devart.SytaTor.Compare.PostgreSql;
using Devart.Shell;
using Devart.Shell.Common;
using ComparisonServices;

namespace Devart.SytaTor.PostgreSql
{
  [Guid("21691AF9-E8BD-4730-9EE0-DA0390148D15")]
  class PgSqlCompareModule : CompareModule, ICommandLineSupport
  {
    private CompareModuleCommandHandlers moduleCommandHandlers;

    protected override IIocContainer Container
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        // The lookup is by provider id first and then by the PgSqlComparisonService GUID, the same
        // key used when the child container was created.
        return ServiceManager.GetContainer(Constants.PgSqlProviderId) [typeof (PgSqlComparisonService).GUID];
      }
    }

    public override void SetupUI()
    {
      CompareUI.SetupUI(CompareUIConsts.DataComparison);
    }

    public override void Attach()
    {
      base.Attach();
      // The command handlers are created after base.Attach and kept in a field for the module's
      // lifetime.
      moduleCommandHandlers = new CompareModuleCommandHandlers(this, CompareUIConsts.DataComparison);
    }

    public override IOptionGroup CreateOptionGroup(string id)
    {
      // Ids are compared ordinally and ignore case, so "pgsqldatacomparison" also matches. Unknown
      // ids fall through to the base.
      if (string.Compare(id, "PgSqlDataComparison", StringComparison.OrdinalIgnoreCase) == 0)
      {
        return new PgSqlDataComparisonOptionGroup();
      }

      if (string.Compare(id, "PgSqlDataSynchronization", StringComparison.OrdinalIgnoreCase) == 0)
      {
        return new PgSqlDataSynchronizationOptionGroup();
      }

      return base.CreateOptionGroup(id);
    }

    public ICommandLineProvider GetCommandLineProvider(string argument)
    {
      // Only these two exact, case-sensitive arguments are accepted. Anything else, including
      // null, throws ArgumentException.
      if (argument == "schemacompare" || argument == "datacompare")
      {
        return new PgSqlServerCompareCommandLineProvider(Container);
      }

      throw new ArgumentException();
    }
  }
}
