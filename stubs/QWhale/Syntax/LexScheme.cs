// Stand-in for QWhale.Syntax (QWhale editor library), written from the program's callers: a lexer's
// colour scheme, which holds the styles its tokens are drawn with.
using System.Collections.Generic;
using System.Drawing;

namespace QWhale.Syntax
{
	/// <summary>How a kind of token is drawn.</summary>
	public interface ILexStyle
	{
		Color ForeColor { get; }
	}

	public class LexStyle : ILexStyle
	{
		public LexStyle(Color foreColor)
		{
			ForeColor = foreColor;
		}

		public Color ForeColor { get; private set; }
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

	/// <summary>
	/// A lexer the editor colours its text through: each line is read from the state the line
	/// before ended in; each character gets the index of its style in the scheme.
	/// </summary>
	public interface ILexer
	{
		ILexScheme Scheme { get; }

		/// <summary>Fills styles (one per character of the line); returns the state the line ends in.</summary>
		int ParseText(int state, string line, short[] styles);
	}
}
