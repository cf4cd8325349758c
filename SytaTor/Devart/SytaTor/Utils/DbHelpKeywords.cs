namespace Devart.SytaTor.Utils
{
	/// <summary>
	/// Help topics of the data comparison wizard's pages.
	/// </summary>
	public static class DbHelpKeywords
	{
		public const string DataComparisonConnectionsPage = "Devart.SytaTor.DataComparisonConnectionsPage";
		public const string DataComparisonOptionsPage = "Devart.SytaTor.DataComparisonOptionsPage";
		public const string DataComparisonMappingPage = "Devart.SytaTor.DataComparisonMappingPage";
	}
}
