// Stand-in for QWhale.Syntax.CodeCompletion (QWhale editor library), written from the program's
// callers, which only pass the repository a lexer makes for code completion.
namespace QWhale.Syntax.CodeCompletion
{
	public interface ICodeCompletionRepository
	{
	}
}
