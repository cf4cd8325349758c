/*
 * Generates a PgSqlDataAdapter's INSERT, UPDATE and DELETE commands through the DbCommandBuilder
 * base and supplies the provider-specific parts. Parameters are named p1, p2 and so on and
 * referenced as :p1 markers. Identifiers are quoted with double quotes, which can be switched off.
 * Each parameter takes its PgSqlType from the schema row's ProviderType. SetRowUpdatingHandler
 * attaches the base RowUpdatingHandler to the adapter's RowUpdating event and detaches it when
 * called again for the same adapter.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Globalization;

namespace Devart.Data.PostgreSql
{
	/// <summary>
	/// Makes the INSERT, UPDATE and DELETE commands of a PgSqlDataAdapter from its SELECT's
	/// schema (base table and key columns).
	/// </summary>
	public class PgSqlCommandBuilder : DbCommandBuilder, JallaRel.Data.IDbCommandBuilder
	{
		
		private PgSqlRowUpdatingEventHandler rowUpdating;

		public PgSqlCommandBuilder()
		{
			QuotePrefix = "\"";
			QuoteSuffix = "\"";
		}

		public PgSqlCommandBuilder(PgSqlDataAdapter adapter)
			: this()
		{
			DataAdapter = adapter;
		}

		/// <summary>
		/// Whether names in the made commands are quoted.
		/// </summary>
		public bool Quoted
		{
			// Quoting is judged by the prefix alone; turning it off clears both prefix and suffix.
			get { return QuotePrefix == "\""; }
			set
			{
				QuotePrefix = value ? "\"" : string.Empty;
				QuoteSuffix = value ? "\"" : string.Empty;
			}
		}

		public new PgSqlDataAdapter DataAdapter
		{
			get { return (PgSqlDataAdapter)base.DataAdapter; }
			set { base.DataAdapter = value; }
		}

		public new PgSqlCommand GetInsertCommand() { return (PgSqlCommand)base.GetInsertCommand(); }

		public new PgSqlCommand GetUpdateCommand() { return (PgSqlCommand)base.GetUpdateCommand(); }

		public new PgSqlCommand GetDeleteCommand() { return (PgSqlCommand)base.GetDeleteCommand(); }

		protected override void ApplyParameterInfo(DbParameter parameter, DataRow row, StatementType statementType, bool whereClause)
		{
			// Only an int ProviderType is taken as a PgSqlType; any other value, DBNull included,
			// leaves the parameter's type unchanged.
			object type = row[SchemaTableColumn.ProviderType];
			if (type is int)
				((PgSqlParameter)parameter).PgSqlType = (PgSqlType)(int)type;
		}

		protected override string GetParameterName(int parameterOrdinal)
		{
			return "p" + parameterOrdinal.ToString(CultureInfo.InvariantCulture);
		}

		protected override string GetParameterName(string parameterName)
		{
			return "p_" + parameterName;
		}

		protected override string GetParameterPlaceholder(int parameterOrdinal)
		{
			// The placeholder uses the same name with a leading colon, the marker form
			// PgSqlCommand scans for, so ordinal 3 gives :p3.
			return ":" + GetParameterName(parameterOrdinal);
		}

		public override string QuoteIdentifier(string unquotedIdentifier)
		{
			if (!Quoted)
				return unquotedIdentifier;
			// Embedded double quotes are doubled, so a"b becomes "a""b".
			return "\"" + unquotedIdentifier.Replace("\"", "\"\"") + "\"";
		}

		public override string UnquoteIdentifier(string quotedIdentifier)
		{
			return PgSqlUtils.UnQuoteName(quotedIdentifier);
		}

		protected override void SetRowUpdatingHandler(DbDataAdapter adapter)
		{
			PgSqlDataAdapter pgAdapter = (PgSqlDataAdapter)adapter;
			// If a handler is stored and the call is for the current adapter, it is detached and
			// forgotten; otherwise a new one is attached and stored.
			if (rowUpdating != null && adapter == base.DataAdapter)
			{
				pgAdapter.RowUpdating -= rowUpdating;
				rowUpdating = null;
				return;
			}
			rowUpdating = (sender, e) => RowUpdatingHandler(e);
			pgAdapter.RowUpdating += rowUpdating;
		}
	}
}
