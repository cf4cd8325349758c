/*
 * Adapts the generic data editor to PostgreSQL by deciding which column types may be filtered and
 * which filter or menu commands a type supports, building table filters and assigning custom
 * editors to columns. CreateCustomEditors walks the table's columns and picks an editor kind from
 * each column's .NET type. It gets the editor through CreateRepositoryEditor and stores it in the
 * column's extended properties under "Editor". Timestamp and DateTime columns also read the schema
 * table stored under "Schema".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using Devart.Data.PostgreSql;
using JallaRel.Data;

using Devart.Common;
using Devart.Shell;

using Devart.SytaTor;
using Devart.SytaTor.Data;
using Devart.SytaTor.DataEditor;
using DevExpress.XtraEditors.Repository;
using BitArrayRepository;
using PgSqlDateTimeRepository;

namespace PgSqlDataEditorAdapters
{
	internal sealed class PgSqlDataEditorTableAdapter : DataEditorTableAdapter
	{
    /// <summary>
    /// Types for which ordering and condition filters are refused, while equality filters stay
    /// allowed.
    /// </summary>
    private List<Type> m_noFilterByInListTypes;
    /// <summary>
    /// Column types that cannot be filtered at all; they are matched by exact type, so a derived
    /// type does not match.
    /// </summary>
    private List<Type> m_noFilterableTypes;
    /// <summary>
    /// Filter commands that are denied for the types in m_noFilterByInListTypes.
    /// </summary>
    private List<string> m_noInLowerAscNeededFilters;

    public PgSqlDataEditorTableAdapter(IIocContainer iocContainer) : base(iocContainer)
    {
      m_noFilterByInListTypes = new List<Type>()
      {
        typeof(Boolean),
        typeof(PgSqlInterval)
      };
      m_noFilterableTypes = new List<Type>()
      {
        typeof(PgSqlInet),
        typeof(PgSqlMacAddr),
        typeof(PgSqlCircle),
        typeof(PgSqlPath),
        typeof(PgSqlBox),
        typeof(PgSqlLSeg),
        typeof(PgSqlPoint),
        typeof(PgSqlPolygon),
        typeof(BitArray),
        typeof(PgSqlArray),
        typeof(PgSqlRow),
        typeof(PgSqlBlob)
      };
      m_noInLowerAscNeededFilters = new List<string>()
      {
        "FilterMore",
        "FilterMoreOrEqual",
        "FilterLess",
        "FilterLessOrEqual",
        "FilterCondition"
      };
    }

    public override bool CheckIfColumnCanBeFiltered(Type columnType)
    {
      return !m_noFilterableTypes.Contains(columnType);
    }

    /// <summary>
    /// Returns false for ordering or condition filters on boolean or interval columns and for the
    /// generate-as-insert menu command, and true for every other pair; for example (bool,
    /// "FilterLess") gives false while (bool, "FilterEqual") gives true.
    /// </summary>
    public override bool CheckCommandSupportedForType(Type columnType, string command)
    {
      switch (command)
      {
        case "FilterEqual":
        case "FilterNotEqual":
        case "FilterMore":
        case "FilterMoreOrEqual":
        case "FilterLess":
        case "FilterLessOrEqual":
        case "FilterCondition":
          {
            if (m_noFilterByInListTypes.Contains(columnType))
            {
              if (m_noInLowerAscNeededFilters.Contains(command))
                return false;
            }
            break;
          }
        case "DataViewPopupMenuGenerateAsInsertMenu":
          return false;
      }
      return true;
    }

    public override DataTable RetrieveSchemaTable(IDbDataTable table)
    {
      // The table must be a DbDataTable, or the cast throws.
      return ((DbDataTable)table).SchemaTable;
    }

    /// <summary>
    /// For schema public and table a'b this yields schema_name = 'public' AND table_name = 'a''b';
    /// a null name formats as an empty literal.
    /// </summary>
    protected override string GetTableFilter(string databaseName, string schemaName, string tableName)
    {
      return string.Format(CultureInfo.InvariantCulture,
        "schema_name = '{0}' AND table_name = '{1}'", EscapeLiteral(schemaName), EscapeLiteral(tableName));
    }

    private static string EscapeLiteral(string value)
    {
      // Doubling single quotes keeps the name inside its SQL literal.
      return value == null ? null : value.Replace("'", "''");
    }

    /// <summary>
    /// Maps the editor kind to a PostgreSQL-specific repository item and passes kinds not handled
    /// here to the base implementation; the cases shown ignore columnType.
    /// </summary>
    public override object CreateRepositoryEditor(RepositoryEditorType editorType, Type columnType)
    {
      switch (editorType)
      {
        case RepositoryEditorType.BuiltIn:
          {
            PgSqlTimeStampRepositoryItem dateEdit = new PgSqlTimeStampRepositoryItem();
            dateEdit.FormatOptionName = "DateEditFormat";
            dateEdit.FormatOptionGroupName = "DataEditor";
            return dateEdit;
          }
        case RepositoryEditorType.TextEdit:
          return new RepositoryItemClobEdit();
        case RepositoryEditorType.BitArrayEdit:
          return new BitArrayRepositoryItem();
      }
		  return base.CreateRepositoryEditor(editorType, columnType);
    }

    protected override void CreateCustomEditors(IDbDataTable dataTable)
    {
      // May be null; it is read only for timestamp or DateTime columns.
      DataTable schemaTable = dataTable.ExtendedProperties["Schema"] as DataTable;
      // Column types not listed below get no editor from this loop.
      for (int columnIndex = 0; columnIndex < dataTable.Columns.Count; columnIndex++)
      {
        Type columnType = dataTable.Columns[columnIndex].DataType;
        if (columnType == typeof(BitArray))
        {
          RepositoryItem repository = CreateRepositoryEditor(RepositoryEditorType.BitArrayEdit, null) as RepositoryItem;
          dataTable.Columns[columnIndex].ExtendedProperties["Editor"] = repository;
        }
        else if (columnType == typeof(PgSqlBlob))
        {
          RepositoryItem repository = CreateRepositoryEditor(RepositoryEditorType.TextEdit, null) as RepositoryItem;
          dataTable.Columns[columnIndex].ExtendedProperties["Editor"] = repository;
        }
        else if (columnType == typeof(PgSqlRow))
        {
          RepositoryItem repository = CreateRepositoryEditor(RepositoryEditorType.TextEdit, null) as RepositoryItem;
          dataTable.Columns[columnIndex].ExtendedProperties["Editor"] = repository;
        }
        else if (columnType == typeof(String))
        {
          RepositoryItem repository = CreateRepositoryEditor(RepositoryEditorType.TextEdit, null) as RepositoryItem;
          dataTable.Columns[columnIndex].ExtendedProperties["Editor"] = repository;
        }
        else if (columnType == typeof(PgSqlText))
        {
          RepositoryItem repository = CreateRepositoryEditor(RepositoryEditorType.TextEdit, null) as RepositoryItem;
          dataTable.Columns[columnIndex].ExtendedProperties["Editor"] = repository;
        }
        else if (columnType == typeof(PgSqlTimeStamp) || columnType == typeof(DateTime))
        {
          // Schema rows are read by column position, so the schema table must list columns in the
          // same order as the data table.
          PgSqlType pgSqlType = (PgSqlType)(schemaTable.Rows[columnIndex][SchemaTableColumn.ProviderType]);
          // Only columns whose provider type is Date get the date editor; other timestamp columns
          // keep the default editor.
          if (pgSqlType == PgSqlType.Date)
          {
            RepositoryItem repository = CreateRepositoryEditor(RepositoryEditorType.BuiltIn, null) as RepositoryItem;
            dataTable.Columns[columnIndex].ExtendedProperties["Editor"] = repository;
          }
        }
        base.CreateCustomEditors(dataTable);
      }
    }
	}
}
