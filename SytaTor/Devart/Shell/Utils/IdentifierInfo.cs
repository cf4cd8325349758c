namespace Devart.Shell.Utils
{
	/// <summary>
	/// Finds the first identifier of a text (an error's position in a line of SQL): after leading
	/// white space, a quoted name with its quotes, or a run of name characters; where the text
	/// starts with neither, its first character.
	/// </summary>
	public class IdentifierInfo
	{
		readonly string text;
		readonly IdentifierSyntax syntax;

		public IdentifierInfo(string text, IdentifierSyntax syntax)
		{
			this.text = text ?? string.Empty;
			this.syntax = syntax;
		}

		static bool IsNameChar(char c)
		{
			return char.IsLetterOrDigit(c) || c == '_' || c == '$';
		}

		public Identifier GetIdentifier()
		{
			int start = 0;
			while (start < text.Length && char.IsWhiteSpace(text[start]))
				start++;
			if (start == text.Length)
				return new Identifier(start, 0);
			char open = text[start];
			char close = open == '[' ? ']' : open;
			if (syntax == IdentifierSyntax.Sql && (open == '"' || open == '[' || open == '`'))
			{
				int end = text.IndexOf(close, start + 1);
				return new Identifier(start, (end < 0 ? text.Length : end + 1) - start);
			}
			int i = start;
			while (i < text.Length && IsNameChar(text[i]))
				i++;
			return new Identifier(start, i == start ? 1 : i - start);
		}
	}
}
