using Devart.Common;

namespace Devart.SytaTor
{
	/// <summary>
	/// The restore step of a provider's scripts: the provider's lexer of a script's text and the
	/// words that stand for a database in it.
	/// </summary>
	public abstract class Restore
	{
		protected abstract bool IsDatabaseSynonym(string lexem);

		protected abstract Lexer GetLexer(string text);
	}
}
