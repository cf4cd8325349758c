namespace Devart.Common
{
	/// <summary>
	/// A table of a SELECT's FROM list.
	/// </summary>
	public sealed class SelectTable
	{
		public SelectTable(string schema, string name, string alias)
		{
			Schema = schema;
			Name = name;
			Alias = alias;
		}

		public string Database { get; set; }

		public string Schema { get; set; }

		public string Name { get; set; }

		public string Alias { get; set; }
	}
}
