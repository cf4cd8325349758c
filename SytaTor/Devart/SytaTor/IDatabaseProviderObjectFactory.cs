using System;

namespace Devart.SytaTor
{
	/// <summary>
	/// A database provider's objects, made by key ("DataConnectionSupport", "ConnectionString",
	/// "LanguageService", ...).
	/// </summary>
	public interface IDatabaseProviderObjectFactory
	{
		/// <summary>
		/// The provider's id.
		/// </summary>
		Guid Guid { get; }

		/// <summary>
		/// The id of the provider's language service.
		/// </summary>
		Guid LanguageServiceId { get; }

		object CreateObject(string objectType);
	}
}
