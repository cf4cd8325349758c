/*
 * Models a SQL Server XML index as a kind of SqlIndex: it reads primary and secondary settings
 * from a data reader row, copies them onto clones, writes CREATE XML INDEX DDL and compares two
 * such indexes. Data comes in through InitializeFromReader and moves between instances through
 * CopyTo. GetDdlText and GetDifference then use it. GetDifference marks property slots 1, 3, 11
 * and 12 in a state array whose size is PropertiesCount.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Globalization;

using Devart.Shell;
using Devart.SytaTor;
using Devart.SytaTor.MsSql;

namespace Devart.SytaTor.DbObjects.Sql
{
  public class SqlXmlIndex : SqlIndex
  {
    public SqlXmlIndex(string name, DbObject table)
      : base(name, table)
    {
    }

    /// <summary>
    /// Starts from an empty name and relies on the reader initialization to fill the index from the
    /// current row.
    /// </summary>
    public SqlXmlIndex(IDataReader reader, DbObject table)
      : this("", table)
    {
      base.InitializeFromReader(reader);
    }

    #region Properties
    string _primaryIndex;
    public string PrimaryIndex
    {
      get { return _primaryIndex; }
      set { _primaryIndex = value; }
    }

    string _secondaryIndexType;
    public string SecondaryIndexType
    {
      get { return _secondaryIndexType; }
      set { _secondaryIndexType = value; }
    }

    bool _isPrimary;
    public bool IsPrimary
    {
      get { return _isPrimary; }
      set { _isPrimary = value; }
    }
    #endregion Properties

    public override void InitializeFromReader(IDataReader reader, bool isReaderComplex)
    {
      base.InitializeFromReader(reader, isReaderComplex);
      // The row must hold is_primary, parent_index and secondary_type_desc, because GetOrdinal
      // throws on a missing column and GetString throws on a null value.
      _isPrimary = reader.GetBoolean(reader.GetOrdinal("is_primary"));
      _primaryIndex = reader.GetString(reader.GetOrdinal("parent_index"));
      _secondaryIndexType = reader.GetString(reader.GetOrdinal("secondary_type_desc"));
    }

    #region ICloneable Members
    public override object Clone()
    {
      SqlXmlIndex item = new SqlXmlIndex(this.Name, OwnerObject);
      CopyTo(item);
      return item;
    }
    #endregion

    #region IDbObject Members

    public override void CopyTo(DbObject o)
    {
      // The copy's own owner serves as the destination table, which is null when that owner is not
      // an IDbTable.
      CopyTo(o, (IDbTable)(o.OwnerObject as IDbTable));
    }

    public override void CopyTo(DbObject o, IDbTable destTable)
    {
      base.CopyTo(o, destTable);
      // The cast throws when the copy is not a SqlXmlIndex.
      SqlXmlIndex xmlIndex = (SqlXmlIndex)o;
      xmlIndex._primaryIndex = _primaryIndex;
      xmlIndex._secondaryIndexType = _secondaryIndexType;
      xmlIndex.IsPrimary = _isPrimary;
    }

    #endregion

    private const string templateCreateXMLIndex =
"CREATE {0}XML INDEX {1}\r\n  ON {2} ({3})";

    public override string GetDdlText(IOptionGroup options, IServerInformation serverInformation)
    {
      StringBuilder stringBuilder = new StringBuilder(256);

      // Only the first column is used, so a primary index renders as "CREATE PRIMARY XML INDEX
      // <name>\r\n  ON <table> (<column>)".
      stringBuilder.AppendFormat(CultureInfo.InvariantCulture, templateCreateXMLIndex,
        _isPrimary ? "PRIMARY " : String.Empty, ValidName, OwnerObject.GetFullName(OwnerObject.Name, options, serverInformation),
        columns[0].ValidName);
      // A secondary index names its primary in USING XML INDEX, always qualified. It adds FOR
      // <type> only when a secondary type is set.
      if (!_isPrimary)
      {
        stringBuilder.AppendFormat(CultureInfo.InvariantCulture, "\r\n  USING XML INDEX {0}", SqlNameConverter.Instance.Validate(_primaryIndex, ValidateOptions.IsUnicode | ValidateOptions.QualifyAlways));
        if (!String.IsNullOrEmpty(_secondaryIndexType))
        {
          stringBuilder.AppendFormat(" FOR {0}", _secondaryIndexType);
        }
      }
      AppendIndexOptions(stringBuilder);

      return stringBuilder.ToString();
    }

    internal override int AppendIndexOptions(StringBuilder builder)
    {
      // Remembers where the options begin so that "WITH (" can be inserted before them after the
      // base has appended them. For example, base output T with count 1 becomes "\r\n  WITH (T)",
      // and with count 0 nothing is added.
      int position = builder.Length;
      int optionsCount = base.AppendIndexOptions(builder);
      if (optionsCount > 0)
      {
        builder.Insert(position, "\r\n  WITH (");
        builder.Append(")");
      }
      return optionsCount;
    }

    public override IDbDifference GetDifference(IDbObject target, IOptionGroup options)
    {
      // When IgnoreIndexes is set, no difference is reported for this index.
      if ((bool)DbObject.GetOptionValue(options, "IgnoreIndexes", false))
        return null;
      SqlIndexDifference baseDif = (SqlIndexDifference)base.GetDifference(target, options);
      // Reusing the base array adds these flags to the base's flags. Otherwise a fresh array of 13
      // default states is used.
      DifferencePropertyStates[] states = baseDif != null ? baseDif.PropertyStates : new DifferencePropertyStates[PropertiesCount];

      SqlXmlIndex target2 = target as SqlXmlIndex;
      if (target2.IsPrimary != _isPrimary)
        states[11] = DifferencePropertyStates.Exists;
      if (!String.Equals(target2.SecondaryIndexType, _secondaryIndexType, StringComparison.OrdinalIgnoreCase))
        states[12] = DifferencePropertyStates.Exists;
      if (!String.Equals(target2.Owner, Owner, StringComparison.OrdinalIgnoreCase))
        states[3] = DifferencePropertyStates.Exists;
      // The column lists differ when their counts differ or when the names at any position differ,
      // so order matters.
      if (target2.Columns.Count != columns.Count)
        states[1] = DifferencePropertyStates.Exists;
      else
      {
        for (int i = 0; i < columns.Count; i++)
        {
          if (SqlNameConverter.Instance.Compare(target2.columns[i].Name, columns[i].Name, false) != 0)
          {
            states[1] = DifferencePropertyStates.Exists;
            break;
          }
        }
      }
      // A new difference is built only when the base found none and a slot was marked here.
      if (baseDif == null)
        foreach (DifferencePropertyStates state in states)
          if ((state & DifferencePropertyStates.Exists) != 0)
          {
            baseDif = new SqlIndexDifference(this, target2, states, options);
            break;
          }

      return baseDif;
    }

    protected override int PropertiesCount
    {
      get
      {
        // Thirteen slots leave room for indexes 11 and 12, which GetDifference uses.
        return 13;
      }
    }

    #region IDbAction members

    public override string GetActionTypeDescription(ScriptAction action)
    {
      // Any action other than Create or Drop gets a null description.
      switch (action.Type)
      {
        case DbActions.Create: return DbObjectSqlSR.CreateXmlIndexes;
        case DbActions.Drop: return DbObjectSqlSR.DropXmlIndexes;
        default: return null;
      }
    }

    public override string GetActionDescription(ScriptAction action)
    {
      switch (action.Type)
      {
        case DbActions.Create: return DbObject.FormatDdl(DbObjectSqlSR.CreateXmlIndex, Name);
        case DbActions.Drop: return DbObject.FormatDdl(DbObjectSqlSR.DropXmlIndex, Name);
        default: return null;
      }
    }
    #endregion
  }
}
