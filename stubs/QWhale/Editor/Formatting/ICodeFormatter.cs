// Stand-in for QWhale.Editor.Formatting (QWhale editor library), written from the program's callers,
// which only pass the formatter a language service makes.
namespace QWhale.Editor.Formatting
{
	public interface ICodeFormatter
	{
	}
}
