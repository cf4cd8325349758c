using System;

namespace Devart.Common
{
	/// <summary>
	/// How a lexer reads its text: keywords matched without regard to case, comments returned as
	/// tokens, T-SQL rules.
	/// </summary>
	[Flags]
	public enum LexerBehavior
	{
		Default = 1,
		CaseInsensitive = 2,
		IgnoreCase = CaseInsensitive,
		TSql = 4,
		Comments = 8
	}
}
