namespace Devart.Shell
{
	internal sealed class TextEditorService : ITextEditorService
	{
	}
}
