using System;

namespace JallaRel.DbTools.Data
{
	/// <summary>
	/// The providers that show connections in the Database Explorer tree; the database provider
	/// service offers this view of itself.
	/// </summary>
	public interface IDataProviderService
	{
		/// <summary>
		/// The provider with the id, or null when none is loaded.
		/// </summary>
		IDataProvider GetDataProvider(Guid providerId);
	}
}
