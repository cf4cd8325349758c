/*
 * Controls how the PostgreSQL data synchronization options behave in the editor: which are hidden
 * or enabled, their descriptions and their default values. Several options are always hidden, and
 * more are hidden when the provider chosen by AmazonRedshift reports Amazon Redshift. Value
 * changes keep DropKeys and DisableForeignKeys consistent: turning DropKeys on turns
 * DisableForeignKeys on, and turning DisableForeignKeys off turns DropKeys off.
 */
using Devart.SytaTor.PostgreSql;
using Devart.Shell;

namespace Devart.SytaTor.Compare.PostgreSql {
  /// <summary>
  /// Represents options of PostgreSQL data synchronization.
  /// </summary>
  public class PgSqlDataSynchronizationOptionGroupController : DataSynchronizationOptionGroupController {
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override string GetDescription(object context, IOptionGroup group, string name) {
      // Only CheckConcurrencyUpdates gets a PostgreSQL-specific description; every other name uses
      // the base text.
      if(name == "CheckConcurrencyUpdates") {
        return PgSqlCompareSR.DataSynchronizationOptionDesc_CheckConcurrencyUpdates;
      }
      return base.GetDescription(context, group, name);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override bool IsVisible(object context, IOptionGroup group, string name) {
      if(name == "SynchronizeViaFiles" || name == "DisableDdlTriggers"
        || name == "BackupDatabase" || name == "BackupPathName" || name == "BackupExtension" || name == "IncludePrintComments")
        return false;

      // These six options are hidden only when AmazonRedshift returns true for this context.
      // Otherwise the decision passes to the base.
      if(AmazonRedshift(context)) {
        if(name == "DisableRules"
          || name == "DisableConstraints"
          || name == "DisableForeignKeys"
          || name == "DisableDmlTriggers"
          || name == "DropCheckConstraints"
          || name == "DropKeys")
          return false;
      }

      return base.IsVisible(context, group, name);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override bool HasSpecialEditor(object context, IOptionGroup group, string name) {
      if(name == "SynchronizeViaFiles") {
        return true;
      }
      return base.HasSpecialEditor(context, group, name);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override bool IsEnabled(object context, IOptionGroup group, string name) {
      // Every option except RestoreConstraintsWithCheck is enabled without consulting the base
      // class. RestoreConstraintsWithCheck is enabled only while DropCheckConstraints or
      // DisableForeignKeys is true. For example, false and true gives enabled, while false and
      // false gives disabled.
      return !(name == "RestoreConstraintsWithCheck")
              || ((bool)group.GetValue("DropCheckConstraints")
              || (bool)group.GetValue("DisableForeignKeys"));
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override bool OnValueChanging(object context, IOptionGroup group, string name, object newValue, System.Collections.Generic.IList<string> optionsToRefresh) {
      bool dropForeignKeysByDrop;
      bool dropForeignKeysByDisable;

      // Example: setting DropKeys to true while DisableForeignKeys is false makes
      // DisableForeignKeys true. Setting DisableForeignKeys to false while DropKeys is true makes
      // DropKeys false. The dependent option is written and queued for refresh before the base
      // handler runs.
      switch(name) {
        case "DropKeys":
          dropForeignKeysByDrop = (bool)group.GetValue("DisableForeignKeys");
          dropForeignKeysByDrop |= (bool)newValue;
          group.SetValue("DisableForeignKeys", dropForeignKeysByDrop);
          optionsToRefresh.Add("DisableForeignKeys");
          break;
        case "DisableForeignKeys":
          dropForeignKeysByDisable = (bool)group.GetValue("DropKeys");
          dropForeignKeysByDisable &= (bool)newValue;
          group.SetValue("DropKeys", dropForeignKeysByDisable);
          optionsToRefresh.Add("DropKeys");
          break;
      }

      return base.OnValueChanging(context, group, name, newValue, optionsToRefresh);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override object GetDefaultValue(object context, IOptionGroup group, string name) {
      // For these three names, the current value is returned as the default, so restoring defaults
      // leaves them unchanged.
      if(name == "SynchronizeType" || name == "SynchronizationEditorFileName" || name == "SynchronizationFileName") {
        return group.GetValue(name);
      }
      return base.GetDefaultValue(context, group, name);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static bool AmazonRedshift(object context) {
      var synchronizationContext = context as IStorageSynchronization;
      if(synchronizationContext == null) {
        return false;
      }

      // When SourceToTargetDirection is true, TargetProvider is checked; otherwise SourceProvider
      // is checked. A context that is null or not an IStorageSynchronization returns false.
      var provider = (synchronizationContext.SourceToTargetDirection ? synchronizationContext.TargetProvider : synchronizationContext.SourceProvider);
      // IsPropertySupported is tested first, so GetProperty is read and cast to bool only when the
      // server defines IsAmazonRedshift.
      return provider.ServerInformation.IsPropertySupported("IsAmazonRedshift") && (bool)provider.ServerInformation.GetProperty("IsAmazonRedshift");
    }
  }
}
