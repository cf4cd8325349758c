// Stand-in for QWhale.Syntax.Lexer (QWhale editor library), written from the program's callers: a
// procedure a lexer runs for a character or state; it returns the token it read.
namespace QWhale.Syntax.Lexer
{
	public delegate int LexerProc();
}
