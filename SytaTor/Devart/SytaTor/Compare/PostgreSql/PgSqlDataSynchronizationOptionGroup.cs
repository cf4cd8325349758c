/*
 * Holds the PostgreSQL data synchronization options: a persisted DisableRules flag, plus
 * PostgreSQL-specific attribute metadata for two inherited flags. The name-based GetValue,
 * SetValue and IsOptionSupported methods share one list of options that do not apply here. Reading
 * one of them throws, writing one is ignored, and a support check returns false. Equality, copying
 * and instance creation are extended so that DisableRules travels with the inherited options.
 */
using System.ComponentModel;
using Devart.Shell;
using Devart.SytaTor.PostgreSql;

namespace Devart.SytaTor.Compare.PostgreSql {
  /// <summary>
  /// Represents PostgreSQL specific options for data synchronization.
  /// </summary>
  [OptionGroupController(typeof(PgSqlDataSynchronizationOptionGroupController))]
  public class PgSqlDataSynchronizationOptionGroup : DataSynchronizationOptionGroup {
    /// <summary>
    /// Backing store for DisableRules. It starts as false, matching the DefaultValue attribute on
    /// the property.
    /// </summary>
    private bool fDisableRules;

    [DefaultValue(false), Category("SynchronizationOptions"), SortOrder(3), Persistent, Name(typeof(PgSqlCompareSR), "DataSynchronizationOptions_DisableRules"),
    FullDescription(typeof(PgSqlCompareSR), "DataSynchronizationOptionDesc_DisableRules")]
    public bool DisableRules {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get {
        return fDisableRules;
      }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set {
        fDisableRules = value;
      }
    }

    /// <summary>
    /// Overridden only to give the inherited option PostgreSQL-specific attributes: default true,
    /// sort position 12 and its own description. The value itself stays in the base class.
    /// </summary>
    [DefaultValue(true), Category("SynchronizationOptions"), SortOrder(12), Persistent, Name(typeof(CompareSR), "DataSynchronizationOptions_BulkInsert"),
    FullDescription(typeof(PgSqlCompareSR), "DataSynchronizationOptionsDesc_BulkInsert")]
    override public bool BulkInsert {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get {
        return base.BulkInsert;
      }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set {
        base.BulkInsert = value;
      }
    }

    /// <summary>
    /// Same pattern as BulkInsert: only the attributes change (default false, sort position 5), and
    /// storage stays in the base.
    /// </summary>
    [DefaultValue(false), Category("SynchronizationOptions"), SortOrder(5), Persistent, Name(typeof(CompareSR), "DataSynchronizationOptions_DropCheckConstraints"),
    FullDescription(typeof(PgSqlCompareSR), "DataSynchronizationOptionDesc_DropCheckConstraints")]
    override public bool DropCheckConstraints {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get {
        return base.DropCheckConstraints;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set {
        base.DropCheckConstraints = value;
      }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    override public object GetValue(string optionName) {
      // DisableRules is served from this class. The six listed names throw ArgumentException
      // instead of reaching the base, and any other name falls through to base.GetValue.
      switch(optionName) {
      case "DisableRules":
        return DisableRules;
      case "UseSchemaNamePrefix":
      case "UseSubSchemaNamePrefix":
      case "DisableDdlTriggers":
      case "BackupDatabase":
      case "BackupPathName":
      case "BackupExtension":
        throw new System.ArgumentException(string.Format("Invalid option name: {0}.", optionName));
      }
      return base.GetValue(optionName);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    override public void SetValue(string optionName, object value) {
      // Values for the six listed names are dropped without error, whereas GetValue throws for
      // them. DisableRules uses a (bool) cast, so a value of another type throws
      // InvalidCastException.
      switch(optionName) {
      case "DisableRules":
        DisableRules = (bool)value;
        break;
      case "UseSchemaNamePrefix":
      case "UseSubSchemaNamePrefix":
      case "DisableDdlTriggers":
      case "BackupDatabase":
      case "BackupPathName":
      case "BackupExtension":
        break;
      default:
        base.SetValue(optionName, value);
        break;
      }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    override public bool IsOptionSupported(string optionName) {
      // RestoreConstraintsWithCheck and DisableRules are reported as supported. The listed names
      // report false, matching the names GetValue rejects.
      switch(optionName) {
      case "RestoreConstraintsWithCheck":
      case "DisableRules":
        return true;
      case "UseSchemaNamePrefix":
      case "UseSubSchemaNamePrefix":
      case "DisableDdlTriggers":
      case "BackupDatabase":
      case "BackupPathName":
      case "BackupExtension":
        return false;
      }
      return base.IsOptionSupported(optionName);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    override public bool Equals(object obj) {
      // A null argument or one of another type throws ArgumentException rather than returning
      // false. Otherwise, both base equality and the DisableRules flag must match.
      PgSqlDataSynchronizationOptionGroup options = obj as PgSqlDataSynchronizationOptionGroup;
      if(options == null)
        throw new System.ArgumentException("Invalid object type");
      return base.Equals(obj) && options.DisableRules == DisableRules;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    override protected void CopyProperties(DatabaseSynchronizationOptionGroup destOptions) {
      // Base properties are copied first. destOptions is converted with as, so a destination of
      // another type becomes null, and setting DisableRules on it throws NullReferenceException.
      base.CopyProperties(destOptions);
      (destOptions as PgSqlDataSynchronizationOptionGroup).DisableRules = DisableRules;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    override protected DatabaseSynchronizationOptionGroup CreateOptions() {
      // Returns a new instance of this class, whose DisableRules starts as false.
      return new PgSqlDataSynchronizationOptionGroup();
    }
  }
}
