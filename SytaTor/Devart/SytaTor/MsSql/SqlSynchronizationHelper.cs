/*
 * Builds SQL Server statement text used during synchronization: transaction control, session
 * options, database backup, and statements that drop or re-create foreign keys. A single shared
 * instance is created on first access to Instance. All methods return text and do not touch a
 * connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;

using Devart.SytaTor.Compare;
using Devart.SytaTor.Compare.Statements;
using Devart.SytaTor.DbObjects.Sql;
using Devart.SytaTor.Utils;
using Devart.SytaTor.Interfaces;

namespace Devart.SytaTor.MsSql
{
	public class SqlSynchronizationHelper : SynchronizationHelper
	{
		/// <summary>
		/// Created lazily on the first read of Instance.
		/// </summary>
		private static SqlSynchronizationHelper instance;

		public static SqlSynchronizationHelper Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new SqlSynchronizationHelper();
				}

				return instance;
			}
		}

		private static string BackupExtension = ".bak";

		public override IDictionary<IDbTable, ICollection<string>> EnableForeignKeys(IList<IDbTable> processingObjects, bool enable)
		{
			// Stays null when no table has a foreign key, including for an empty list, so callers
			// get null and not an empty dictionary.
			IDictionary<IDbTable, ICollection<string>> result = null;

			foreach (IDbTable table in processingObjects)
			{
				if (table.Constraints != null)
				{
					foreach (IDbObject constraint in table.Constraints)
					{
						IDbForeignKey fk = constraint as IDbForeignKey;
						if (fk != null)
						{
							if (result == null)
							{
								result = new Dictionary<IDbTable, ICollection<string>>();
							}
							IList<string> statements = null;
							// A table with several foreign keys collects all their statements in
							// one list. The stored values are List<string>, so the cast back to
							// IList<string> holds.
							if (result.ContainsKey(table))
							{
								statements = (IList<string>)result[table];
							}
							else
							{
								statements = new List<string>();
								result.Add(new KeyValuePair<IDbTable, ICollection<string>>(table, statements));
							}
							CreateForeignKeyStatements(statements, fk, enable);
						}
					}
				}
			}
			return result;
		}

		public override string BeginCommit()
		{
			return "BEGIN TRANSACTION";
		}

		public override string EndCommit()
		{
			// Commits only when a transaction is still open. With XACT_ABORT ON, an error may
			// already have rolled it back, and a bare COMMIT would then fail.
			return "IF @@TRANCOUNT>0 COMMIT TRANSACTION";
		}

		public override string Rollback()
		{
			return "ROLLBACK";
		}

		public override string GenerateBackup(string databaseName, string path)
		{
			string databaseFileName = Path.Combine(path, databaseName);

			// The file name is the path plus the database name, then _yyyy_mm_dd from date style
			// 102, _hh_mi from the first five characters of time style 108, and .bak. For example,
			// path P and database Sales give P\Sales_yyyy_mm_dd_hh_mi.bak. Quotes in the path are
			// doubled for the N'' literal, while the database name is inserted as given. WITH INIT
			// overwrites the backup sets already in that file.
			string result = string.Format(CultureInfo.InvariantCulture, @"DECLARE @filepath NVARCHAR(1024);
SET @filepath = /*define base part*/ N'{1}_' +
 /*append date*/ REPLACE(CONVERT(NVARCHAR(10), GETDATE(), 102), N'.', N'_') + N'_' +
 /*append time*/ REPLACE(CONVERT(NVARCHAR(5), GETDATE(), 108), N':', N'_') + N'{2}';
BACKUP DATABASE {0} TO DISK = @filepath WITH INIT;", databaseName, databaseFileName.Replace("'", "''"), BackupExtension);

			return result;
		}

		public override string GenerateCreateBackupPath(string path)
		{
			// xp_create_subdir runs only when OBJECT_ID finds it; a null path is formatted as
			// empty text.
			string result = string.Format(@"IF OBJECT_ID('xp_create_subdir') IS NOT NULL
  EXEC xp_create_subdir '{0}';", path == null ? null : path.Replace("'", "''"));

			return result;
		}

		public override string UseDatabase(string databaseName)
		{
			return string.Format(CultureInfo.InvariantCulture, "USE {0}", databaseName);
		}

		public override ICollection<string> SetServerOptions(IOptionGroup options)
		{
			ICollection<string> statements = new List<string>();

			// The fixed language and ymd date format make date literals parse in year-month-day
			// order whatever the server defaults are.
			statements.Add("SET LANGUAGE 'US_ENGLISH'");
			statements.Add("SET DATEFORMAT ymd");

			List<string> setSettings = new List<string>();
			List<string> setNoSettings = new List<string>();

			setNoSettings.Add("NUMERIC_ROUNDABORT");
			setNoSettings.Add("IMPLICIT_TRANSACTIONS");
			setSettings.Add("ARITHABORT");

			// The option value must be a boxed bool. When it is set, the results are "SET
			// ARITHABORT, XACT_ABORT ON" and "SET NUMERIC_ROUNDABORT, IMPLICIT_TRANSACTIONS OFF";
			// otherwise XACT_ABORT moves to the OFF list.
			if ((bool)options.GetValue("ExecuteAsSingleTransaction"))
			{
				setSettings.Add("XACT_ABORT");
			}
			else
			{
				setNoSettings.Add("XACT_ABORT");
			}

			statements.Add(AddAllStatements("ON", setSettings));
			statements.Add(AddAllStatements("OFF", setNoSettings));

			return statements;
		}

		private static string AddAllStatements(string prefix, IList<string> statements)
		{
			// An empty list yields an empty string, not "SET ON"; SetServerOptions always passes
			// non-empty lists.
			if (statements.Count == 0)
			{
				return string.Empty;
			}

			StringBuilder builder = new StringBuilder();

			builder.Append("SET");
			builder.Append(" ");

			// Commas go only between names: "SET " then "A, B " then the prefix gives "SET A, B
			// ON".
			for (int i = 0; i < statements.Count; i++)
			{
				builder.Append(statements[i]);
				if (i < statements.Count - 1)
				{
					builder.Append(",");
				}
				builder.Append(" ");
			}

			builder.Append(prefix);

			return builder.ToString();
		}

		private static void CreateForeignKeyStatements(IList<string> statements, IDbForeignKey fk, bool enable)
		{
			// Casts to SqlForeignKey, so other implementations throw.
			SqlForeignKey sqlFk = (SqlForeignKey)fk;

			string tableName = ((DbObjects.DbObject)fk.OwnerObject).NameWithSchema;
			string fkName = SqlNameConverter.Instance.Validate(sqlFk.Name, ValidateOptions.QuoteAll);
			// Disabling drops the constraint outright; enabling re-creates it from its stored
			// columns, referenced table and rules.
			if (!enable)
			{
				statements.Add(String.Format(CultureInfo.InvariantCulture, "ALTER TABLE {0} DROP CONSTRAINT {1}", tableName, fkName));
				return;
			}
			// WITH NOCHECK adds the key back without checking the rows already in the table.
			StringBuilder builder = new StringBuilder(String
				.Format(CultureInfo.InvariantCulture, "ALTER TABLE {0} WITH NOCHECK ADD CONSTRAINT {1} FOREIGN KEY ",
				tableName,
				fkName));

			SqlSynchronizationHelper.FormatColumns(builder, sqlFk.Columns, sqlFk.Columns.Count);
			builder.Append(" REFERENCES ");
			builder.Append(SqlNameConverter.Instance.Build(SchemaObjectNameFormat.NameWithSchema, fk.ReferencedTableOwner, fk.ReferencedTableName));
			FormatColumns(builder, fk.ReferencedColumns, fk.ReferencedColumns.Count);
			builder.AppendFormat(CultureInfo.InvariantCulture, " ON DELETE {0} ON UPDATE {1}", sqlFk.DeleteRule, sqlFk.UpdateRule);

			if (sqlFk.IsNotForReplication)
			{
				builder.Append(" NOT FOR REPLICATION");
			}

			statements.Add(builder.ToString());

			// A key that was disabled is re-created and then set to NOCHECK again, so it ends in
			// its earlier state.
			if (!sqlFk.Enabled)
			{
				statements.Add(String.Format(CultureInfo.InvariantCulture, "ALTER TABLE {0} NOCHECK CONSTRAINT {1}", tableName, fkName));
			}
		}

		private static void FormatColumns(StringBuilder builder, System.Collections.IEnumerable columns, int count)
		{
			// Zero columns add nothing, not even parentheses. Otherwise count is decremented for
			// each item and a separator follows while it stays above zero, so columns a and b give
			// (a, b), with each name quoted.
			if (count <= 0)
			{
				return;
			}
			builder.Append('(');

			foreach (object column in columns)
			{
				builder.Append(SqlNameConverter.Instance.Validate(column.ToString(), ValidateOptions.QuoteAll));
				count--;
				if (count > 0)
				{
					builder.Append(", ");
				}
			}
			builder.Append(')');
		}
	}
}
