namespace Devart.SytaTor
{
	/// <summary>
	/// How a reader gives a column's values: as .NET values, or as the provider's own types.
	/// </summary>
	public enum ReaderReturnType
	{
		Value,
		ProviderSpecificValue
	}
}
