// Stand-in for QWhale.Editor.Formatting (QWhale editor library), written from the program's callers,
// which pass the formatter a language service makes and have it lay out SQL text.
namespace QWhale.Editor.Formatting
{
	public interface ICodeFormatter
	{
		string FormatText(string text);
	}
}
