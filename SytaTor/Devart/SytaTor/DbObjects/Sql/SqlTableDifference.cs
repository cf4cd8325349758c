/*
 * Works out how one SQL Server table must change to match another and produces the ordered script
 * actions and script text that carry the change out. A table is either altered in place or
 * rebuilt, depending on what CheckRebuild finds. When altering, AnalyzeDependencies fills the
 * drop, unbind and recreate lists from the option flags and the column differences, and
 * GetSyncActions then reads those lists to emit drops, child-difference actions, creates and
 * rebinds. When rebuilding, GetRecreateActions builds a merged clone in tempTable and plans a data
 * copy. GetActionScript and the description methods rely on that state, so tempTable must be set
 * before a restore action is scripted. Warnings are collected once, lazily, from the rebuild check
 * and every child difference.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

using Devart.Shell;
using Devart.Common;
using Devart.SytaTor;
using Devart.SytaTor.MsSql;
using Devart.SytaTor.DbObjects;
using Devart.SytaTor.Lexers;

namespace Devart.SytaTor.DbObjects.Sql
{
  /// <summary>
  /// Also acts as the script view for its own custom actions, so the action types it creates are
  /// scripted back through GetActionScript below.
  /// </summary>
  public sealed class SqlTableDifference : Difference<SqlTable>, IScriptActionView
  {
    #region help methods
    #region columns warnings
    /// <summary>
    /// Builds the column list for one side of the data copy: it walks the chosen table's columns
    /// and pairs each with its column difference, matched by name on that side. Columns with no
    /// difference are copied as they are, unless they appear in the dropped list (Target side) or
    /// the added list (Source side), because those have no counterpart to copy from or into. Sets
    /// hasRenamedColumns when any matched difference is a rename.
    /// </summary>
    private List<DmlColumnInfo> GetDmlColumnInfo(SqlTable target, SqlTable source, ColumnSide type, IList<WarningInfo> warnings, out bool hasRenamedColumns)
    {
      List<DmlColumnInfo> columnsList = new List<DmlColumnInfo>();
      hasRenamedColumns = false;

      // The Target side walks the old table's columns; the Source side walks the columns of the
      // new table definition.
      SqlTable owner = (type == ColumnSide.Target ? target : source);

      foreach (SqlColumn item in owner.Columns)
      {
        SqlColumnDifference diff = ColumnDifferences.Find(
          delegate(SqlColumnDifference columnDiff)
          {
            return type == ColumnSide.Target
              ? columnDiff.Target.Name == item.Name
              : columnDiff.Source.Name == item.Name;
          }
        );

        if (diff != null)
        {
          // The or-assignment keeps the flag true once any renamed column is seen, so a later
          // non-renamed column cannot reset it.
          hasRenamedColumns |= diff.IsRenamed;
          // The old-table column is always passed first and the new-definition column second,
          // whichever side drives the walk. A column that needs its NULLs replaced also carries a
          // default value into the DML.
          AddColumnInfo(
            (type == ColumnSide.Target ? item : diff.Source),
            (type == ColumnSide.Target ? diff.Source : item),
            columnsList,
            warnings,
            type,
            ProcessNullValues(diff, warnings));
          continue;
        }

        List<SqlColumn> omitColumnsColl = (type == ColumnSide.Target ? this.DropColumns : this.AddColumns);
        SqlColumn omitColumn = null;

        if (omitColumnsColl != null)
          omitColumn = omitColumnsColl.Find(delegate(SqlColumn column) { return column.Name == item.Name; });
        if (omitColumn == null)
        {
          AddColumnInfo(item, item, columnsList, warnings, type, false);
        }
      }

      return (columnsList);
    }

    /// <summary>
    /// Appends a DmlColumnInfo for one column pair, or skips the column and records an Information
    /// warning when its data cannot be carried over. The column's name, precision, scale and length
    /// always come from the first argument.
    /// </summary>
    private void AddColumnInfo(
      SqlColumn original, SqlColumn target, List<DmlColumnInfo> restoreColumnsInfo,
      IList<WarningInfo> warnings, ColumnSide addingType, bool setDefaultValue)
    {
      // The argument order follows the side, so the compatibility check sees the same pair in the
      // same order from either walk.
      ConversionFlags code = SqlTypesCompatibility.Instance.IsTypesCompatible(
        (addingType == ColumnSide.Target ? original : target),
        (addingType == ColumnSide.Target ? target : original));
      // Computed columns are skipped as well, because their values are derived and cannot be
      // inserted.
      if ((code & ConversionFlags.CantRestore) == ConversionFlags.CantRestore || target.IsComputed)
      {
        if (warnings != null)
        {
          warnings.Add(GetWarning(
            MsSqlSR.SchemaCompareWarnings_RestoreDataFail,
            string.Format(MsSqlSR.SchemaCompareWarnings_RestoreDataFailDescription, target.Name),
            target.OwnerObject,
            ErrorCategory.Information));
        }
        return;
      }

      SqlColumnType columnType = (SqlColumnType)original.DataType;
      string strType = columnType.SystemTypeString;

      // When the conversion is implicit, the second type string comes from the other column.
      // Example: an int column paired with a bigint column gets "int" as its first type and
      // "bigint" as its second; otherwise both strings are the original type.
      if ((code & ConversionFlags.CanRestoreImplicitly) == ConversionFlags.CanRestoreImplicitly)
      {
        columnType = (SqlColumnType)target.DataType;
        strType = columnType.SystemTypeString;
      }

      DmlColumnInfo info = new DmlColumnInfo(
        original.Name,
        ((SqlColumnType)original.DataType).SystemTypeString,
        strType,
        null);
      info.ColumnPrecision = original.Precision;
      info.ColumnScale = original.Scale;
      info.ColumnLength = original.Length;
      // This is set only when ProcessNullValues returned true, so inserted NULLs can be filled
      // with the new column's default.
      if (setDefaultValue)
        info.DefaultValue = target.DefaultValue;

      restoreColumnsInfo.Add(info);
    }
    #endregion

    /// <summary>
    /// Produces an INSERT into the new table's full name, followed by a SELECT from the old table.
    /// The source table is renamed temporarily through BackupTable so that its FullName yields the
    /// renamed table, and its name is restored before returning.
    /// </summary>
    private string RestoreDataDmlCommand(SqlTable source, SqlTable target, KeyValuePair<IList<DmlColumnInfo>, IList<DmlColumnInfo>> dmlCommandInfo)
    {
      string oldTableName = BackupTable(source);

      StringBuilder sb = new StringBuilder(128);

      // The generator is looked up by name from the SQL Server database provider service on every
      // call. If the lookup does not yield an IDmlGenerator, the as-cast gives null.
      IDmlGenerator generator = ServiceManager.GetService<IDatabaseProviderService>()[SqlLanguageIds.SqlServerProviderKey].CreateObject("DmlGenerator") as IDmlGenerator;

      // ObjectColumnsCount is zeroed, so the generator works only from the column lists passed to
      // it.
      DmlParameters parameters = new DmlParameters(target.GetFullName(target.Name, this.options, this.Target.ServerInformation));
      parameters.ObjectColumnsCount = 0;

      // The key list supplies the INSERT columns, which are the new names when columns were
      // renamed. The value list supplies the SELECT columns, which are always old-table names.
      string insert = generator.GenerateInsert(parameters, dmlCommandInfo.Key);

      // Assigned after the insert and before the select, so the select reads from the old table.
      parameters.ObjectFullName = source.FullName;

      string select = generator.GenerateSelect(parameters, dmlCommandInfo.Value);

      sb.Append(insert).Append("\r\n       ").Append(select);
      // Restoring the name here is required, because the same SqlTable object is later used for
      // the drop script and for descriptions.
      source.Name = oldTableName;

      return (sb.ToString());
    }

    /// <summary>
    /// Has three outcomes. No NULL replacement is needed: false, with no warning. Replacement is
    /// needed but impossible: false, with a CannotUpdateNulls warning. Replacement is needed and
    /// possible: true, with an UpdateNullValues warning. A null warnings list only suppresses the
    /// warnings, not the result.
    /// </summary>
    private bool ProcessNullValues(SqlColumnDifference difference, IList<WarningInfo> warnings)
    {
      if (difference.NeedReplaceNullValues)
      {
        if (!difference.CanReplaceNullValues)
        {
          if (warnings != null)
          {
            warnings.Add(GetWarning(
            MsSqlSR.SchemaCompareWarnings_CannotUpdateNulls,
            string.Format(MsSqlSR.SchemaCompareWarnings_CannotUpdateNullsDescription, difference.Target.Name),
            difference.Target.OwnerObject,
            ErrorCategory.Information));
          }
          return false;
        }
        else
        {
          if (warnings != null)
          {
            warnings.Add(GetWarning(
              MsSqlSR.UpdateNullValues,
              string.Format(MsSqlSR.UpdateNullValuesDescription, difference.Target.Name),
              difference.Target.OwnerObject,
              ErrorCategory.Information));
          }
          return true; //if target object isn't nullable, fill inserted NULLs with default value
        }
      }

      return false;
    }

    /// <summary>
    /// Renames the table in place by prefixing a fixed string to its name, and returns the old
    /// name. The caller must put that name back, because every later use of this object sees the
    /// prefixed name until then. Example: a table named Orders becomes the prefix followed by
    /// Orders.
    /// </summary>
    private string BackupTable(SqlTable target)
    {
      string targetTableName = target.Name;
      target.Name = "tmp_devart_" + targetTableName;

      return (targetTableName);
    }

    private string GetDropScripts(IOptionGroup options, IServerInformation serverInformation, bool checkForErrors)
    {
      string oldTableName = BackupTable(this.Target);
      string dropStr = string.Empty;
      if (checkForErrors)
      {
        dropStr = "if @@ERROR = 0\r\n    ";
      }
      dropStr += Target.GetDropText(options, serverInformation);
      Target.Name = oldTableName;

      return (dropStr);
    }

    /// <summary>
    /// Always addresses tempTable, whatever table was tested for identity columns. It is
    /// invariant-culture formatted and only meaningful after GetRecreateActions has assigned
    /// tempTable.
    /// </summary>
    private string SetIdentityInsert(bool value)
    {
            return string.Format(CultureInfo.InvariantCulture, value ? "SET IDENTITY_INSERT {0} ON" : "SET IDENTITY_INSERT {0} OFF", tempTable.NameWithSchema);
    }
    #endregion

    /// <summary>
    /// The state constants index propertyStates, which the constructor sizes to PropertiesCount.
    /// CheckRebuild reads every one of them except NameState.
    /// </summary>
    public const int NameState = 0;
    public const int FilegroupState = 1;
    public const int PartitionSchemeState = 2;
    public const int FilestreamFilegroupState = 3;
    public const int FilestreamPartitionSchemeState = 4;
    public const int TextFilegroupState = 5;
    public const int ColumnsOrderState = 6;
    public const int PropertiesCount = 7;

    /// <summary>
    /// Action type codes that this class scripts itself through GetActionScript and describes
    /// through the description methods.
    /// </summary>
    private const int UnbindColumnLinksAction = 101;
    private const int BindColumnLinksAction = 102;
    private const int RestoreDataAction = 103;
    private const int XmlColumnSetAction = 11111;

    /// <summary>
    /// A type's position in this list is its sort rank in CompareActions. An XML column set is
    /// given the rank of XmlColumnSetAction whatever its real type. Types missing from the list get
    /// index -1, so they sort before every listed type.
    /// </summary>
    private static List<int> orderedActions = new List<int> {
      2,
      3,
      XmlColumnSetAction,
      100,
      BindColumnLinksAction,
      1
    };
    #region Compare
    // Comparing actions
    private static int GetActionOrder(ScriptAction action)
    {
      // An XML column set is ranked by its flag rather than its type, so it is created in its own
      // slot, ahead of type 100 and bind actions.
      int typeToCompare = action.Type;
      SqlColumn sqlColumn = action.ScriptView as SqlColumn;
      if ((sqlColumn != null) && sqlColumn.IsXmlColumnSet)
        typeToCompare = XmlColumnSetAction;
      return orderedActions.IndexOf(typeToCompare);
    }

    /// <summary>
    /// Orders actions by rank difference. Example: type 100 has index 3 and BindColumnLinksAction
    /// has index 4, so 3 - 4 = -1 and the 100 action comes first. At equal rank, actions that are
    /// not column-related come before column-related ones. List.Sort is not stable, so actions that
    /// still compare equal may change their relative order.
    /// </summary>
    private static int CompareActions(ScriptAction x, ScriptAction y)
    {
      int a = GetActionOrder(x);
      int b = GetActionOrder(y);
      if (a == b)
      {
        bool isColumnByBind1 = IsColumnByBind(x);
        bool isColumnByBind2 = IsColumnByBind(y);
        if (isColumnByBind1 != isColumnByBind2)
        {
          if (!isColumnByBind1)
            return -1;
          else
            return 1;
        }
        else {
          return 0;
        }
      }

      return a - b;
    }

    /// <summary>
    /// Counts both a column and a column difference as column work for the tie-break in
    /// CompareActions.
    /// </summary>
    private static bool IsColumnByBind(ScriptAction action)
    {
      IScriptActionView actionView = action.ScriptView;
      return (actionView is SqlColumn) || (actionView is SqlColumnDifference);
    }
    #endregion

    #region Merge

    /// <summary>
    /// Removes from the merged table every constraint of a kind the options say to ignore. The loop
    /// runs backwards, so RemoveAt does not shift items that are still to be visited. A removed
    /// primary or unique key also loses its index of the same name, keeping Constraints and Indexes
    /// in step.
    /// </summary>
    private void RemoveConstraintsByOptions(SqlTable obj)
    {
      bool ignoreFK = (bool)this.options.GetValue("IgnoreForeignKeys");
      bool ignorePK = (bool)this.options.GetValue("IgnorePrimaryKeys");
      bool ignoreUQ = (bool)this.options.GetValue("IgnoreUniqueKeys");
      bool ignoreCheck = (bool)this.options.GetValue("IgnoreCheckConstraints");

      for (int i = obj.Constraints.Count - 1; i >= 0; i--)
      {
        if (ignoreFK && obj.Constraints[i] is SqlForeignKey)
        {
          obj.Constraints.RemoveAt(i);
        }
        else if (ignoreCheck && obj.Constraints[i] is SqlCheckConstraint)
        {
          obj.Constraints.RemoveAt(i);
        }
        else
        {
          SqlUniqueKey constraint = obj.Constraints[i] as SqlUniqueKey;
          if (constraint != null)
          {
            if ((ignorePK && constraint.IsPrimary) || (ignoreUQ && !constraint.IsPrimary))
            {
              obj.Constraints.RemoveAt(i);
              obj.Indexes.RemoveAt(obj.Indexes.IndexOf(constraint.Name));
            }
          }
        }
      }
    }

    /// <summary>
    /// Refills the kinds removed by RemoveConstraintsByOptions with the target's own constraints,
    /// so ignored kinds end up as they are on the target. A constraint is copied only when
    /// IsColumnContainerInvalid returns false for it against the source columns. Copied primary and
    /// unique keys bring their target index along with them.
    /// </summary>
    private void MergeConstraintsByOptions(SqlTable obj)
    {
      bool ignoreFK = (bool)this.options.GetValue("IgnoreForeignKeys");
      bool ignorePK = (bool)this.options.GetValue("IgnorePrimaryKeys");
      bool ignoreUQ = (bool)this.options.GetValue("IgnoreUniqueKeys");
      bool ignoreCheck = (bool)this.options.GetValue("IgnoreCheckConstraints");

      for (int i = 0; i < this.Target.Constraints.Count; i++)
      {
        if (ignoreFK && this.Target.Constraints[i] is SqlForeignKey && !IsColumnContainerInvalid(this.Target.Constraints[i], this.Source.Columns)) //already deleted from [source] object
        {
          obj.Constraints.Add(this.Target.Constraints[i]);
        }
        else if (ignoreCheck && this.Target.Constraints[i] is SqlCheckConstraint && !IsColumnContainerInvalid(this.Target.Constraints[i], this.Source.Columns))
        {
          obj.Constraints.Add(this.Target.Constraints[i]);
        }
        else
        {
          SqlUniqueKey constraint = this.Target.Constraints[i] as SqlUniqueKey;
          if (constraint != null)
          {
            if ((ignorePK && constraint.IsPrimary) || (ignoreUQ && !constraint.IsPrimary))
            {
              if (!IsColumnContainerInvalid(this.Target.Constraints[i], this.Source.Columns))
              {
                obj.Constraints.Add(constraint);
                obj.Indexes.Add(this.Target.Indexes[this.Target.Indexes.IndexOf(constraint.Name)]);
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Does nothing unless IgnoreIndexes is set. It then replaces every index that is not a
    /// unique-constraint index with the target's version, filtered by IsColumnContainerInvalid
    /// against the source columns. Unique-constraint indexes are left to the two constraint methods
    /// above.
    /// </summary>
    private void MergeIndexesByOptions(SqlTable obj)
    {
      bool ignoreIX = (bool)this.options.GetValue("IgnoreIndexes");

      if (ignoreIX)
      {
        for (int i = obj.Indexes.Count - 1; i >= 0; i--)
        {
          SqlRelationalIndex index = obj.Indexes[i] as SqlRelationalIndex;
          if (index == null || !index.IsUniqueConstraint)
          {
            obj.Indexes.RemoveAt(i);
          }
        }

        for (int i = 0; i < this.Target.Indexes.Count; i++)
        {
          SqlRelationalIndex index = this.Target.Indexes[i] as SqlRelationalIndex;
          if (index == null || !index.IsUniqueConstraint)
          {
            if (!IsColumnContainerInvalid(this.Target.Indexes[i], this.Source.Columns))
            {
              obj.Indexes.Add(this.Target.Indexes[i]);
            }
          }
        }
      }
    }

    /// <summary>
    /// Merges in a fixed order: the base merge, then every child difference, then the option
    /// overrides that put back ignored target parts. The overrides run last so a child merge cannot
    /// undo them.
    /// </summary>
    public override void Merge(IDbObject result)
    {
      base.Merge(result);

      foreach (IDbDifference diff in Details)
      {
        diff.Merge(result);
      }
      // The as-cast gives null for any result that is not a SqlTable.
      SqlTable table = result as SqlTable;

      RemoveConstraintsByOptions(table);
      MergeConstraintsByOptions(table);
      MergeIndexesByOptions(table);

      // With filegroups and partition schemes ignored, every storage setting is copied from the
      // target, so it never differs from the current table.
      if ((bool)this.options.GetValue("IgnoreFilegroupsPartitionSchemes"))
      {
        table.Filegroup = this.Target.Filegroup;
        table.IsDefaultFilegroup = this.Target.IsDefaultFilegroup;
        table.PartitionScheme = this.Target.PartitionScheme;
        table.PartitionColumn = this.Target.PartitionColumn;
        table.TextFilegroup = this.Target.TextFilegroup;
        table.IsDefaultTextFilegroup = this.Target.IsDefaultTextFilegroup;
        table.FilestreamFilegroup = this.Target.FilestreamFilegroup;
        table.FilestreamPartitionScheme = this.Target.FilestreamPartitionScheme;
        table.IsDefaultFilestreamFilegroup = this.Target.IsDefaultFilestreamFilegroup;
      }
    }
    #endregion

    public override IList<WarningInfo> Warnings
    {
      get
      {
        // Built only on first access, and later reads return the same list. The list must exist
        // before CheckRebuild(true) runs, because that method adds its rebuild warning straight
        // into this.warnings. Child warnings are appended after it.
        if (this.warnings == null)
        {
          this.warnings = new List<WarningInfo>();
          this.CheckRebuild(true);
          foreach (IDbDifference diff in this.differences)
          {
            if (diff.Warnings != null)
              warnings.AddRange(diff.Warnings);
          }
        }
        return (warnings);
      }
    }

    public override IList<IDbDifference> Details
    {
      get
      {
        return differences;
      }
      set 
      {
        differences = (List<IDbDifference>)value;
      }
    }

    public override RebuildType RebuildType
    {
      get
      {
        // Recomputed on every read and never records warnings. Only the Warnings getter passes
        // true.
        return CheckRebuild(false);
      }
    }

    #region additional difference properties
    /// <summary>
    /// Filled once from differences on first access. Differences added or replaced after that are
    /// not seen.
    /// </summary>
    private List<SqlColumnDifference> ColumnDifferences
    {
      get
      {
        if (columnDiffs == null)
        {
          columnDiffs = new List<SqlColumnDifference>();
          for (int i = 0; i < differences.Count; i++)
          {
            SqlColumnDifference diff = differences[i] as SqlColumnDifference;
            if (diff != null)
              columnDiffs.Add(diff);
          }
        }
        return columnDiffs;
      }
    }

    /// <summary>
    /// Target columns that are neither dropped nor the target of any column difference. The list is
    /// rebuilt on every read.
    /// </summary>
    private IList<SqlColumn> EqualColumns
    {
      get
      {
        List<SqlColumn> columns = new List<SqlColumn>();

        List<SqlColumn> diffColumns = new List<SqlColumn>();
        for (int i = 0; i < this.ColumnDifferences.Count; i++)
          diffColumns.Add(this.ColumnDifferences[i].Target);

        foreach (SqlColumn c in Target.Columns)
        {
          if (this.DropColumns == null || !this.DropColumns.Contains(c))
            if (!diffColumns.Contains(c))
              columns.Add(c);
        }
        return columns;
      }
    }    

    #endregion

    #region Sync

    /// <summary>
    /// The drop and add lists are set internally and read by GetSyncActions. Setters that pass
    /// through ValidateAddCollection swap each item for a clone owned by the target table.
    /// </summary>
    public List<SqlCheckConstraint> DropCheckConstraints
    {
      get { return drop_chns; }
      internal set { drop_chns = value; }
    }

    public List<SqlCheckConstraint> AddCheckConstrains
    {
      get
      {
        return add_chns;
      }
      internal set
      {
        add_chns = value;
        ValidateAddCollection<SqlCheckConstraint>(this.add_chns);
      }
    }

    public List<DbIndex> DropKeys
    {
      get { return drop_keys; }
      internal set { drop_keys = value; }
    }

    public List<DbIndex> AddKeys
    {
      get { return add_keys; }
      internal set
      {
        add_keys = value;
        ValidateAddCollection<DbIndex>(this.add_keys);
      }
    }

    public List<SqlIndex> DropIndexes
    {
      get { return drop_indexes; }
      internal set { drop_indexes = value; }
    }

    public List<SqlIndex> AddIndexes
    {
      get { return add_indexes; }
      internal set
      {
        add_indexes = value;
        ValidateAddCollection<SqlIndex>(this.add_indexes);
      }
    }

    public List<SqlColumn> DropColumns
    {
      get { return drop_columns; }
      internal set { drop_columns = value; }
    }

    public List<SqlColumn> AddColumns
    {
      get { return add_columns; }
      internal set { add_columns = value; }
    }

    /// <summary>
    /// A rebuild ignores objectActions and returns the recreate plan instead. Otherwise the order
    /// is: drops of dependent objects, drops of keys, checks, indexes and columns, one optional
    /// unbind action, sorted child-difference actions, creates, recreation of dependents, and one
    /// optional bind action. The drop and recreate lists come from AnalyzeDependencies, so it has
    /// to run first.
    /// </summary>
    public override IList<ScriptAction> GetSyncActions(IList<ScriptAction> objectActions)
    {
      if (this.RebuildType == RebuildType.RecreateObject)
      {
        return GetRecreateActions();
      }

      List<ScriptAction> actions = new List<ScriptAction>();

      AddActions(actions, true);
      AddDropActions<DbIndex>(actions, drop_keys);
      AddDropActions<SqlCheckConstraint>(actions, drop_chns);
      AddDropActions<SqlIndex>(actions, drop_indexes);
      AddDropActions<SqlColumn>(actions, drop_columns);

      // A single unbind action is enough, because its script passes the whole drop_columns list to
      // BuildColumnBindingScript. The loop stops at the first column with a linked default or
      // rule.
      if (this.drop_columns != null)
      {
        foreach (SqlColumn column in this.drop_columns)
        {
          if (column.IsDefaultLinked || column.RuleLinked)
          {
            actions.Add(new ScriptAction(UnbindColumnLinksAction, ScriptActionCategory.First, this));
            break;
          }
        }
      }

      ProcessDifferences(actions);
      AddCreateActions<SqlColumn>(actions, add_columns);
      AddCreateActions<DbIndex>(actions, add_keys);  
      AddCreateActions<SqlCheckConstraint>(actions, add_chns);
      AddCreateActions<SqlIndex>(actions, add_indexes);

      AddActions(actions, false);

      // The bind action mirrors the unbind one: it is added once, and only if some added column
      // has a linked default or rule.
      if (this.add_columns != null)
      {
        foreach (SqlColumn column in this.add_columns)
        {
          if (column.IsDefaultLinked || column.RuleLinked)
          {
            actions.Add(new ScriptAction(BindColumnLinksAction, ScriptActionCategory.Last, this));
            break;
          }
        }
      }

      return (actions);
    }

    /// <summary>
    /// The first call drops the dependents that AnalyzeDependencies recorded and unbinds sparse
    /// columns. The second call re-adds those columns as type 100 actions and recreates the
    /// dependents in reverse order of the drops. Actions that are still Undefined in the scanned
    /// range are then tagged First or Last. The recreate lists are cleared after use, so they are
    /// used up by a single GetSyncActions run.
    /// </summary>
    private void AddActions(List<ScriptAction> actions, bool first)
    {
      int startActionIndex = (first ? 0 : actions.Count - 1);

      if (first)
      {
        if (dropped_objects != null)
          AddDropActions<DbObject>(actions, dropped_objects);
        if (dropped_check_constraints != null)
          AddDropActions<SqlCheckConstraint>(actions, dropped_check_constraints.Keys);
        if (dropped__computed_columns != null)
          AddDropActions<SqlColumn>(actions, dropped__computed_columns);
        if (unbind_columns != null)
        {
          foreach (SqlColumn column in unbind_columns)
          {
            actions.Add(new ScriptAction(UnbindColumnLinksAction, ScriptActionCategory.Undefined, column));
          }
        }
      }
      else
      {
        if (unbind_columns != null)
        {
          foreach (SqlColumn column in unbind_columns)
          {
            actions.Add(new ScriptAction(100, ScriptActionCategory.Undefined, column));
          }
          unbind_columns.Clear();
        }

        if (dropped__computed_columns != null)
        {
          AddCreateActions<SqlColumn>(actions, dropped__computed_columns);
          dropped__computed_columns.Clear();
        }

        // A dropped check constraint is recreated only when its flag stayed true for every column
        // change that affected it.
        if (dropped_check_constraints != null)
        {
          List<SqlCheckConstraint> checks = new List<SqlCheckConstraint>();
          foreach (KeyValuePair<SqlCheckConstraint, bool> pair in dropped_check_constraints)
          {
            if (pair.Value)
              checks.Add(pair.Key);
          }
          AddCreateActions<SqlCheckConstraint>(actions, checks);
          dropped_check_constraints.Clear();
        }

        if (dropped_objects != null)
        {
          AddCreateActions<DbObject>(actions, dropped_objects);
          dropped_objects.Clear();
        }
      }

      for (int i = startActionIndex; i < actions.Count - 1; i++)
      {
        ScriptAction action = actions[i];
        if (action.Category == ScriptActionCategory.Undefined) {
          action.Category = (first ? ScriptActionCategory.First : ScriptActionCategory.Last);
        }
      }
    }
  
    /// <summary>
    /// Gathers each child difference's own sync actions, plus the create actions of a deferred XML
    /// column set, and sorts them together with CompareActions. Sorting together lets the XML
    /// column set land in its own rank among the column changes.
    /// </summary>
    private void ProcessDifferences(List<ScriptAction> actions)
    {
      if (differences.Count == 0)
        return;
      List<ScriptAction> diffActions = new List<ScriptAction>();
      foreach (IDbDifference diff in differences)
      {
        IList<ScriptAction> dropTableActions = diff.GetSyncActions(null);
        if (dropTableActions != null)
          diffActions.AddRange(dropTableActions);
      }

      if (this.xmlColumn != null)
      {
        IList<ScriptAction> xmlActions = ((DbObject)this.xmlColumn).GetCreateActions();
        if (xmlActions != null)
          diffActions.AddRange(xmlActions);
      }

      if (diffActions.Count > 0)
      {
        diffActions.Sort(new Comparison<ScriptAction>(SqlTableDifference.CompareActions));
        actions.AddRange(diffActions);
      }
    }

    /// <summary>
    /// Replaces each element at its own index with a clone whose owner is the target table. The
    /// list object the caller passed is kept, and only its contents are swapped.
    /// </summary>
    private void ValidateAddCollection<T>(List<T> addObjects) where T : DbObject
    {
      if (addObjects != null)
      {
        for (int i = 0; i < addObjects.Count; i++)
        {
          T o = (T)addObjects[i].Clone();
          o.OwnerObject = this.Target;
          addObjects.RemoveAt(i);
          addObjects.Insert(i, o);
        }
      }
    }
    #endregion

    /// <summary>
    /// Plans a full rebuild. It clones the source, merges the option overrides into the clone,
    /// creates it with its indexes and constraints, and then either copies the data or simply drops
    /// the old table. The merged clone is kept in tempTable for the script and description methods.
    /// </summary>
    protected override IList<ScriptAction> GetRecreateActions()
    {
      IList<ScriptAction> actions = new List<ScriptAction>(24);

      tempTable = (SqlTable)this.Source.Clone();
      Merge(tempTable);

      actions.Add(new ScriptAction(4, ScriptActionCategory.Undefined, tempTable));
      AddCreateActions(actions, tempTable.Indexes);
      AddCreateActions(actions, tempTable.Constraints);

      ScriptAction restoreData = new ScriptAction(1, ScriptActionCategory.Undefined, tempTable, true);
        IList<WarningInfo> warnings = new List<WarningInfo>();
        bool hasRenamedColumns;
        // Select columns always come from the old table. Insert columns need a second walk over
        // the new definition only when a rename makes the names differ.
        List<DmlColumnInfo> targetColumns = GetDmlColumnInfo(this.Target, tempTable, ColumnSide.Target, warnings, out hasRenamedColumns);

        KeyValuePair<IList<DmlColumnInfo>, IList<DmlColumnInfo>> restoreDataParams = new KeyValuePair<IList<DmlColumnInfo>, IList<DmlColumnInfo>>(
          (hasRenamedColumns ? GetDmlColumnInfo(Target, tempTable, ColumnSide.Source, warnings, out hasRenamedColumns) : targetColumns),
          targetColumns);

        // When there is data to copy, RestoreDataAction's script includes the guarded drop, so no
        // separate type 2 action is added. With no copyable column, the drop is a plain type 2
        // action without the error guard.
        if (targetColumns.Count != 0)
        {
          actions.Add(restoreData);

          restoreData = new ScriptAction(
            RestoreDataAction,
            ScriptActionCategory.Undefined,
            this,
            restoreDataParams);
          // Warnings from the column walks go onto the action that does the copy. In the other
          // branch they go onto the type 1 action.
          restoreData.Warnings = warnings;
          actions.Add(restoreData);
        }
        else
        {
          restoreData.Warnings = warnings;
          actions.Add(restoreData);
          actions.Add(new ScriptAction(2, ScriptActionCategory.Undefined, this));
        }

      return actions;
    }

    /// <summary>
    /// System-named objects are skipped. A relational index is scripted here only when it backs a
    /// unique constraint.
    /// </summary>
    private static void AddCreateActions(IList<ScriptAction> actions, DbObjectCollection objects)
    {
      foreach (DbObject o in objects)
      {
        IScriptActionView view = o as IScriptActionView;
        IDbSystemNamedObject so = o as IDbSystemNamedObject;
        if (view != null && (so == null || !so.IsSystemNamed))
        {
          SqlRelationalIndex index = o as SqlRelationalIndex;

          // Only unique constraints are checking, not unique indexes
          if (index == null || index.IsUniqueConstraint)
            actions.Add(new ScriptAction(4, ScriptActionCategory.Undefined, view));
        }
      }
    }

    /// <summary>
    /// Null lists are skipped, so callers can pass fields that were never filled.
    /// </summary>
    private static void AddDropActions<T>(List<ScriptAction> actions, IEnumerable<T> dropObjects) where T : DbObject
    {
      if (dropObjects != null) {
        foreach (T o in dropObjects)
        {
          IList<ScriptAction> dropActions = o.GetDropActions();
          if (dropActions != null)
            actions.AddRange(dropActions);
        }
      }
    }

    private static void AddCreateActions<T>(List<ScriptAction> actions, IEnumerable<T> createObjects) where T : DbObject
    {
      if (createObjects != null) {
        foreach (T o in createObjects)
        {
          IList<ScriptAction> createActions = o.GetCreateActions();
          if (createActions != null)
            actions.AddRange(createActions);
        }
      }
    }

    /// <summary>
    /// Decides between a rebuild and an alter, and adds one rebuild warning when asked. Filestream
    /// storage on the target always forces a rebuild, with no warning. So does any child difference
    /// that cannot be altered, which stops at the first one found.
    /// </summary>
    private RebuildType CheckRebuild(bool warning)
    {
      if (!string.IsNullOrEmpty(this.Target.FilestreamFilegroup) || !string.IsNullOrEmpty(this.Target.FilestreamPartitionScheme))
      {
        return RebuildType.RecreateObject;
      }

      if (this.differences != null)
      {
        foreach (IDbDifference diff in this.differences)
        {
          if (diff.RebuildType == RebuildType.CannotAlter)
          {
            if (warning)
            {
              warnings.Add(GetWarning(
                MsSqlSR.SchemaCompareWarnings_TableRebuild,
                DbObject.FormatDdl(MsSqlSR.SchemaCompareWarnings_CannotAlterColumn, diff.Target.Name),
                this.Target,
                ErrorCategory.Warning));
            }
            return RebuildType.RecreateObject;
          }
        }
      }

      RebuildType rebuild = RebuildType.CanAlter;

      // A property forces a rebuild only when it changed in the source alone. Example: if the
      // state has both ChangedInSource and ChangedInTarget set, the masked value does not equal
      // ChangedInSource, so no rebuild. The else-if chain stops at the first property that
      // matches.
      DifferencePropertyStates propertyMask = DifferencePropertyStates.ChangedInSource | DifferencePropertyStates.ChangedInTarget;
      DifferencePropertyStates requireRebuild = DifferencePropertyStates.ChangedInSource;

      if ((this.propertyStates[SqlTableDifference.FilestreamFilegroupState] & propertyMask) == requireRebuild)
        rebuild = RebuildType.RecreateObject;
      else if ((this.propertyStates[SqlTableDifference.FilestreamPartitionSchemeState] & propertyMask) == requireRebuild)
        rebuild = RebuildType.RecreateObject;
      else if ((this.propertyStates[SqlTableDifference.TextFilegroupState] & propertyMask) == requireRebuild)
        rebuild = RebuildType.RecreateObject;
      else if ((this.propertyStates[SqlTableDifference.FilegroupState] & propertyMask) == requireRebuild)
        rebuild = RebuildType.RecreateObject;
      else if ((this.propertyStates[SqlTableDifference.PartitionSchemeState] & propertyMask) == requireRebuild)
        rebuild = RebuildType.RecreateObject;
      else if ((this.propertyStates[SqlTableDifference.ColumnsOrderState] & propertyMask) == requireRebuild)
        rebuild = RebuildType.RecreateObject;

      if (rebuild == RebuildType.RecreateObject)
      {
        if (warning)
        {
          warnings.Add(GetWarning(
            MsSqlSR.SchemaCompareWarnings_TableRebuild,
            DbObject.FormatDdl(MsSqlSR.SchemaCompareWarnings_CannotAlterTable, this.Source.Name, this.Target.Name), 
            this.Target, 
            ErrorCategory.Warning));
        }
      }

      return rebuild;
    }

    /// <summary>
    /// Runs only for tables that can be altered. For each ignored kind, it marks for dropping those
    /// target indexes, foreign keys and checks that fail IsColumnContainerInvalid against the
    /// source columns. It then records every object that depends on a changed column, so
    /// GetSyncActions can drop it and recreate it afterwards.
    /// </summary>
    public void AnalyzeDependencies()
    {
      if (this.RebuildType != RebuildType.CanAlter)
        return;
      bool ignorePK = (bool)options.GetValue("IgnorePrimaryKeys");
      bool ignoreUQ = (bool)options.GetValue("IgnoreUniqueKeys");
      bool ignoreIndexes = (bool)options.GetValue("IgnoreIndexes");
      if (ignoreIndexes || ignorePK || ignoreUQ)
      {
        for (int i = Target.Indexes.Count - 1; i >= 0; i--)
        {
          SqlRelationalIndex index = Target.Indexes[i] as SqlRelationalIndex;
          // Anything in Indexes that is not a relational index is tested under every enabled flag,
          // without looking at its kind.
          if (index == null || (ignoreIndexes && index.IsUniqueConstraint == false)
            || (ignorePK && index.IsPrimary) || (ignoreUQ && index.IsUnique && !index.IsPrimary))
          {
            if (IsColumnContainerInvalid(Target.Indexes[i], Source.Columns))
            {
              if (drop_indexes == null)
              {
                drop_indexes = new List<SqlIndex>();
              }
              drop_indexes.Add((SqlIndex)Target.Indexes[i]);
            }
          }
        }
      }

      bool ignoreFK = (bool)options.GetValue("IgnoreForeignKeys");
      bool ignoreCheckConstraints = (bool)options.GetValue("IgnoreCheckConstraints");
      if (ignoreFK || ignoreCheckConstraints)
      {
        for (int index = Target.Constraints.Count - 1; index >= 0; index--)
        {
          if (ignoreFK)
          {
            SqlForeignKey fk = Target.Constraints[index] as SqlForeignKey;
            if (fk != null && IsColumnContainerInvalid(fk, Source.Columns))
            {
              if (this.drop_keys == null)
                this.drop_keys = new List<DbIndex>();
              this.drop_keys.Add(fk);
              // continue skips the check-constraint test for a foreign key that has already been
              // scheduled.
              continue;
            }
          }
          if (ignoreCheckConstraints)
          {
            SqlCheckConstraint check = Target.Constraints[index] as SqlCheckConstraint;
            if (check != null && IsColumnContainerInvalid(check, Source.Columns))
            {
              if (this.drop_chns == null)
                this.drop_chns = new List<SqlCheckConstraint>();
              this.drop_chns.Add(check);
            }
          }
        }
      }

      for (int i = 0; i < this.ColumnDifferences.Count; i++)
      {
        ProcessColumn(this.ColumnDifferences[i].Target);
      }

      if (this.add_columns != null)
      {
        foreach (SqlColumn column in this.add_columns)
        {
          // Only the first XML column set is handled. It is removed from add_columns and created
          // later through ProcessDifferences instead. The break also ends the foreach right after
          // the list was changed, so the enumerator is not advanced past that change.
          if (column.IsXmlColumnSet)
          {
            this.xmlColumn = column;
            foreach (SqlColumn source_column in this.EqualColumns)
            {
              // Sparse columns that are otherwise unchanged are unbound and re-added around the
              // new column set, and their own dependents are processed as well.
              if (source_column.IsSparse)
              {
                if (this.unbind_columns == null)
                  this.unbind_columns = new List<SqlColumn>();
                this.unbind_columns.Add(source_column);
                ProcessColumn(source_column);
              }
            }
            add_columns.Remove(this.xmlColumn);
            break;
          }
        }
      }
    }

    /// <summary>
    /// Records every target object that depends on the column. Check constraints go into
    /// dropped_check_constraints with a recreate flag, other constraints and indexes go into
    /// dropped_objects, and dependent computed columns go into dropped__computed_columns. A
    /// computed column is then processed recursively unless it has its own difference.
    /// </summary>
    private void ProcessColumn(SqlColumn column)
    {
      //dependent objects
      foreach (DbObject o in Target.Constraints)
      {
        if (IsColumnAffected(o, column))
        {
          SqlCheckConstraint checkConstraint = o as SqlCheckConstraint;
          if (checkConstraint != null)
          {
            if (this.dropped_check_constraints == null)
              this.dropped_check_constraints = new Dictionary<SqlCheckConstraint, bool>();
            SqlColumnDifference columnDifference = GetDependentDifference(column) as SqlColumnDifference;
            // The flag is ANDed across every column that touches the same check. Example: a check
            // on columns A (compatible) and B (not compatible) gives true AND false = false, so it
            // is dropped and not recreated.
            bool compatible = (columnDifference != null ? columnDifference.CheckTypesCompatibility : true);
            bool known;
            if (this.dropped_check_constraints.TryGetValue(checkConstraint, out known))
              compatible &= known;
            this.dropped_check_constraints[checkConstraint] = compatible;
          }
          else
          {
            if (this.dropped_objects == null)
              this.dropped_objects = new List<DbObject>();
            this.dropped_objects.Add(o);
          }

        }
      }

      // A primary XML index found among the indexes is held back and added only after the loop, so
      // it follows every other affected index in dropped_objects.
      SqlXmlIndex xmlIndex = null;
      foreach (DbObject o in Target.Indexes)
      {
        SqlXmlIndex candidate = o as SqlXmlIndex;
        if (candidate != null && candidate.IsPrimary)
        {
          xmlIndex = candidate;
          continue;
        }
          
        if (IsColumnAffected(o, column))
        {
          if (this.dropped_objects == null)
            this.dropped_objects = new List<DbObject>();
          this.dropped_objects.Add(o);
        }
      }
      if (xmlIndex != null && IsColumnAffected(xmlIndex, column))
      {
        if (this.dropped_objects == null)
          this.dropped_objects = new List<DbObject>();
        this.dropped_objects.Add(xmlIndex);
      }

      foreach (SqlColumn c in Target.Columns)
      {
        if (c.IsComputed && IsColumnAffected(c, column))
        {
          if (this.dropped__computed_columns == null)
            this.dropped__computed_columns = new List<SqlColumn>();
          this.dropped__computed_columns.Add(c);
          if (GetDependentDifference(c) == null) //not already processed
            ProcessColumn(c);
        }
      }
    }

    /// <summary>
    /// True only if the object lists the column, is not being recreated by its own difference, and
    /// is not already in the matching drop list. Unique keys and object types not named here never
    /// count. When the matching drop list is null, an object of a listed type counts as affected.
    /// </summary>
    private bool IsColumnAffected(DbObject o, SqlColumn column)
    {
      IDbColumnsContainer container = o as IDbColumnsContainer;
      if (container == null || container.Columns == null || container.Columns.IndexOf(column) < 0)
        return false;
      IDbDifference diff = GetDependentDifference(o);
      if (diff != null && diff.RebuildType == RebuildType.RecreateObject)
        return false;

      switch (o.ObjectType)
      {
        case "ForeignKey":
          if (this.drop_keys != null)
            return (this.drop_keys.IndexOf(o as DbIndex) < 0);
          break;
        case "CheckConstraint":
          if (this.drop_chns != null)
            return (this.drop_chns.IndexOf(o as SqlCheckConstraint) < 0);
          break;
        case "Column":
          if (this.drop_columns != null)
            return (this.drop_columns.IndexOf(o as SqlColumn) < 0);
          break;
        case "UniqueKey":
        case "Primary":
        case "Index":
          if (o is SqlUniqueKey)
            return false;
          if (this.drop_indexes != null)
            return (this.drop_indexes.IndexOf(o as SqlIndex) < 0);
          break;
        default:
          return false;
      }

      return true;
    }

    /// <summary>
    /// Matches by reference on the difference's Target and returns the first hit, or null.
    /// </summary>
    private IDbDifference GetDependentDifference(DbObject target)
    {
      foreach (IDbDifference diff in this.differences)
      {
        if (diff.Target == target)
        {
          return diff;
        }
      }
      return null;
    }

    private string GetActionRestoreData(SqlTable source, SqlTable target, KeyValuePair<IList<DmlColumnInfo>, IList<DmlColumnInfo>> dmlCommandInfo)
    {
      StringBuilder script = new StringBuilder(128);

      bool hasIdentity = HasIdentity(target);
      if (hasIdentity) { 
        script.AppendLine(SetIdentityInsert(true));
      }

      if (script.Length != 0) {
        script.Append(Environment.NewLine);
      }

      script.AppendLine(RestoreDataDmlCommand(source, target, dmlCommandInfo));
      script.AppendLine(Environment.NewLine + GetDropScripts(this.options, this.Target.ServerInformation, true));

      if (hasIdentity) { 
        script.AppendLine(Environment.NewLine + SetIdentityInsert(false));
      }

      return (script.ToString());
    }

    /// <summary>
    /// Only this class's own action types produce text. Type 2 gives the unguarded drop. Every
    /// other type gives an empty string, because other views script those actions.
    /// </summary>
    public string GetActionScript(ScriptAction action, IOptionGroup options, IServerInformation serverInformation)
    {
      switch (action.Type)
      {
        case BindColumnLinksAction:
          return SqlTable.BuildColumnBindingScript(this.add_columns, false, options);
        case UnbindColumnLinksAction:
          return SqlTable.BuildColumnBindingScript(this.drop_columns, true, options);
        case RestoreDataAction:
          // action.Data holds the key-value pair built in GetRecreateActions, with insert columns
          // as the key and select columns as the value.
          return GetActionRestoreData(this.Target, this.tempTable, (KeyValuePair<IList<DmlColumnInfo>, IList<DmlColumnInfo>>)action.Data);
        case 2:
          return GetDropScripts(options, serverInformation, false);
        default:
          return (string.Empty);
      }
    }

    public string GetActionTypeDescription(ScriptAction action)
    {
      switch (action.Type)
      {
        case BindColumnLinksAction:
          return (DbObjectSqlSR.BindColumnDefaultsAndRules);
        case UnbindColumnLinksAction:
          return (DbObjectSqlSR.UnbindColumnDefaultsAndRules);
        case RestoreDataAction:
          return (DbObjectSqlSR.RestoreData);
        default:
          return (string.Empty);
      }
    }

    public string GetActionDescription(ScriptAction action)
    {
      switch (action.Type)
      {
        case BindColumnLinksAction:
          return (DbObject.FormatDdl(DbObjectSqlSR.BindColumnDefaultsAndRulesDescription, Source.NameWithSchema));
        case UnbindColumnLinksAction:
          return (DbObject.FormatDdl(DbObjectSqlSR.UnbindColumnDefaultsAndRulesDescription, Target.NameWithSchema));
        case RestoreDataAction:
          // Reads tempTable, so it requires GetRecreateActions to have run first.
          return (DbObject.FormatDdl(DbObjectSqlSR.RestoreDataDescription, tempTable.NameWithSchema));
        default:
          return (string.Empty);
      }
    }

    /// <summary>
    /// Casts each column to SqlColumn. A column of any other type makes the cast throw.
    /// </summary>
    private bool HasIdentity(SqlTable table)
    {
      foreach (DbColumn column in table.Columns)
      {
        if (((SqlColumn)column).IsIdentity)
          return true;
      }
      return false;
    }

    public SqlTableDifference(SqlTable source, SqlTable target, IOptionGroup syncOptions): base(source, target, syncOptions)
    {
      // One state slot for each State constant.
      this.propertyStates = new DifferencePropertyStates[PropertiesCount];
    }
    
    private List<IDbDifference> differences;
    private List<WarningInfo> warnings;
    /// <summary>
    /// drop_keys and add_keys start empty. The other lists stay null until they are set or filled,
    /// and every reader tests for null.
    /// </summary>
    List<DbIndex> drop_keys = new List<DbIndex>();
    List<DbIndex> add_keys = new List<DbIndex>();
    List<SqlCheckConstraint> drop_chns;
    List<SqlCheckConstraint> add_chns;
    List<SqlIndex> drop_indexes;
    List<SqlIndex> add_indexes;
    List<SqlColumnDifference> columnDiffs;
    List<SqlColumn> drop_columns;
    List<SqlColumn> add_columns;
    List<DbObject> dropped_objects;
    List<SqlColumn> dropped__computed_columns;
    List<SqlColumn> unbind_columns;
    /// <summary>
    /// Maps each dropped check constraint to whether it may be recreated. See the AND rule in
    /// ProcessColumn.
    /// </summary>
    Dictionary<SqlCheckConstraint, bool> dropped_check_constraints;
    /// <summary>
    /// Assigned in GetRecreateActions and read by the restore, identity and description code.
    /// </summary>
    SqlTable tempTable;
    private SqlColumn xmlColumn;

    /// <summary>
    /// Chooses which table's columns drive GetDmlColumnInfo, and which omit list applies to them.
    /// </summary>
    private enum ColumnSide
    {
      Target = 0,
      Source = 1
    }
  }
}
