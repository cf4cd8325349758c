namespace Devart.SytaTor
{
	/// <summary>
	/// Whether a name gets identifier quotes: only when it needs them, or always.
	/// </summary>
	public enum QuoteKind
	{
		QuoteIfRequired,
		QuoteAssured
	}
}
