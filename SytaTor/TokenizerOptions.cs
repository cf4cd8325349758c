using System;

/// <summary>
/// What a tokenizer reports besides the plain tokens.
/// </summary>
[Flags]
internal enum TokenizerOptions
{
	Default = 0,
	/// <summary>Comments come as tokens (otherwise they are skipped).</summary>
	ParseComments = 1
}
