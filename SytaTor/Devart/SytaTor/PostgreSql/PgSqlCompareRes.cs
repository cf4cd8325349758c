/*
 * Supplies the captions and hints of the PostgreSQL data comparison mapping page from an embedded
 * string resource loaded on first use.
 */
using System.Globalization;
using System.Resources;

namespace Devart.SytaTor.PostgreSql
{
	/// <summary>
	/// Strings of the resource "Devart.SytaTor.PostgreSql.PgSqlCompareRes": the texts of the
	/// PostgreSQL comparison wizard's controls.
	/// </summary>
	internal static class PgSqlCompareRes
	{
		static ResourceManager resourceMan;

		internal static CultureInfo Culture { get; set; }

		internal static ResourceManager ResourceManager
		{
			// Kept in the static field after the first read; lookups use Culture, and a null one
			// means the current UI culture.
			get { return resourceMan ?? (resourceMan = new ResourceManager("Devart.SytaTor.PostgreSql.PgSqlCompareRes", typeof(PgSqlCompareRes).Assembly)); }
		}

		internal static string PgSqlDataComparisonMappingPage_biMapOwners_Caption => ResourceManager.GetString("PgSqlDataComparisonMappingPage_biMapOwners_Caption", Culture);
		internal static string PgSqlDataComparisonMappingPage_biMapOwners_Hint => ResourceManager.GetString("PgSqlDataComparisonMappingPage_biMapOwners_Hint", Culture);
	}
}
