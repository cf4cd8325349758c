namespace Devart.SytaTor.DbObjectModels
{
	/// <summary>
	/// What object models tell of themselves by their names.
	/// </summary>
	public static class ModelUtils
	{
		/// <summary>
		/// The schema a model belongs to (itself, for a schema); null for a model outside schemas.
		/// </summary>
		public static string GetSchemaName(IDbObjectModel model)
		{
			return model.ModelName.Parts["Schema"];
		}
	}
}
