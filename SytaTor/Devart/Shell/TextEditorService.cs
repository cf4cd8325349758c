/*
 * Creates code editors and exposes the active editor, which only code in this assembly can set.
 */
namespace Devart.Shell
{
	internal sealed class TextEditorService : ITextEditorService
	{
		public ITextEditor CreateEditor(TextEditorType type)
		{
			return new CodeEditor();
		}

		public ITextEditor ActiveEditor { get; internal set; }
	}
}
