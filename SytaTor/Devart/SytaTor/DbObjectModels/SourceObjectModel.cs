namespace Devart.SytaTor.DbObjectModels
{
	/// <summary>
	/// An object model defined by SQL text.
	/// </summary>
	public class SourceObjectModel : DbObjectModel, ISourceObject
	{
		private string definitionText;

		public SourceObjectModel(ObjectModelName modelName, DbObjectType type, ILocation location)
			: base(modelName, type, location)
		{
		}

		public string DefinitionText
		{
			get { return definitionText; }
			set { definitionText = value; }
		}
	}
}
