namespace SnapshotPicker
{
	/// <summary>
	/// The product's hidden string table under another name (LocalizedStrings.ResourceStrings).
	/// </summary>
	internal sealed class StringResources
	{
		public static readonly StringResources Instance = new StringResources();

		public string GetString(int index)
		{
			return LocalizedStrings.ResourceStrings.GetString(index);
		}
	}
}
