using System;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// Where one side of a comparison reads its data from.
	/// </summary>
	[Flags]
	public enum StorageTypes
	{
		None = 0,

		/// <summary>
		/// A live database reached through a connection.
		/// </summary>
		Database = 1,

		/// <summary>
		/// The name the report renderers give Database.
		/// </summary>
		Db = Database,

		/// <summary>
		/// A live database reached through the provider's connection.
		/// </summary>
		ProviderSource = Database
	}
}
