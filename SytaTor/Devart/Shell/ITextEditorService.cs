namespace Devart.Shell
{
	/// <summary>
	/// The text editors of the shell; the SQL documents build on it.
	/// </summary>
	[System.Runtime.InteropServices.Guid("BC7EDFBE-9326-583E-9EBB-C4C64CDC593D")]
	public interface ITextEditorService
	{
		ITextEditor CreateEditor(TextEditorType type);

		/// <summary>
		/// The editor that had the focus last.
		/// </summary>
		ITextEditor ActiveEditor { get; }
	}
}
