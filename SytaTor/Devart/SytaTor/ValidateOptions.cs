using System;

namespace Devart.SytaTor
{
	/// <summary>
	/// How a name is validated: each option asks for the name as it may stand in SQL text, quoted
	/// where it needs quotes, with embedded quotes doubled.
	/// </summary>
	[Flags]
	public enum ValidateOptions
	{
		None = 0,
		QuotedIfRequired = 1,
		DoubleIdentQuote = 2,
		IsColumn = 4,
		IsObjectNameValidator = 8,
		ReturnQuotedIdentifier = 16,
		UnquotedMatchValidCase = 32
	}
}
