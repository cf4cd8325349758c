namespace Devart.SytaTor.DbObjectModels
{
	/// <summary>
	/// A view: columns like a table's, defined by its query text.
	/// </summary>
	public class ViewModel : TableModel, ISourceObject
	{
		private string definitionText;

		public ViewModel(ObjectModelName modelName, ILocation location)
			: base(modelName, DbObjectType.View, location)
		{
		}

		public string DefinitionText
		{
			get { return definitionText; }
			set { definitionText = value; }
		}
	}
}
