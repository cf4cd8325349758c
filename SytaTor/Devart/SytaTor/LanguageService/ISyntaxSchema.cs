namespace Devart.SytaTor.LanguageService
{
	/// <summary>
	/// The words and symbols of an SQL dialect: their token numbers and categories.
	/// </summary>
	public interface ISyntaxSchema
	{
		/// <summary>
		/// The token number of the text's part from start, or 0 when it is no word or symbol of the
		/// dialect.
		/// </summary>
		int FindToken(string text, int start, int length);

		TokenCategory GetCategories(int token);

		/// <summary>
		/// The dialect's built-in declarations.
		/// </summary>
		BuiltInScope BuiltInScope { get; }
	}
}
