/// <summary>
/// What a token of SQL text is.
/// </summary>
internal enum TokenKind
{
	Invalidated,
	End,
	Whitespace,
	Comment,
	Word,
	QuotedIdentifier,
	String,
	Number,
	Symbol
}
