namespace Devart.Data.PostgreSql
{
	/// <summary>
	/// A refcursor a query returned; GetDataReader fetches its rows (inside the same transaction).
	/// </summary>
	public class PgSqlCursor
	{
		private readonly string name;
		private readonly PgSqlConnection connection;

		internal PgSqlCursor(string name, PgSqlConnection connection)
		{
			this.name = name;
			this.connection = connection;
		}

		public string CursorName { get { return name; } }

		public PgSqlDataReader GetDataReader()
		{
			PgSqlCommand command = new PgSqlCommand("FETCH ALL FROM \"" + name.Replace("\"", "\"\"") + "\"", connection);
			return command.ExecuteReader();
		}
	}
}
