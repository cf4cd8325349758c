/*
 * Extends the generic data synchronization with PostgreSQL rule handling and connection wiring.
 * When the DisableRules option is on, target rules are disabled after the base class disables its
 * objects, and re-enabled after the base re-enables them, using the same table-to-key-columns map.
 * Plan initialization also hands both providers' connection support objects to the synchronization
 * strategy.
 */
using System;
using System.Collections.Generic;
using Devart.SytaTor.PostgreSql;
using Devart.Shell;

namespace Devart.SytaTor.Compare.PostgreSql {
  /// <summary>
  /// Represents synchronization of PostgreSQL data.
  /// </summary>
  public class PgSqlDataSynchronization : DataSynchronization {
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public PgSqlDataSynchronization(IIocContainer container) : base(container) {
    }

    /// <summary>
    /// Gets a value indicating whether objects need to be disabled/dropped
    /// </summary>
    protected override bool NeedDisableOrDropObject {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get {
        // DisableRules is read here without first calling IsOptionSupported. A true value makes
        // this property true even when no base option requires disabling or dropping.
        bool disableRules = Options.GetValue<bool>(
          "DisableRules"
          );
        return base.NeedDisableOrDropObject || disableRules;
      }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected override void DisableObjects(IList<IDbTable> targetTables) {
      base.DisableObjects(targetTables);
      // Process disabling rules
      if(Options.IsOptionSupported("DisableRules") &&
        Options.GetValue<bool>("DisableRules")) {
          SynchronizationStrategy.DisableObjects("Rule", TargetTablesKeyColumnsMap);
      }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected override void EnableObjects(IList<IDbTable> targetTables) {
      // Mirrors DisableObjects: the base re-enables its objects first, then rules are re-enabled
      // under the same supported-and-on check.
      base.EnableObjects(targetTables);
      // Process enabling rules
      if(Options.IsOptionSupported("DisableRules") &&
        Options.GetValue<bool>("DisableRules")) {
          SynchronizationStrategy.EnableObjects("Rule", TargetTablesKeyColumnsMap);
      }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override void InitializeSyncPlan(IList<Tuple<string, int, IList<string>>> actionPlan) {
      base.InitializeSyncPlan(actionPlan);

      // Both providers are cast to DatabaseMetadataProvider, so any other provider type throws
      // InvalidCastException here. The assignments run after the base plan initialization.
      SynchronizationStrategy.SourceConnectionSupport = ((DatabaseMetadataProvider)SourceProvider).ConnectionSupport;
      SynchronizationStrategy.TargetConnectionSupport = ((DatabaseMetadataProvider)TargetProvider).ConnectionSupport;
    }
  }
}
