namespace Devart.Shell
{
	/// <summary>
	/// The text editors of the shell; the SQL documents build on it.
	/// </summary>
	public interface ITextEditorService
	{
	}
}
