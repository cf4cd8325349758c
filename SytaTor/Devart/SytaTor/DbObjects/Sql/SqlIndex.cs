/*
 * SqlIndex holds a SQL Server index's storage and locking options (padding, fill factor,
 * duplicate-key handling, statistics recompute, row and page locks) plus a sort-order list kept in
 * step with the base column collection. The options are filled from a reader row, copied, compared
 * and written into DDL option lists; whether the server supports system views decides between bare
 * keywords and "= ON" syntax, and whether lock options appear at all. GetDifference compares two
 * indexes into an array indexed by SqlIndexDifference constants and builds a SqlIndexDifference
 * only when some entry is NotEqual, and that difference syncs by recreating the index. Drop, add
 * and rename actions map to DDL text and descriptions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Security;
using System.Text;

using Devart.SytaTor;
using Devart.SytaTor.DbObjects;
using Devart.SytaTor.MsSql;
using Devart.Shell;

namespace Devart.SytaTor.DbObjects.Sql {
  /// <summary>
  /// Represents a relational database index.
  /// </summary>
  public abstract class SqlIndex : DbIndex, IScriptActionView, IDbDifferenceProvider {
    #region Fields

    protected bool padIndex = false;
    /// <summary>
    /// Zero means no FILLFACTOR clause is written by AppendIndexOptions.
    /// </summary>
    protected int fillfactor = 0;
    protected bool ignoreDupKey = false;
    protected bool statisticsNorecompute = false;
    /// <summary>
    /// Both lock flags default to true, and only a false value produces an option in the DDL.
    /// </summary>
    protected bool allowRowLocks = true;
    protected bool allowPageLocks = true;

    /// <summary>
    /// Entry i is the sort order of column i, so AddColumn and RemoveColumn always change both
    /// lists together.
    /// </summary>
    protected List<string> sortOrder;
    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the SqlIndex class.
    /// </summary>
    /// <param name="name">The name of the index.</param>
    /// <param name="table">The table to which this index is added.</param>
    protected SqlIndex(string name, DbObject table) : base(name, table) {
      // Created here so the reader constructor, which chains to this one, has the list before the
      // reader fills the index.
      sortOrder = new List<string>();
    }

    /// <summary>
    /// Initializes a new instance of the SqlIndex class.
    /// </summary>
    /// <param name="reader">The <see cref="T:System.Data.IDataReader"/> which will be used to initialize this index.</param>
    /// <param name="table">The table to which this index is added.</param>
    protected SqlIndex(IDataReader reader, DbObject table) : this(string.Empty, table) {
      base.InitializeFromReader(reader);
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets a value that indicates whether index padding is used on the index.
    /// </summary>
    public bool PadIndex {
      get { return padIndex; }
      set { padIndex = value; }
    }

    /// <summary>
    /// Gets or sets a percentage that indicates how full Microsoft SQL Server should make the leaf level of each index page when it creates a new index.
    /// </summary>
    public int Fillfactor {
      get { return fillfactor; }
      set { fillfactor = value; }
    }

    /// <summary>
    /// Gets or sets a value that indicates whether to allow duplicating key value.
    /// </summary>
    public bool IgnoreDupKey {
      get { return ignoreDupKey; }
      set { ignoreDupKey = value; }
    }

    /// <summary>
    /// Gets or sets a value that indicates whether to recompute distribution statistics.
    /// </summary>
    public bool StatisticsNorecompute {
      get { return statisticsNorecompute; }
      set { statisticsNorecompute = value; }
    }
    /// <summary>
    /// Gets or sets a value that indicates whether to allow row locks when accessing the index.
    /// </summary>
    public bool AllowRowLocks {
      get { return allowRowLocks; }
      set { allowRowLocks = value; }
    }
    /// <summary>
    /// Gets or sets a value that indicates whether to allow page locks when accessing the index.
    /// </summary>
    public bool AllowPageLocks {
      get { return allowPageLocks; }
      set { allowPageLocks = value; }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Adds the given column to the index with the given sort order.
    /// </summary>
    public void AddColumn(SqlColumn column, string sortOrder) {
      // A null or empty order is stored as "ASC"; for example, AddColumn(c, "") stores "ASC",
      // which AppendColumnsText writes with no DESC suffix. The parameter hides the field, hence
      // this.sortOrder below.
      columns.Add(column);
      if (string.IsNullOrEmpty(sortOrder))
        sortOrder = "ASC";
      this.sortOrder.Add(sortOrder);
    }

    /// <summary>
    /// Removes the given column from the index.
    /// </summary>
    public void RemoveColumn(SqlColumn column) {
      // Removes by position so the sort-order entry at the same index goes too; a column that is
      // not in the index leaves both lists unchanged.
      int index = columns.IndexOf(column);
      if (index >= 0) {
        columns.RemoveAt(index);
        sortOrder.RemoveAt(index);
      }
    }

    public override void CopyTo(DbObject o) {
      // The destination table is taken from the target's owner; if that owner is not an IDbTable,
      // null is passed on.
      CopyTo(o, o.OwnerObject as IDbTable);
    }

    public override void CopyTo(DbObject o, IDbTable destTable) {
      base.CopyTo(o, destTable);
      SqlIndex index = (SqlIndex)o;
      index.padIndex = padIndex;
      index.fillfactor = fillfactor;
      index.ignoreDupKey = ignoreDupKey;
      index.statisticsNorecompute = statisticsNorecompute;
      index.allowPageLocks = allowPageLocks;
      index.allowRowLocks = allowRowLocks;
      // The list is copied rather than shared, so later column edits on one index don't change the
      // other.
      if (sortOrder != null)
        index.sortOrder = new List<string>(sortOrder);
    }

    /// <summary>
    /// Once base.Equals has passed, obj is cast without a check and the six options are compared;
    /// sort order is not part of this test, as GetDifference checks it separately.
    /// </summary>
    public override bool Equals(object obj) {
      if (this == obj)
        return true;

      if (!base.Equals(obj))
        return false;

      SqlIndex index = (SqlIndex)obj;
      if (padIndex != index.padIndex)
        return false;
      if (ignoreDupKey != index.IgnoreDupKey)
        return false;
      if (statisticsNorecompute != index.StatisticsNorecompute)
        return false;
      if (allowRowLocks != index.AllowRowLocks)
        return false;
      if (allowPageLocks != index.AllowPageLocks)
        return false;
      if (fillfactor != index.Fillfactor)
        return false;
      return true;
    }

    /// <summary>
    /// Uses only the base hash, which stays consistent because equal indexes must first pass
    /// base.Equals.
    /// </summary>
    public override int GetHashCode() {
      return base.GetHashCode();
    }

    #endregion

    #region DbObject members

    public override string GetDropText(IOptionGroup options, IServerInformation serverInformation) {
      // The index name is used as is, and the table is qualified through its owner's GetFullName
      // with the same options and server information.
      return FormatDdl("DROP INDEX {0} ON {1}", this.ValidName, OwnerObject.GetFullName(OwnerObject.Name, options, serverInformation));
    }

    public override void InitializeFromReader(IDataReader reader, bool isReaderComplex) {
      base.InitializeFromReader(reader, isReaderComplex);
      // Replaces whatever name the base initialization set with the value in the name column.
      Name = reader.GetString(reader.GetOrdinal("name")); // to overwrite name, if needed
      ObjectId = reader.GetInt32(reader.GetOrdinal("index_id"));
      SchemaName = reader.GetString(reader.GetOrdinal("schema_name"));

      // Each option is assigned only when its column is not DBNull; otherwise the field keeps its
      // default or earlier value.
      object value = reader.GetValue(reader.GetOrdinal("is_padded"));
      if (!Convert.IsDBNull(value))
        padIndex = Convert.ToBoolean(value, CultureInfo.InvariantCulture);
      value = reader.GetValue(reader.GetOrdinal("fill_factor"));
      if (!Convert.IsDBNull(value))
        fillfactor = Convert.ToInt32(value, CultureInfo.InvariantCulture);
      value = reader.GetValue(reader.GetOrdinal("is_ignore_dup_key"));
      if (!Convert.IsDBNull(value))
        ignoreDupKey = Convert.ToBoolean(value, CultureInfo.InvariantCulture);
      value = reader.GetValue(reader.GetOrdinal("is_statistic_no_recompute"));
      if (!Convert.IsDBNull(value))
        statisticsNorecompute = Convert.ToBoolean(value, CultureInfo.InvariantCulture);
      // The lock columns come only with the system-view queries.
      if (ServerInformation.IsPropertySupported("SupportsSystemView")) {
        // On servers without system-view support these columns are not read, so both lock flags
        // stay true.
        value = reader.GetValue(reader.GetOrdinal("is_allow_row_locks"));
        if (!Convert.IsDBNull(value))
          allowRowLocks = Convert.ToBoolean(value, CultureInfo.InvariantCulture);
        value = reader.GetValue(reader.GetOrdinal("is_allow_page_locks"));
        if (!Convert.IsDBNull(value))
          allowPageLocks = Convert.ToBoolean(value, CultureInfo.InvariantCulture);
      }
    }

    #endregion

    #region Internal methods

    internal virtual int AppendIndexOptions(StringBuilder builder) {
      int appendedCount = 0;
      // Without system-view support, flags are written as bare keywords and the lock options are
      // left out. Example: padIndex set and fillfactor 80 on a server with system views gives
      // "PAD_INDEX = ON, FILLFACTOR = 80" and returns 2.
      bool skipOptionsWithOn = !ServerInformation.IsPropertySupported("SupportsSystemView");

      if (padIndex)
        AppendOptionsList(ref appendedCount, builder, skipOptionsWithOn ? "PAD_INDEX" : "PAD_INDEX = ON", null);
      if (fillfactor != 0)
        AppendOptionsList(ref appendedCount, builder, "FILLFACTOR = {0}", fillfactor);
      if (ignoreDupKey)
        AppendOptionsList(ref appendedCount, builder, skipOptionsWithOn ? "IGNORE_DUP_KEY" : "IGNORE_DUP_KEY = ON", null);
      if (statisticsNorecompute)
        AppendOptionsList(ref appendedCount, builder, skipOptionsWithOn ? "STATISTICS_NORECOMPUTE" : "STATISTICS_NORECOMPUTE = ON", null);
      if (!skipOptionsWithOn) {
        if (!allowRowLocks)
          AppendOptionsList(ref appendedCount, builder, "ALLOW_ROW_LOCKS = OFF", null);
        if (!allowPageLocks)
          AppendOptionsList(ref appendedCount, builder, "ALLOW_PAGE_LOCKS = OFF", null);
      }
      // The count tells the caller whether anything was written, and so whether a surrounding
      // option clause is needed.
      return appendedCount;
    }

    /// <summary>
    /// The post-increment puts ", " before every item except the first. A null argument appends the
    /// format text as it stands; otherwise FormatDdl fills {0} with the argument.
    /// </summary>
    protected static void AppendOptionsList(ref int appendedCount, StringBuilder builder, string format, object argument) {
      if (appendedCount++ > 0)
        builder.Append(", ");
      
      if (argument != null)
        builder.Append(DbObject.FormatDdl(format, argument));
      else
        builder.Append(format);
    }
    #endregion

    #region DbObject members

    protected override string GetColumnsSql(SchemaType schemaType, object[] criteria, string schemaCriteria) {
       return null;
    }

    protected override void InternalCreateColumns(IDataReader reader, IList list,
      IAsyncOperation asyncOperation) {

    }

    /// <summary>
    /// Columns are matched to sortOrder by position, so sortOrder needs at least as many entries as
    /// the collection passed in. Example: columns a and b with orders "ASC" and "DESC" give "(a, b
    /// DESC)".
    /// </summary>
    protected void AppendColumnsText(StringBuilder builder, DbObjectCollection columns, bool useSortOrder) {
      builder.Append('(');

      for (int i = 0; i < columns.Count; i++) {
        builder.Append(columns[i].ValidName);
        if (useSortOrder)
          if (sortOrder != null && sortOrder[i] != "ASC")
            builder.Append(" DESC");
        if (i < columns.Count - 1)
          builder.Append(", ");
      }

      builder.Append(')');
    }

    #endregion

    #region Difference

    public virtual IDbDifference GetDifference(IDbObject target, IOptionGroup options) {
      // Sized by the virtual PropertiesCount so subclasses can add states; any entry this method
      // doesn't set keeps the enum's default value.
      DifferencePropertyStates[] propertyStates = new DifferencePropertyStates[PropertiesCount];

      SqlIndex targetObj = (SqlIndex)target;

      // If the column mapping fails, sort order is marked NotEqual without comparing entries;
      // otherwise entries are compared by position when both lists exist, and the state is left
      // untouched when they all match.
      bool byColumnsAlgoritm = Difference<SqlIndex>.MappingByColumnsAlgorithm(this, targetObj, SqlNameConverter.Instance);
      propertyStates[SqlIndexDifference.ColumnsState] = byColumnsAlgoritm  ? DifferencePropertyStates.Equal : DifferencePropertyStates.NotEqual;
      
      if (!byColumnsAlgoritm)
        propertyStates[SqlIndexDifference.ColumnsSortOrderState] = DifferencePropertyStates.NotEqual;
      else if (sortOrder != null && targetObj.sortOrder != null)
        for (int i = 0; i < sortOrder.Count; i++)
          if (sortOrder[i] != targetObj.sortOrder[i]) {
            propertyStates[SqlIndexDifference.ColumnsSortOrderState] = DifferencePropertyStates.NotEqual;
            break;
          }
          
      propertyStates[SqlIndexDifference.PadIndexState] = (padIndex == targetObj.PadIndex) ? DifferencePropertyStates.Equal : DifferencePropertyStates.NotEqual;
      propertyStates[SqlIndexDifference.FillFactorState] = (fillfactor == targetObj.fillfactor) ? DifferencePropertyStates.Equal : DifferencePropertyStates.NotEqual;
      propertyStates[SqlIndexDifference.AllowRowLocksState] = (allowRowLocks == targetObj.AllowRowLocks) ? DifferencePropertyStates.Equal : DifferencePropertyStates.NotEqual;
      propertyStates[SqlIndexDifference.AllowPageLocksState] = (allowPageLocks == targetObj.AllowPageLocks) ? DifferencePropertyStates.Equal : DifferencePropertyStates.NotEqual;
      propertyStates[SqlIndexDifference.IgnoreDupKeyState] = (ignoreDupKey == targetObj.IgnoreDupKey) ? DifferencePropertyStates.Equal : DifferencePropertyStates.NotEqual;
      propertyStates[SqlIndexDifference.StatisticsNorecomputeState] = (statisticsNorecompute == targetObj.statisticsNorecompute) ? DifferencePropertyStates.Equal : DifferencePropertyStates.NotEqual;
      
      // Names are compared through SqlNameConverter rather than by plain string equality.
      propertyStates[SqlIndexDifference.NameState] = Difference<SqlIndex>.MappingByNameAlgorithm(this, targetObj, SqlNameConverter.Instance) ? DifferencePropertyStates.Equal : DifferencePropertyStates.NotEqual;
      
      // Stays null when every compared property matched, which tells the caller there is no
      // difference to sync.
      SqlIndexDifference difference = null;
      foreach (DifferencePropertyStates propState in propertyStates)
        if (propState == DifferencePropertyStates.NotEqual) {
           difference = new SqlIndexDifference(this, targetObj, propertyStates, options);
           break;
        }

      return difference;      
    }

    /// <summary>
    /// The number of properties of this class.
    /// </summary>
    protected virtual int PropertiesCount {
      // Returns 19, which covers every state constant in SqlIndexDifference.
      get { return SqlIndexDifference.PropertiesCount; }
    }

    #endregion

    #region IScriptActionView members

    /// <summary>
    /// Rename builds DDL that renames the index to "tmp_devart_" plus its current name; any other
    /// action type returns null.
    /// </summary>
    public virtual string GetActionScript(ScriptAction action, IOptionGroup options, IServerInformation serverInformation) {
     
      switch (action.Type) {
        case OperationType.Drop:
         return GetDropText(options, serverInformation);

        case OperationType.Add:
         return GetDdlText(options, serverInformation);

        case OperationType.Rename:
          return RenameScriptBuilder.BuildRenameDdl(this, "tmp_devart_" + Name);

        default: return null;
      }
    }

    /// <summary>
    /// Gives the group heading for an action type, and null for types other than add, drop and
    /// rename.
    /// </summary>
    public virtual string GetActionTypeDescription(ScriptAction action) {
      switch (action.Type) {
        case OperationType.Add:
          return DbObjectSR.CreateIndexes;
        case OperationType.Drop:
          return DbObjectSR.DropIndexes;
        case OperationType.Rename:
          return DbObjectSqlSR.Rename;
      }

      return null;
    }

    /// <summary>
    /// Fills the index name into the resource format string; the rename text also includes the same
    /// "tmp_devart_" name that GetActionScript uses.
    /// </summary>
    public virtual string GetActionDescription(ScriptAction action) {
      switch (action.Type) {
        case OperationType.Add:
          return DbObject.FormatDdl(DbObjectSR.CreateIndex, Name);
        case OperationType.Drop:
          return DbObject.FormatDdl(DbObjectSR.DropIndex, Name);
        case OperationType.Rename:
          return DbObject.FormatDdl(DbObjectSqlSR.RenameDescription, Name, "tmp_devart_" + Name);
      }
      return null;
    }

    #endregion
  }

}
