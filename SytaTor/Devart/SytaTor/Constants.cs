using System;

namespace Devart.SytaTor
{
	/// <summary>
	/// Adds PostgreSQL capability and setting keys to the shared constants.
	/// </summary>
	public class Constants : CommonConstants
	{
		#region Constants

		public const string Sql = "PostgreSql";
		/// <summary>
		/// Key names equal their values; renaming a value changes the lookup key.
		/// </summary>
		public const string BackupConnectionSupport = "BackupConnectionSupport";
		public const string CeConnectionSupport = "CeConnectionSupport";
		public const string Databases = "Databases";
		public const string CurrentUser = "CurrentUser";

		#region Constants values

		/// <summary>
		/// Defines whether exclusion constraints are supported by the database.
		/// </summary>
		public const string SupportExclusionConstraint = "SupportExclusionConstraint";
		public const string SupportPgSqlServer = "SupportPgSqlServer";
		/// <summary>
		/// The value contains spaces and is matched as a literal name, so its exact text must be
		/// kept.
		/// </summary>
		public const string ExecutionTimeout = "Default Command Timeout";
		/// <summary>
		/// Server versions are encoded as major*1000000 + minor*10000, so 9.1 gives 9010000 and 8.3
		/// gives 8030000; compare numerically.
		/// </summary>
		public const int PostgreSql91 = 9010000;
		public const int PostgreSql9 = 9000000;
		public const int PostgreSql83 = 8030000;

		#endregion
		#endregion
		#region Compare and SChema compare

		public const string DbObjectDescriberDataCompare = "DbObjectDescriberDataCompare";
		
		#endregion


		#region Registry

		/// <summary>
		/// Registry constants
		/// </summary>
		public const string RegValueRecentHosts = "Recent Hosts (PostgreSQL)";

		#endregion
		#region SQL provider GUIDs

		/// <summary>
		/// The document manager unique GUID.
		/// </summary>
		public static readonly Guid DocumentFactoryIdPgSql =
			 new Guid("{4C4E7C38-7317-42E3-9FB0-FC850F2011DC}");


		/// <summary>
		/// The provider unique GUID.
		/// </summary>
		public static readonly Guid PgSqlProviderId =
			 new Guid("{77A9B459-6F15-4675-8E18-CDD88F58E376}");

		
		/// <summary>
		/// The language service unique GUID.
		/// </summary>
		public static readonly Guid LanguageServiceIdPgSql =
			 new Guid("{974FE28D-C76D-4E7C-B8C7-7EB1E8FA97DF}");
		#endregion


		#region Features

		/// <summary>
		/// Flag key stored as a string name, not a boolean value.
		/// </summary>
		public const string IsAmazonRedshift = "IsAmazonRedshift";

		#endregion
	}
}
