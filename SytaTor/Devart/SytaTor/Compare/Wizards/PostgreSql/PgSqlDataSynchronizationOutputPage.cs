/*
 * This output page of the PostgreSQL data synchronization wizard reruns its save-to-file handler
 * after a reload.
 */
using System;
using Devart.SytaTor.Compare.Wizards;
using Devart.Shell;
using System.Runtime.CompilerServices;

namespace Devart.SytaTor.Compare.Wizards.PostgreSql
{
  public class PgSqlDataSynchronizationOutputPage : DataSynchronizationOutputPage
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
      public PgSqlDataSynchronizationOutputPage(IWizard wizard)      
    : base(wizard)
    {}

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void LoadStateInternal(bool reload)
    {
      base.LoadStateInternal(reload);
      if (reload)
      {
        // The checkbox handler is called directly, with a null sender and empty arguments. This
        // happens only when reload is true, not on a first load.
        this.OnSaveToFileCheckedChanged(null, EventArgs.Empty);
      }
    }
  }
}
