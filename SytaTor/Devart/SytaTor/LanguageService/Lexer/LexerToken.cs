namespace Devart.SytaTor.LanguageService.Lexer
{
	/// <summary>
	/// A token of a line: its type (a TokenInfo type or a syntax schema's token number) and the
	/// characters it takes.
	/// </summary>
	public struct LexerToken
	{
		public readonly int Type;
		public readonly int Start;
		public readonly int Length;

		public LexerToken(int type, int start, int length)
		{
			Type = type;
			Start = start;
			Length = length;
		}
	}
}
