namespace Devart.SytaTor.LanguageService
{
	/// <summary>
	/// Where a property of an object stands in its source text.
	/// </summary>
	public struct PropertyOffset
	{
	}
}
