namespace Devart.Shell
{
	/// <summary>
	/// A document that the Document Outline window can show.
	/// </summary>
	public interface IOutlinedDocument
	{
	}
}
