namespace Devart.Shell.LanguageService
{
	/// <summary>
	/// The token types the lexers give to text that is no word or symbol of a syntax schema. The
	/// schemas number their own tokens from 46 up, so a type below that is one of these.
	/// </summary>
	public static class TokenInfo
	{
		public const int Unknown = 0;
		public const int Number = 1;
		/// <summary>
		/// A binary constant written in hexadecimal digits (0x1F).
		/// </summary>
		public const int BinaryString = 5;
		public const int String = 6;
		/// <summary>
		/// A line (--) or block (/* */) comment.
		/// </summary>
		public const int Comment = 9;
		public const int WhiteSpace = 11;
		/// <summary>
		/// A quoted identifier ("Name").
		/// </summary>
		public const int DelimitedIdentifier = 13;
		/// <summary>
		/// A symbol that is no token of the syntax schema (;, :, [ ...).
		/// </summary>
		public const int Symbol = 14;
		public const int Identifier = 16;
		/// <summary>
		/// The first token number of a syntax schema.
		/// </summary>
		public const int FirstSchemaToken = 46;

		public static bool IsString(int type)
		{
			return type == String || type == BinaryString;
		}
	}
}
