using System;

namespace LocalizedStrings
{
	/// <summary>
	/// The product's hidden string table, read by index. Its text is hidden from readers and is not
	/// decoded here: every read throws.
	/// </summary>
	internal static class ResourceStrings
	{
		public static string GetString(int index)
		{
			throw new NotSupportedException("The product's hidden strings are not available.");
		}
	}
}
