// Stand-in for QWhale.Syntax (QWhale editor library), written from the program's callers: a lexer's
// colour scheme, which holds the styles its tokens are drawn with.
using System.Collections.Generic;
using QWhale.Syntax.CodeCompletion;

namespace QWhale.Syntax
{
	/// <summary>How a kind of token is drawn.</summary>
	public interface ILexStyle
	{
	}

	public interface ILexStyles : IList<ILexStyle>
	{
	}

	/// <summary>The styles of a scheme, in token style order.</summary>
	public class LexStyles : List<ILexStyle>, ILexStyles
	{
		public LexStyles(ILexScheme scheme)
		{
			Scheme = scheme;
		}

		public ILexScheme Scheme { get; private set; }
	}

	public interface ILexScheme
	{
		ILexStyles Styles { get; set; }
	}

	public class LexScheme : ILexScheme
	{
		public LexScheme()
		{
			Styles = new LexStyles(this);
		}

		public ILexStyles Styles { get; set; }
	}

	/// <summary>A lexer that colours code and can make a code completion repository.</summary>
	public interface ICodeLexer
	{
		ICodeCompletionRepository CreateRepository();
	}
}
