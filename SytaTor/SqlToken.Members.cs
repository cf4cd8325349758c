/// <summary>
/// The names a statement splitter reads a token by.
/// </summary>
internal partial class SqlToken
{
	/// <summary>
	/// The token's code (see SqlTokenizer).
	/// </summary>
	public int Code { get { return index; } }

	/// <summary>
	/// The token's source text.
	/// </summary>
	public string Text { get { return ToString(); } }

	public TokenKind Kind { get { return category; } }
}
