namespace Devart.Common
{
	/// <summary>
	/// An item of a SELECT list: a column (Schema.Table.Name, or * ) or an expression, with its alias.
	/// </summary>
	public sealed class SelectColumn
	{
		public SelectColumn(string name, string schema, string table, string database, string alias, string expression, int start, int end)
		{
			Name = name;
			Schema = schema;
			Table = table;
			Database = database;
			Alias = alias;
			Expression = expression;
		}

		public string Database { get; set; }

		public string Schema { get; set; }

		public string Table { get; set; }

		public string Name { get; set; }

		public string Alias { get; set; }

		/// <summary>
		/// The item's text when it is not a plain column, otherwise null.
		/// </summary>
		public string Expression { get; set; }
	}
}
