namespace Devart.Common
{
	/// <summary>
	/// A token of a lexer's text: its type, its id (the keyword's or symbol's index in the
	/// lexer's lists, else -1), its text and where it stands.
	/// </summary>
	public class Token
	{
		private readonly string text;

		public Token(TokenType type, int id, string text, int start)
		{
			Type = type;
			Id = id;
			this.text = text;
			StartPosition = start;
		}

		public TokenType Type { get; private set; }

		public int Id { get; private set; }

		public int StartPosition { get; private set; }

		public int EndPosition
		{
			get { return StartPosition + text.Length; }
		}

		public override string ToString()
		{
			return text;
		}
	}
}
