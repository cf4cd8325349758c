using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// Checks a user's WHERE expression for a table: each of a provider's query templates ({0} the
	/// table, {1} the expression) is run on the connection; the first that the server refuses
	/// gives the error.
	/// </summary>
	public abstract class WhereExpressionValidator
	{
		private readonly IList<string> queryTemplates = new List<string>();

		protected IList<string> QueryTemplates
		{
			get { return queryTemplates; }
		}

		/// <summary>
		/// The server's message for the first template it refuses; null when all run.
		/// </summary>
		public string Validate(IDbConnection connection, string tableName, string expression)
		{
			foreach (string template in queryTemplates)
			{
				try
				{
					using (IDbCommand command = connection.CreateCommand())
					{
						command.CommandText = string.Format(CultureInfo.InvariantCulture, template, tableName, expression);
						using (IDataReader reader = command.ExecuteReader())
							while (reader.Read()) { }
					}
				}
				catch (Exception ex)
				{
					return ex.Message;
				}
			}
			return null;
		}
	}
}
