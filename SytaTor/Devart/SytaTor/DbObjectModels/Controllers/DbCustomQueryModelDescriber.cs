using System.Data;

namespace Devart.SytaTor.DbObjectModels.Controllers
{
	/// <summary>
	/// Gives a custom query model its result columns: the query runs for its schema only and the
	/// dialect turns the schema rows into column models.
	/// </summary>
	public abstract class DbCustomQueryModelDescriber
	{
		public void Describe(DbCustomQueryModel query, IDbConnection connection)
		{
			using (IDbCommand command = connection.CreateCommand())
			{
				command.CommandText = "SELECT * FROM " + query.GetQuery();
				using (IDataReader reader = command.ExecuteReader(CommandBehavior.SchemaOnly | CommandBehavior.KeyInfo))
					InitializeFromSchemaTable(query, reader.GetSchemaTable());
			}
		}

		protected abstract void InitializeFromSchemaTable(DbCustomQueryModel query, DataTable schemaTable);
	}
}
