using System.Collections;

namespace Devart.SytaTor
{
	/// <summary>
	/// One statement of a document's query history with the parameters it ran with.
	/// </summary>
	public class SqlQueryState
	{
		readonly string sql;
		readonly IList parameters;

		public SqlQueryState(string sql, IList parameters)
		{
			this.sql = sql;
			this.parameters = parameters;
		}

		public string GetSqlStatement()
		{
			return sql;
		}

		/// <summary>
		/// Copies of the parameters, or null when the statement ran without any.
		/// </summary>
		public IList GetParameters()
		{
			return parameters;
		}

		public override string ToString()
		{
			return sql;
		}
	}
}
