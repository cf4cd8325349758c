namespace Devart.SytaTor.DbObjectModels
{
	/// <summary>
	/// A query the user compares like a table; GetQuery gives the text that stands for it in a
	/// FROM clause.
	/// </summary>
	public class DbCustomQueryModel : SourceObjectModel
	{
		public DbCustomQueryModel(ObjectModelName modelName, ServerLocation location)
			: base(modelName, DbObjectType.CustomQuery, location)
		{
		}

		public virtual string GetQuery()
		{
			return DefinitionText;
		}
	}
}
