namespace Devart.SytaTor
{
	/// <summary>
	/// Help topics of the database dialogs.
	/// </summary>
	public static class DbHelpKeywords
	{
		public const string ConnectionManager = "Devart.SytaTor.ConnectionManager";
	}
}
