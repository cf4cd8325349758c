/*
 * Builds INSERT, UPDATE, DELETE and SELECT text for one table from a list of column entries, each
 * marked selectable, conditional or orderable and carrying its values. Each Generate method
 * records the statement kind in the clauseType field, then builds the statement from
 * FormatColumns, FormatValues, GenerateWhere and GenerateOrderBy. Those helpers read that field to
 * choose between '*' and a column list, and between '=' and 'IS' for null values. Column names are
 * quoted through NameConverter and values are written by the overridable FormatValue. When the
 * parameters ask for it, the finished text goes through the provider's formatter, and dialects
 * change templates and value writing by overriding the virtual members.
 */
using Devart.Shell;
using Devart.Shell.Utils;
using Devart.Shell.Common.Utils;
using QWhale.Editor.Formatting;
using Devart.SytaTor.Utils;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Devart.SytaTor
{
	/// <summary>
	/// Summary description for DmlGenerator.
	/// </summary>
	public abstract class DmlGenerator : IDmlGenerator
	{
		/// <summary>
		/// Templates filled with String.Format. Only the INSERT, DELETE and SELECT heads can be
		/// changed by dialects, through the virtual format properties below.
		/// </summary>
		private static string SelectConstraint = " WHERE {0}";
		private static string InsertConstraint = " VALUES ({0})";
		private static string UpdateConstraint = "UPDATE {0} SET {1}";
		private static string Delimiter = ", ";
		private static string AsteriskClause = "*";
		private static string DefaultInsertFormat = "INSERT INTO {0}";
		private static string DefaultDeleteFormat = "DELETE FROM {0}";
		private static string DefaultSelectFormat = "SELECT {0} FROM {1}";
		private static string OrderByFormat = " ORDER BY {0}";
		private static string SelectConstraintWithInClause = " IN({0})";
		private static string SelectConstraintAndClsause = " AND ";
		private static string SelectConstraintOrClsause = " OR ";
		protected const string RoundFormat = "ROUND({0}, {1})";

		private IOptionGroup options = null;
		private Guid provider;
		private ICodeFormatter formatter = null;
		private SchemaObjectNameConverter nameConverter;
		/// <summary>
		/// Statement kind for the call in progress. Each Generate method sets it first and
		/// GenerateOrderBy switches it to OrderBy, so it must be set before FormatColumns or
		/// FormatConstraint run; after GenerateSelect it is left at OrderBy.
		/// </summary>
		private ClauseType clauseType;

		#region Properties
		public ICodeFormatter Formatter
		{
			get 
			{
				// Created on first use from the language service that the provider service returns
				// for this generator's provider id, unless a formatter was assigned. It is read
				// only when DmlParameters.UseFormatter is set.
				if (this.formatter == null)
				{
					IDbLanguageService service = ServiceManager.GetService<IDatabaseProviderService>()[this.provider].CreateObject("LanguageService") as IDbLanguageService;
					this.formatter = service.CreateFormatter();
				}
				return this.formatter; 
			}
			set { this.formatter = value; }
		}

		public virtual IOptionGroup Options
		{
			get
			{
				return this.options;
			}
			set
			{
				this.options = value;
			}
		}

		public virtual Guid Provider
		{
			get
			{
				return this.provider;
			}
		}

		protected ClauseType ClauseType
		{
			get { return this.clauseType; }
			set { this.clauseType = value; }
		}

		protected SchemaObjectNameConverter NameConverter
		{
			get { return this.nameConverter; }
			set { this.nameConverter = value; }
		}

		protected virtual string InsertFormat
		{
			get { return DmlGenerator.DefaultInsertFormat; }
		}

		protected virtual string DeleteFormat
		{
			get { return DmlGenerator.DefaultDeleteFormat; }
		}

		protected virtual string SelectFormat
		{
			get { return DmlGenerator.DefaultSelectFormat; }
		}

		protected virtual string FromFormat
		{
			get { return " FROM {0}"; }
		}
		#endregion

		/// <summary>
		/// NameConverter stays null after this constructor, and every path that writes a column
		/// name reads it, so a derived class must assign it before generating.
		/// </summary>
		protected DmlGenerator(Guid provider)
		{
			this.provider = provider;
		}

		/// <summary>
		/// A generator of the provider whose container this is; names are quoted by the
		/// provider's name converter.
		/// </summary>
		protected DmlGenerator(IIocContainer container)
			: this(Constants.PgSqlProviderId)
		{
			// Without a registered converter, NameConverter stays null as with the Guid
			// constructor; the 'as' cast also gives null when the registered converter is not a
			// SchemaObjectNameConverter.
			if (container.IsRegistered<ISchemaObjectNameConverter>())
				this.nameConverter = container.Resolve<ISchemaObjectNameConverter>() as SchemaObjectNameConverter;
		}

		#region IDmlGenerator Members

		public virtual string GenerateInsert(DmlParameters dmlParams, IList<DmlColumnInfo> dmlValues)
		{
			CheckSchemaObjectName(dmlParams);

			this.clauseType = ClauseType.Insert;

			StringBuilder sb = new StringBuilder(256);
			sb.AppendFormat(InsertFormat, dmlParams.ObjectFullName);

			// A count of -1 leaves out the column list, giving 'INSERT INTO t VALUES (...)'.
			// Otherwise the selectable columns are always listed, because the Insert clause type
			// keeps FormatColumns from collapsing them to '*'.
			if (dmlParams.ObjectColumnsCount != -1)
				sb.AppendFormat("({0})", this.FormatColumns(dmlValues, dmlParams.ObjectColumnsCount));

			bool hasNulls = false;
			// Nulls are kept (skipNulls is false), and every value of every entry is written in
			// list order, conditional entries included, so the values must line up with the listed
			// columns.
			string valuesClause = this.FormatValues(dmlParams, dmlValues, false, ref hasNulls);
			// With no values at all, the statement ends after the table name or column list.
			if (!String.IsNullOrEmpty(valuesClause))
				sb.AppendFormat(InsertConstraint, valuesClause);

			if (dmlParams.UseFormatter)
				return this.Formatter.FormatText(sb.ToString());
			else
				return sb.ToString();
		}

		public virtual string GenerateUpdate(DmlParameters dmlParams, IList<DmlColumnInfo> dmlValues)
		{
			CheckSchemaObjectName(dmlParams);
			CheckDmlColumnList(dmlValues);

			this.clauseType = ClauseType.Update;

			StringBuilder setClause = new StringBuilder(256);
			// Each value of a non-conditional entry becomes its own 'col = value' pair;
			// conditional entries are left for the WHERE clause.
			foreach (DmlColumnInfo dmlInfo in dmlValues)
			{
				if (!dmlInfo.IsConditional)
				{
					for (int i = 0; i < dmlInfo.Values.Count; i++)
					{
						if (setClause.Length > 0)
							setClause.Append(Delimiter);
						setClause.Append(this.FormatConstraint(dmlParams, dmlInfo, dmlInfo.Values[i], false));
					}
				}
			}

			// Nothing to assign gives an empty string instead of a statement.
			if (setClause.Length == 0)
				return String.Empty;

			StringBuilder sb = new StringBuilder(UpdateConstraint.Length + setClause.Length);
			sb.AppendFormat(CultureInfo.InvariantCulture, UpdateConstraint, dmlParams.ObjectFullName, setClause);

			string whereClause = this.GenerateWhere(dmlParams, dmlValues);
			// No conditional entry means no WHERE, and again an empty string, so no UPDATE is
			// built that would cover every row. For example, qty=[7] plain and id=[5] conditional
			// give 'UPDATE t SET qty = 7 WHERE id = 5'.
			if(string.IsNullOrEmpty(whereClause))
				return string.Empty;
			else
				sb.Append(whereClause);

			if(dmlParams.UseFormatter)
				return this.Formatter.FormatText(sb.ToString());
			else
				return sb.ToString();
		}

		public virtual string GenerateDelete(DmlParameters dmlParams, IList<DmlColumnInfo> dmlValues)
		{
			CheckSchemaObjectName(dmlParams);
			CheckDmlColumnList(dmlValues);

			this.clauseType = ClauseType.Delete;

			StringBuilder sb = new StringBuilder(256);
			sb.AppendFormat(DeleteFormat, dmlParams.ObjectFullName);

			string whereClause = this.GenerateWhere(dmlParams, dmlValues);
			// Without conditional entries the DELETE has no WHERE and covers the whole table.
			if(!string.IsNullOrEmpty(whereClause))
				sb.Append(whereClause);

			if(dmlParams.UseFormatter)
				return this.Formatter.FormatText(sb.ToString());
			else
				return sb.ToString();
		}

		public virtual string GenerateSelect(DmlParameters dmlParams, IList<DmlColumnInfo> dmlValues)
		{
			CheckSchemaObjectName(dmlParams);
			CheckDmlColumnList(dmlValues);

			this.clauseType = ClauseType.Select;

			StringBuilder sb = new StringBuilder(256);
			string objectFullName = dmlParams.ObjectFullName;


			// An ObjectColumnsCount of -1, or every one of the object's columns being selectable,
			// gives 'SELECT * FROM t'.
			sb.AppendFormat(SelectFormat, this.FormatColumns(dmlValues, dmlParams.ObjectColumnsCount), objectFullName);
			string clause = this.GenerateWhere(dmlParams, dmlValues);
			if (!String.IsNullOrEmpty(clause))
				sb.Append(clause);
			clause = this.GenerateOrderBy(dmlValues);
			if (!String.IsNullOrEmpty(clause))
				sb.Append(clause);

			if (dmlParams.UseFormatter)
				return this.Formatter.FormatText(sb.ToString());
			else
				return sb.ToString();
		}
		#endregion

		/// <summary>
		/// The select list of a data comparison: the columns as FormatColumn writes them outside a
		/// statement's clauses (ClauseType.None), where a dialect applies the comparison options.
		/// </summary>
		public string GenerateCompareColumns(IList<DmlColumnInfo> dmlColumns)
		{
			this.clauseType = ClauseType.None;
			// Passing 0 keeps the list explicit, because the '*' shortcut needs a non-zero
			// selectable count equal to the column count.
			return this.FormatColumns(dmlColumns, 0);
		}

		protected string FormatColumns(IList<DmlColumnInfo> dmlColumns, int objectColumnsCount)
		{
			// An empty list gives empty text before the -1 check, so '*' needs at least one entry.
			if (dmlColumns.Count == 0)
				return String.Empty;

			if (objectColumnsCount == -1)
				return DmlGenerator.AsteriskClause;

			StringBuilder sb = new StringBuilder(256);
			List<DmlColumnInfo> selectableColumns = new List<DmlColumnInfo>(dmlColumns.Count);
			foreach (DmlColumnInfo dmlInfo in dmlColumns)
			{
				// An entry already in the list, as List.Contains judges it, is listed once, and
				// first-seen order is kept.
				if (dmlInfo.IsSelectable && !selectableColumns.Contains(dmlInfo))
					selectableColumns.Add(dmlInfo);
			}
			// Outside INSERT, when every column of the object is selectable, "*" replaces the list;
			// for example 3 selectable of 3 gives "*", 2 of 3 lists them.
			if (this.clauseType != ClauseType.Insert && selectableColumns.Count > 0 && selectableColumns.Count == objectColumnsCount)
				return DmlGenerator.AsteriskClause;

			foreach (DmlColumnInfo dmlInfo in selectableColumns)
			{
				if (sb.Length > 0)
					sb.Append(Delimiter);
				sb.Append(this.FormatColumn(dmlInfo));
			}

			return sb.ToString();
		}

		protected string FormatValues(DmlParameters dmlParams, IList<DmlColumnInfo> dmlValues, bool skipNulls, ref bool hasNulls)
		{
			if (dmlValues.Count == 0)
				return string.Empty;

			StringBuilder sb = new StringBuilder(dmlValues.Count * 4);
			foreach (DmlColumnInfo dmlInfo in dmlValues)
			{
				// Entries without a Values list add nothing.
				if (dmlInfo.Values != null)
				{
					for (int i = 0; i < dmlInfo.Values.Count; i++)
					{
						object value = dmlInfo.Values[i];
						// With skipNulls, a null value is left out and only reported through
						// hasNulls. This method sets hasNulls but never clears it, so the caller
						// starts it at false.
						if (skipNulls && MiscUtils.IsNull(value))
							hasNulls = true;
						else
						{
							if (sb.Length > 0)
								sb.Append(Delimiter);
							sb.Append(this.FormatValue(dmlParams, dmlInfo, value));
						}
					}
				}
			}

			if (sb.Length == 0)
				return string.Empty;
			else
				return sb.ToString();
		}

		protected virtual string FormatColumn(DmlColumnInfo dmlColumn)
		{
			return this.NameConverter.Validate(dmlColumn.ColumnName, ValidateOptions.QuotedIfRequired);
		}

		protected virtual string FormatValue(DmlParameters dmlParams, DmlColumnInfo dmlColumn, object value)
		{
			OutputProvider output = new OutputProvider();
			this.FormatValue(output, dmlParams, dmlColumn, value);
			return output.ToString();
		}

		/// <summary>
		/// The default writes value.ToString(); dialects override this to change how values are
		/// written.
		/// </summary>
		protected virtual void FormatValue(OutputProvider output, DmlParameters dmlParams, DmlColumnInfo dmlColumn, object value)
		{
			output.Write(value.ToString());
		}

		protected string GenerateWhere(DmlParameters dmlParams, IList<DmlColumnInfo> dmlValues)
		{
			if (dmlValues.Count == 0)
				return string.Empty;

			// Conditional entries are merged by column name, case-sensitively under the default
			// comparer. The values of a later entry with the same name are appended to the first
			// entry's Values list, which changes the caller's object.
			Dictionary<string, DmlColumnInfo> dmlColumns = new Dictionary<string, DmlColumnInfo>(5);
			foreach (DmlColumnInfo dmlInfo in dmlValues)
			{
				if (!dmlInfo.IsConditional)
					continue;

				if (!dmlColumns.ContainsKey(dmlInfo.ColumnName))
					dmlColumns[dmlInfo.ColumnName] = dmlInfo;
				else
				{
					foreach (object value in dmlInfo.Values)
						dmlColumns[dmlInfo.ColumnName].Values.Add(value);
				}
			}
			// No conditional entry gives empty text, which callers read as 'no WHERE'.
			if (dmlColumns.Count == 0)
				return string.Empty;

			StringBuilder sb = new StringBuilder(dmlValues.Count * 10);
			string[] keys = new string[dmlColumns.Keys.Count];
			dmlColumns.Keys.CopyTo(keys, 0);

			// =IN()  clause
			if (keys.Length == 1 && dmlColumns[keys[0]].Values.Count > 1)
			{
				// One column with several values becomes an IN list. Its null values are dropped
				// from the list and added as an ORed IS test, so id=[1, 2, null] gives 'id IN(1,
				// 2) OR id IS ...' with the null written by FormatValue.
				bool hasNulls = false;
				List<DmlColumnInfo> columns = new List<DmlColumnInfo>(1);
				columns.Add(dmlColumns[keys[0]]);
				string valuesClause = this.FormatValues(dmlParams, columns, true, ref hasNulls);

				if (!string.IsNullOrEmpty(valuesClause))
				{
					sb.Append(this.NameConverter.Validate(keys[0], ValidateOptions.QuotedIfRequired));
					sb.AppendFormat(CultureInfo.InvariantCulture, SelectConstraintWithInClause, valuesClause);
				}

				// When every value was null, the IN part is skipped and only the IS test remains.
				if (hasNulls)
				{
					if (sb.Length > 0)
						sb.Append(SelectConstraintOrClsause);
					sb.Append(this.FormatConstraint(dmlParams, columns[0], null, false));
				}
			}
			else
			{
				// Otherwise values pair up by position: row i ANDs the i-th value of every column,
				// and the rows are ORed. For example, a=[1, 2], b=[3, 4] give 'a = 1 AND b = 3 OR
				// a = 2 AND b = 4', and a single value gives 'a = 1'. Each column needs at least
				// as many values as the column the loop counts from.
				for (int i = 0; i < dmlColumns[keys[0]].Values.Count; i++)
				{
					if (i > 0)
						sb.Append(SelectConstraintOrClsause);

					for (int j = 0; j < keys.Length; j++)
					{
						if (j > 0)
							sb.Append(SelectConstraintAndClsause);
						sb.Append(this.FormatConstraint(dmlParams, dmlColumns[keys[j]], dmlColumns[keys[j]].Values[i], false));
					}
				}
			}
			
			// No parentheses are added, so AND binds before OR, as SQL reads it.
			return String.Format(CultureInfo.InvariantCulture, SelectConstraint, sb);
		}

		protected string GenerateOrderBy(IList<DmlColumnInfo> dmlColumns)
		{	
			this.clauseType = ClauseType.OrderBy;
			StringBuilder sb = new StringBuilder(256);
			Dictionary<string, DmlColumnInfo> orderableColumns = new Dictionary<string, DmlColumnInfo>(dmlColumns.Count);

			foreach(DmlColumnInfo dmlInfo in dmlColumns)
			{
				// Keeps the first orderable entry for each name. This method reads the
				// nameConverter field directly rather than the property.
				if(dmlInfo.IsOrderable && !orderableColumns.ContainsKey(dmlInfo.ColumnName))
					orderableColumns.Add(dmlInfo.ColumnName, dmlInfo);
			}
			
			foreach(DmlColumnInfo dmlInfo in orderableColumns.Values)
			{
				if(sb.Length > 0)
					sb.Append(Delimiter);
				sb.Append(nameConverter.Validate(dmlInfo.ColumnName, ValidateOptions.QuotedIfRequired));
			}

			
			if(sb.Length != 0) // order by may be empty
				return string.Format(CultureInfo.InvariantCulture, OrderByFormat, sb);

			return string.Empty;
		}

		private string FormatConstraint(DmlParameters dmlParams, DmlColumnInfo dmlColumn, object value, bool noNameValidation)
		{
			// With noNameValidation, only the value is written, with no column name or operator.
			if (noNameValidation)
				return this.FormatValue(dmlParams, dmlColumn, value);

			string columnRef = this.NameConverter.Validate(dmlColumn.ColumnName, ValidateOptions.QuotedIfRequired);
			// WHERE conditions turn null into "IS"; UPDATE's SET keeps "col = NULL" as an assignment.
			if ((this.clauseType == ClauseType.Select || this.clauseType == ClauseType.Delete || (this.clauseType == ClauseType.Update && dmlColumn.IsConditional)) && MiscUtils.IsNull(value))
				return string.Format(CultureInfo.CurrentCulture, "{0} IS {1}", columnRef, FormatValue(dmlParams, dmlColumn, value));
			else
				return string.Format(CultureInfo.CurrentCulture, "{0} = {1}", columnRef, FormatValue(dmlParams, dmlColumn, value));
		}

		private static void CheckSchemaObjectName(DmlParameters dmlParams)
		{
			if (String.IsNullOrEmpty(dmlParams.ObjectFullName))
				throw new ArgumentException("Object name is null or empty.");
		}

		private static void CheckDmlColumnList(IList<DmlColumnInfo> dmlColumns)
		{
			// GenerateInsert does not make this check; UPDATE, DELETE and SELECT reject a null or
			// empty column list with ArgumentException.
			if (dmlColumns == null)
				throw new ArgumentException("Argument 'DmlColumnList' cannot be null.");

			if (dmlColumns.Count == 0)
				throw new ArgumentException("Argument 'DmlColumnList' cannot be empty.");
		}
	}
}
