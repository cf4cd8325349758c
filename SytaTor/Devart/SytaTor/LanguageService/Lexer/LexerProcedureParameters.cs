namespace Devart.SytaTor.LanguageService.Lexer
{
	/// <summary>
	/// Where a lexer procedure stands in the line: the position of the next character and the
	/// state that goes on to the next line.
	/// </summary>
	public struct LexerProcedureParameters
	{
		public LexerState State;
		public int CurrentPos;
	}
}
