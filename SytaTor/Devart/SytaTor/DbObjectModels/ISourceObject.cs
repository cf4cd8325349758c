namespace Devart.SytaTor.DbObjectModels
{
	/// <summary>
	/// An object defined by SQL text (a view, a rule, an index).
	/// </summary>
	public interface ISourceObject
	{
		string DefinitionText { get; set; }
	}
}
