/*
 * Extends the inherited module identifiers with PgSql compare and provider GUIDs.
 */
using System;

namespace Devart.SytaTor
{
	public class Modules : CommonModules
	{
		/// <summary>
		/// Being a const string rather than a Guid, it is allowed as an attribute argument.
		/// </summary>
		public const string PgSqlCompare = "21691AF9-E8BD-4730-9EE0-DA0390148D15";

		#region Package section

		/// <summary>
		/// The provider unique GUID.
		/// </summary>
		public static readonly Guid PgSqlProviderGuid =
			 new Guid("{EB7F6353-C333-4356-A7CE-EAEB92D870D6}");
		
		#endregion
	}
}
