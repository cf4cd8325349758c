using System;

namespace Devart.SytaTor
{
	/// <summary>
	/// What a token of a syntax schema is, as flags: the language token tables give each token
	/// number its categories.
	/// </summary>
	[Flags]
	public enum TokenCategory
	{
		None = 0,
		Operator = 1,
		Delimiter = 32,
		Function = 64,
		Reserved = 512,
		Keyword = 4096
	}
}
