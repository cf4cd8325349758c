using System.Collections.Generic;

namespace Devart.SytaTor.LanguageService
{
	/// <summary>
	/// Reads an SQL text into tokens.
	/// </summary>
	public interface ITokenSourceProvider
	{
		IEnumerable<SqlToken> GetTokens(string text, bool keepState);
	}
}
